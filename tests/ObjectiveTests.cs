/*
 * Plays the objective missions end to end through the loaded main scene. Each test opens
 * MainScene, starts a mission the way the home-screen and gun-screen buttons do, then drives play
 * with simulated taps, button handlers and animation events called by name. It checks the HUD,
 * mission data, sounds and end screens. GUIManager.instance and DataManager.instance are the
 * shared state read throughout, and mission resolves to the current objective's entry. The helpers
 * run in order: StartMission, then Tap to close the tip panel, then Action_StadyDown;
 * StartAndDismissTip bundles all three.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Objective missions, through the scene that play builds and the calls its buttons and clips make.</summary>
public class ObjectiveTests : Fresh
{
    GUIManager gui => GUIManager.instance;
    DataManager data => DataManager.instance;
    /// <summary>
    /// data.objective is one-based, so objective 1 reads listObjective[0].
    /// </summary>
    Objective mission => data.listObjective[data.objective - 1];

    void StartMission(int objective = 1)
    {
        MainScene.Open();
        // Runs 0.6 s after opening, before any mission button is pressed.
        Engine.Run(0.6f);
        PlayMission(objective);
    }

    /// <summary>From the home screen: the mission's button, then Play on the gun screen.</summary>
    void PlayMission(int objective)
    {
        // Sets isMissionCleared on indices 0 to objective − 1 before the button is pressed. This
        // includes the chosen mission's own entry.
        for (int i = 0; i < objective; i++) data.listObjective[i].isMissionCleared = 1;
        gui.ButtonObjective(objective);
        gui.ButtonPlay_GunScreen();
        Engine.Run(0.2f);
    }

    static void Tap()
    {
        // A one-finger tap at the screen centre spread over two frames: Began in one frame, Ended
        // in the next.
        Input.SetTouch(TouchPhase.Began, new Vector2(Screen.width / 2f, Screen.height / 2f));
        Engine.Frame();
        Input.SetTouch(TouchPhase.Ended, new Vector2(Screen.width / 2f, Screen.height / 2f));
        Engine.Frame();
    }

    /// <summary>The shoot button, then the firing clip's animation event.</summary>
    void Shoot()
    {
        gui.ButtonShoot_Obj();
        AS_50_Event clip = Object.FindObjectOfType<AS_50_Event>();
        // Calls Event_Shoot on the clip as its animation event would. If no AS_50_Event is found,
        // only the button press happens.
        if (clip) Engine.Call(clip, "Event_Shoot", null);
    }

    void StartAndDismissTip(int objective = 1)
    {
        StartMission(objective);
        Tap();
        gui.Action_StadyDown();
    }

    [Fact]
    public void Start_LoadsTheLevelWithPlayerEnemiesAndHud_TheTipPausesUntilATap()
    {
        // Mission 1's HUD should show a 90-second timer, 5 rounds and 2 enemies.
        StartMission();
        Assert.True(gui.UIGameplay.activeSelf);
        Assert.Equal(GameManager.GameState.Gameplay, GameManager.instance.gameState);
        Assert.NotNull(GameObject.Find("floor"));
        Assert.True(gui.clonePlayer.activeInHierarchy);
        Assert.Equal(2, gui.listCloneEnemy.Count);
        Assert.Equal("90", gui.textTimer.text);
        Assert.Equal("5", gui.textRemainingAmmo.text);
        Assert.Equal("2", gui.textRemainingEnemies.text);
        Assert.Equal(5, gui.magazineBullets.Count(b => b.gameObject.activeSelf));
        Assert.True(gui.tipPanel.activeSelf);
        // The tip panel holds timeScale at 0, so a second of running leaves the timer at 90. After
        // the tap, two seconds must bring it to 87.
        Assert.Equal(0, Time.timeScale);
        Engine.Run(1f);
        Assert.Equal("90", gui.textTimer.text);

        Tap();
        Assert.False(gui.tipPanel.activeSelf);
        Assert.Equal(1, Time.timeScale);
        Engine.Run(2f);
        Assert.Equal("87", gui.textTimer.text);
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void Start_TheLastTenSecondsAreSpoken()
    {
        StartAndDismissTip();
        // Setting the timer value directly skips most of the countdown before checking the spoken
        // number clip.
        data.t = 3.5f;
        Engine.Run(1f);
        Assert.Equal("numbers_4", SoundManager.Instance.voiceSoundAudioSource.clip.name);
    }

    [Fact]
    public void Aim_ZoomSwitchesToTheScopeWithSounds_EagleVisionAndSteady()
    {
        StartAndDismissTip();
        // The field of view changes at once with the slider (20 gives 40). The camera and
        // crosshair swap and the breath and zoom sounds are checked after 0.2 s of frames.
        gui.mainSlider.value = 20;
        Assert.Equal(40, gui.targetCamera.fieldOfView);
        Engine.Run(0.2f);
        Assert.False(gui.gunCamera.gameObject.activeSelf);
        Assert.True(gui.crossHairZoom.activeSelf && !gui.crossHairNormal.activeSelf);
        Assert.Same(SoundManager.Instance.breathClip, SoundManager.Instance.vfxAudioSource1.clip);
        Assert.Same(SoundManager.Instance.zoomClip, SoundManager.Instance.vfxAudioSource2.clip);

        // Eagle vision swaps the enemy material's shader and is expected to leave the wind effect
        // off. Zooming back out to 0 must end it.
        gui.ButtonEagalVision();
        Assert.True(gui.isEagleVision);
        Assert.Same(gui.shader_EagleVision, gui.enemyMaterial[0].shader);
        Assert.False(TouchInput.instance.isWindEffect);

        gui.mainSlider.value = 0;
        Assert.True(gui.gunCamera.gameObject.activeSelf && gui.crossHairNormal.activeSelf);
        Assert.False(gui.isEagleVision);
    }

    [Fact]
    public void Aim_ADragTurnsTheViewWithinItsLimits()
    {
        StartAndDismissTip();
        Transform cam = gui.targetCamera.transform;
        Vector2 p = new Vector2(Screen.width / 2f, Screen.height / 2f);
        Input.SetTouch(TouchPhase.Began, p); Engine.Frame();
        // Each frame moves the finger another 300 px right. After ten frames the yaw must lie
        // between 5 and 60, and after sixty it must be held at 60.
        for (int i = 1; i <= 10; i++) { Input.SetTouch(TouchPhase.Moved, p + new Vector2(300 * i, 0)); Engine.Frame(); }
        float yaw = cam.localEulerAngles.y;
        Assert.InRange(yaw, 5f, 60.01f);
        for (int i = 11; i <= 60; i++) { Input.SetTouch(TouchPhase.Moved, p + new Vector2(300 * i, 0)); Engine.Frame(); }
        Assert.Equal(60f, cam.localEulerAngles.y, 1);
        Input.SetTouch(TouchPhase.Ended, p); Engine.Frame();
    }

    [Fact]
    public void Aim_APlayerFacingJustLeftOfNorth_StartsLookingAhead()
    {
        MainScene.Open();
        Engine.Run(0.6f);
        // A player yaw of 350 is 10 degrees left of north. DeltaAngle turns a camera yaw such as
        // 355 into −5, so the check holds across the 0/360 wrap.
        data.listObjective[0].player.transform.rotation = Quaternion.Euler(0, 350, 0);
        gui.ButtonObjective(1);
        gui.ButtonPlay_GunScreen();
        Engine.Run(0.2f);
        Tap();
        gui.Action_StadyDown();
        Engine.Run(0.5f);
        Assert.InRange(Mathf.DeltaAngle(0, gui.targetCamera.transform.localEulerAngles.y), -5f, 5f);
    }

    [Fact]
    public void Aim_ASecondFingerInTheMiddleStartsAiming_WhileTheFirstRestsAtTheEdge()
    {
        StartAndDismissTip();
        TouchInput touch = gui.targetCamera.GetComponent<TouchInput>();
        // A finger near the left edge at (20, 540) must not start aiming. A second finger, id 1,
        // at the centre must.
        Input.SetTouch(TouchPhase.Began, new Vector2(20, 540)); Engine.Frame();
        Assert.False(touch.isDown);
        Input.SetTouch(1, TouchPhase.Began, new Vector2(960, 540)); Engine.Frame();
        Assert.True(touch.isDown);
    }

    [Fact]
    public void Shoot_AmmoAndMagazineDrop_ABodyHitKills_AndTheOthersAreAlerted()
    {
        StartAndDismissTip();
        // The default aim hits the first enemy's body. One round is spent, one enemy is left and
        // no headshot coins are paid; the other soldier turns alert and crouches, and the hit
        // enemy's clone is gone within 0.1 s.
        Shoot();
        Assert.Equal(4, mission.remainingAmmo);
        Assert.Equal(4, gui.bulletsInMagazine);
        Assert.Equal(1, mission.remainingEnemies);
        Assert.Equal("1", gui.textRemainingEnemies.text);
        Assert.Equal(0, mission.reward_headshot_Coins);
        EnemyController other = gui.listCloneEnemy[1].GetComponentInChildren<EnemyController>();
        Assert.True(other.isAlert);
        Assert.Same(other.crouchState, other.currentState);
        Engine.Run(0.1f);
        Assert.False(gui.listCloneEnemy[0]);
    }

    [Fact]
    public void Shoot_AHeadshotPaysOneHundred()
    {
        StartAndDismissTip(2);
        // In mission 2 this point is expected to put the shot on a head.
        gui.targetCamera.transform.LookAt(new Vector3(0, 2.1f, 40));
        Shoot();
        Assert.Equal(100, mission.reward_headshot_Coins);
        Assert.True(gui.textHeadshot.gameObject.activeSelf);
    }

    [Fact]
    public void Shoot_AnEmptyMagazineReloadsThroughTheAnimationEvents()
    {
        StartAndDismissTip(2);
        // Aiming high at (0, 8, 100) keeps shots off targets. After five shots the magazine count
        // is back at 5, but the slider and shoot button stay disabled with animator State 2 until
        // Event_Reload runs.
        gui.targetCamera.transform.LookAt(new Vector3(0, 8, 100));
        for (int i = 0; i < 5; i++) Shoot();
        Assert.Equal(5, gui.bulletsInMagazine);
        Assert.False(gui.mainSlider.interactable);
        Assert.False(gui.buttonShoot_Obj.GetComponent<UnityEngine.UI.Button>().interactable);
        Assert.Equal(2, gui.anim_Sniper.GetInteger("State"));
        Engine.Call(Object.FindObjectOfType<AS_50_Event>(), "Event_Reload", null);
        Assert.True(gui.mainSlider.interactable);
        Assert.True(gui.anim_Sniper.GetCurrentAnimatorStateInfo(0).IsName("Idle"));
    }

    [Fact]
    public void Shoot_DuringTheFiringOrTheReloadClip_DoesNothing()
    {
        StartAndDismissTip(2);
        gui.targetCamera.transform.LookAt(new Vector3(0, 8, 100));
        // A second press before Event_Shoot spends no ammo, and neither does a press after the
        // fifth shot before Event_Reload. Only the press after the reload counts, giving totalAmmo
        // − 6.
        gui.ButtonShoot_Obj();
        gui.ButtonShoot_Obj();
        Assert.Equal(mission.totalAmmo - 1, mission.remainingAmmo);
        Engine.Call(Object.FindObjectOfType<AS_50_Event>(), "Event_Shoot", null);
        for (int i = 0; i < 4; i++) Shoot();
        gui.ButtonShoot_Obj();
        Assert.Equal(mission.totalAmmo - 5, mission.remainingAmmo);
        Engine.Call(Object.FindObjectOfType<AS_50_Event>(), "Event_Reload", null);
        gui.ButtonShoot_Obj();
        Assert.Equal(mission.totalAmmo - 6, mission.remainingAmmo);
    }

    [Fact]
    public void Shoot_NoAmmoLeftShowsTheTextAndHighlightsTheAmmoPack_APackRefills()
    {
        StartAndDismissTip();
        gui.targetCamera.transform.LookAt(new Vector3(0, 8, 100));
        // Mission 1's ammo starts at 5, so it reaches 0 on the fifth shot. The sixth press, after
        // the reload event, shows the no-bullet text and highlights the pack; using a pack
        // restores 5 and leaves 2 packs.
        for (int i = 0; i < 5; i++) Shoot();
        Engine.Call(Object.FindObjectOfType<AS_50_Event>(), "Event_Reload", null);
        Shoot();
        Assert.Equal(0, mission.remainingAmmo);
        Assert.True(gui.noBulletText.activeSelf);
        Assert.True(AmmoPackBtnHighlight.Instance.highlight.activeSelf);

        gui.Button_AmmoPack_Gameplay();
        Assert.Equal(5, mission.remainingAmmo);
        Assert.Equal(2, data.total_Ammo_Packs);
        Assert.False(AmmoPackBtnHighlight.Instance.highlight.activeSelf);
    }

    [Fact]
    public void Shoot_BarrelsBlast_LaunchersAndHelicoptersGoDown_SurfacesShowImpacts()
    {
        StartAndDismissTip();
        // The barrel sits on the default line of fire. The extra frame lets its destruction take
        // effect, and the enemy count stays at 2.
        GameObject barrel = Object.Instantiate(MainScene.Prefab("Barrel"), new Vector3(0, 1.2f, 20), Quaternion.identity);
        Shoot();
        Engine.Frame();
        Assert.False(barrel);
        Assert.True(SoundManager.Instance.blastAudioSource.isPlaying);
        Assert.Equal(2, mission.remainingEnemies);

        // A launcher is recognised through a child collider with the tag "RocketLanchar", spelled
        // as the tag is defined. Each later shot waits 1.1 s and a reload event before it.
        GameObject launcher = new GameObject("Launcher", typeof(RocketManager));
        GameObject part = new GameObject("Tube", typeof(BoxCollider));
        part.tag = "RocketLanchar";
        part.transform.SetParent(launcher.transform);
        launcher.transform.position = new Vector3(0, 1.2f, 20);
        Engine.Run(1.1f);
        Engine.Call(Object.FindObjectOfType<AS_50_Event>(), "Event_Reload", null);
        Shoot();
        Engine.Frame();
        Assert.False(launcher);

        // The helicopter's sound plays while it exists and must stop once it is shot down.
        GameObject heli = new GameObject("Helicopter", typeof(HelicopterBehaviour), typeof(BoxCollider));
        heli.tag = "Helicopter";
        heli.transform.position = new Vector3(0, 1.2f, 20);
        Engine.Run(1.1f);
        Assert.True(SoundManager.Instance.helicopterAudioSource.isPlaying);
        Shoot();
        Engine.Frame();
        Assert.False(heli);
        Assert.False(SoundManager.Instance.helicopterAudioSource.isPlaying);

        Engine.Run(1.1f);
        // A shot into the ground at (0, 0, 10) must leave an "Impact(Clone)" object.
        gui.targetCamera.transform.LookAt(new Vector3(0, 0, 10));
        Shoot();
        Assert.NotNull(GameObject.Find("Impact(Clone)"));
    }

    [Fact]
    public void Helicopter_LeftFlyingInMissionFive_ItsRotorStopsWhenTheLevelIsLeft()
    {
        // Mission 5 starts with the helicopter sound playing. Leaving through pause and then menu
        // must stop it.
        StartAndDismissTip(5);
        Assert.True(SoundManager.Instance.helicopterAudioSource.isPlaying);
        gui.ButtonPause();
        gui.ButtonMenu();
        Engine.Run(0.2f);
        Assert.True(gui.UIHomeScreen.activeSelf);
        Assert.False(SoundManager.Instance.helicopterAudioSource.isPlaying);
    }

    [Fact]
    public void Win_TheLastKillFliesTheBulletCamera_ClearsTheMission_AndUnlocksTheNext()
    {
        StartAndDismissTip();
        // The second kill is the last one, so it hides the UI and enables the BulletFollow camera,
        // with slow motion 0.3 s later. Coins are 2500 plus a 500 reward plus a time reward that
        // must be a multiple of 100.
        Shoot();
        Engine.Run(1f);
        Shoot();
        Assert.False(gui.UI.activeSelf);
        Assert.True(BulletFollow.instance.GetComponent<Camera>().enabled);
        Engine.Run(0.3f);
        Assert.True(Time.timeScale < 1);
        Engine.Run(5f);
        Assert.True(gui.UIObjectiveCompletedScreen.activeInHierarchy);
        Assert.Equal(1, data.listObjective[1].isMissionCleared);
        int time = int.Parse(gui.textTimeRewardCoins_LevelCompleted.text);
        Assert.Equal(0, time % 100);
        Assert.Equal(2500 + 500 + time, data.totalCoins);
        Assert.Equal((500 + time).ToString(), gui.textTotalCoinsObjectiveX_LevelCompleted.text);
    }

    [Fact]
    public void Win_TheLastMissionClears_WithNoNextOneToUnlock()
    {
        // Mission 18 is the last one. One remaining enemy makes this shot the final kill, and
        // clearing must log no error with no next mission to unlock.
        StartAndDismissTip(18);
        mission.remainingEnemies = 1;
        Shoot();
        Engine.Run(5f);
        Assert.True(gui.UIObjectiveCompletedScreen.activeInHierarchy);
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void Win_ABulletFollowStartedSoonAfterTheLastOneStopped_KeepsItsCamera()
    {
        StartAndDismissTip();
        // After a stop, a follow started 1 s later must still have its camera enabled 6 s on.
        BulletFollow.instance.Stop_FollowBulletX();
        Engine.Run(1f);
        BulletFollow.instance.Start_FollowBulletX();
        Engine.Run(6f);
        Assert.True(BulletFollow.instance.GetComponent<Camera>().enabled);
    }

    [Fact]
    public void Win_TimeRewardIsOneHundredForEachFullTenSecondsLeft_ARepeatClearPaysOneHundred()
    {
        StartAndDismissTip();
        // With 37.6 s left there are three full tens, so the time reward is 300. After a restart,
        // the repeat clear raises the total by only 100: 2500 + (500 + 300) + 100.
        data.t = 37.6f;
        mission.remainingEnemies = 1;
        data.UpdateEnemyCount_Obj();
        Assert.Equal(300, mission.reward_time_Coins);
        Engine.Run(1.1f);
        Assert.Equal(2500 + 500 + 300, data.totalCoins);

        gui.ButtonRestart_Gameover();
        Engine.Run(0.2f);
        Tap();
        mission.remainingEnemies = 1;
        data.UpdateEnemyCount_Obj();
        Engine.Run(1.1f);
        Assert.Equal(2500 + 800 + 100, data.totalCoins);
        Assert.Equal("100", gui.textTotalCoinsObjectiveX_LevelCompleted.text);
    }

    [Fact]
    public void Lose_TheTimerRunsOut()
    {
        StartAndDismissTip();
        data.t = 1f;
        Engine.Run(1.2f);
        Assert.True(gui.UIObjectiveFailedScreen.activeSelf);
        Assert.Equal(GameManager.GameState.ObjectiveFailedScreen, GameManager.instance.gameState);
    }

    [Fact]
    public void Lose_AlertedSoldiersCrouchRunAndShootThePlayerDown_AHealthPackHeals()
    {
        StartAndDismissTip();
        EnemyController soldier = gui.listCloneEnemy[1].GetComponentInChildren<EnemyController>();
        Assert.Same(soldier.patrolState, soldier.currentState);
        Shoot();
        // Records each distinct state the alerted soldier enters, for up to 300 frames or four
        // states. The expected order is crouch, run, crouch, shoot.
        var turns = new System.Collections.Generic.List<IEnemyState> { soldier.currentState };
        for (int i = 0; i < 300 && turns.Count < 4; i++)
        {
            Engine.Frame();
            if (soldier.currentState != turns[turns.Count - 1]) turns.Add(soldier.currentState);
        }
        Assert.Equal(new IEnemyState[] { soldier.crouchState, soldier.runState, soldier.crouchState, soldier.shootState }, turns);
        Engine.Run(1f);
        Assert.True(mission.HP < 100);
        // The health pack restores HP to 100 and leaves 2 packs. Thirty more seconds of fire must
        // bring HP to 0 and fail the mission.
        gui.Button_HealthPack_Gameplay();
        Assert.Equal(100, mission.HP);
        Assert.Equal(2, data.total_Health_Packs);

        Engine.Run(30f);
        Assert.Equal(0, mission.HP);
        Assert.True(gui.UIObjectiveFailedScreen.activeSelf);
    }

    [Fact]
    public void Lose_TheEnemySniperOfMissionSixShootsOnce_AndTheMissionFails()
    {
        // Another mission is played first in the same launch.
        StartAndDismissTip();
        // Clears mission 1 and waits for the completed screen, then starts mission 6 through Next.
        // HP must hold at 100 until 29.5 s and be 0 by 30.1 s from a single sniper shot, which
        // also disables the player's touch input.
        data.CommanderKilled();
        Engine.Run(3.5f);
        gui.ButtonNext();
        PlayMission(6);
        Tap();
        Engine.Run(29.5f);
        Assert.Equal(100, mission.HP);
        Engine.Run(0.6f);
        Assert.Equal(0, mission.HP);
        Assert.True(SoundManager.Instance.enemySniperAudioSource.isPlaying);
        Assert.False(gui.clonePlayer.GetComponentInChildren<TouchInput>().enabled);
        Engine.Run(2.1f);
        Assert.True(gui.UIObjectiveFailedScreen.activeSelf);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void Truck_OfMissionFour_AShotBlowsItUpAndClearsTheMission_LettingItPassFailsIt(bool shoot)
    {
        // The truck is either shot at 19.5 s or left to pass for 41 s. listObjective[4] is mission
        // 5's entry, marked cleared only on a win.
        StartAndDismissTip(4);
        TrackAI truck = Object.FindObjectOfType<TrackAI>();
        Engine.Run(shoot ? 19.5f : 41f);
        if (shoot) Shoot();
        Assert.Equal(shoot, truck.enemyRagdoll.activeSelf);
        Assert.Equal(shoot ? 1 : 0, data.listObjective[4].isMissionCleared);
        Engine.Run(3.1f);
        Assert.Equal(shoot, gui.UIObjectiveCompletedScreen.activeSelf);
        Assert.Equal(!shoot, gui.UIObjectiveFailedScreen.activeSelf);
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void Lose_ScriptedDamageHitsThePlayerAtItsSeconds()
    {
        MainScene.Open();
        Engine.Run(0.6f);
        // Scripted hits are switched on before the mission starts. The timer is then set to 36 and
        // 7 s are run, and the HP slider must read HP / 100.
        data.listObjective[0].canPlayerHit = true;
        gui.ButtonObjective(1);
        gui.ButtonPlay_GunScreen();
        Engine.Run(0.2f);
        Tap();
        data.t = 36f;
        Engine.Run(7f);
        Assert.True(mission.HP < 100);
        Assert.Equal(mission.HP / 100, gui.sliderHP.GetComponent<UnityEngine.UI.Slider>().value, 3);
    }

    [Theory]
    [InlineData("wrong enemy", 3.1f)]
    [InlineData("rpg", 0.6f)]
    [InlineData("alarm", 3.2f)]
    [InlineData("truck", 3.1f)]
    public void Lose_SpecialEnds_ShowTheFailedScreen(string end, float seconds)
    {
        StartAndDismissTip();
        // Each end is triggered directly. seconds is how long the test waits for the failed
        // screen, and the alarm also shows the cover-blown text at once.
        if (end == "wrong enemy") data.WrongEnemyKilled();
        if (end == "rpg") data.RGPExplosionGameOver();
        if (end == "alarm")
        {
            GameManager.instance.AlarmEnemyAction(false);
            Assert.True(gui.covorBlownText.activeSelf);
        }
        if (end == "truck") data.TruckMissionFaild();
        Engine.Run(seconds);
        Assert.True(gui.UIObjectiveFailedScreen.activeSelf);
    }

    [Fact]
    public void Win_CommanderKilledClearsTheMission_AlsoInAMissionStartedAgain()
    {
        StartAndDismissTip();
        gui.ButtonRestart();
        Engine.Run(0.2f);
        Tap();
        // With t at 2, the timer runs out within the 3.1 s wait, yet the cleared mission must show
        // only the completed screen.
        data.t = 2f;
        data.CommanderKilled();
        Assert.Equal(1, data.listObjective[1].isMissionCleared);
        Engine.Run(3.1f);
        Assert.True(gui.UIObjectiveCompletedScreen.activeSelf);
        Assert.False(gui.UIObjectiveFailedScreen.activeSelf);
    }

    [Fact]
    public void Lose_TheCivilianOfMissionThree_KilledFailsIt_TurnedOffDoesNot()
    {
        StartAndDismissTip(3);
        GameObject civilian = GameObject.Find("Civilian");
        // Deactivating the civilian must not count as a kill, but destroying it must fail the
        // mission.
        civilian.SetActive(false);
        Engine.Run(3.2f);
        Assert.False(gui.UIObjectiveFailedScreen.activeSelf);
        Object.Destroy(civilian);
        Engine.Run(3.2f);
        Assert.True(gui.UIObjectiveFailedScreen.activeSelf);
    }

    [Theory]
    [InlineData("next")]
    [InlineData("replay")]
    public void NextAndReplay_AfterAWin_EndTheMissionSoTheTeardownReportsNoWrongKill(string button)
    {
        StartAndDismissTip();
        // A WrongEnemy named Civilian is present at the win. When Next or Replay tears the mission
        // down, no failed screen may follow.
        new GameObject("Civilian", typeof(WrongEnemy));
        Engine.Frame();
        mission.remainingEnemies = 1;
        data.UpdateEnemyCount_Obj();
        Engine.Run(1.1f);
        Assert.True(gui.UIObjectiveCompletedScreen.activeSelf);
        if (button == "next") gui.ButtonNext(); else gui.ButtonReplay();
        Engine.Run(1.2f);
        Tap();
        Engine.Run(3.2f);
        Assert.False(gui.UIObjectiveFailedScreen.activeSelf);
    }

    [Fact]
    public void PauseResumeRestartMenu_AndTheEscapeKey()
    {
        StartAndDismissTip();
        gui.ButtonPause();
        Assert.True(gui.UIObjectivePauseScreen.activeSelf);
        Assert.Equal(0, Time.timeScale);
        gui.ButtonResume();
        Assert.False(gui.UIObjectivePauseScreen.activeSelf);
        Assert.Equal(1, Time.timeScale);

        // Pressing and releasing Escape opens the pause screen. A second press returns to
        // gameplay.
        Input.SetKey(KeyCode.Escape, true); Engine.Frame(); Input.SetKey(KeyCode.Escape, false); Engine.Frame();
        Assert.True(gui.UIObjectivePauseScreen.activeSelf);
        Input.SetKey(KeyCode.Escape, true); Engine.Frame(); Input.SetKey(KeyCode.Escape, false); Engine.Frame();
        Assert.True(gui.UIGameplay.activeSelf);

        // Restart resets lives to 3, shows the tip again and respawns both enemies. Menu removes
        // the player clone and the floor.
        gui.ButtonRestart();
        Engine.Run(0.2f);
        Assert.Equal(3, LifeManager.Instance.Lives);
        Assert.True(gui.tipPanel.activeSelf);
        Assert.Equal(2, gui.listCloneEnemy.Count);

        gui.ButtonMenu();
        Engine.Run(0.2f);
        Assert.True(gui.UIHomeScreen.activeSelf);
        Assert.False(gui.clonePlayer);
        Assert.Null(GameObject.Find("floor"));
    }
}

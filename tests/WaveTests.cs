/*
 * Plays wave mode through the scene MainScene builds. StartWave opens it, chooses wave 1, presses
 * play and taps to end the camera's opening sweep. The tests then act through GUIManager buttons,
 * PlayerController, Engine.Call invocations by name and direct edits to DataManager data. They
 * check spawned zombies, round counters, HP, score, coins and panels. The wave and round
 * properties index DataManager's 1-based counters on every read, so they follow changes made
 * mid-test.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Wave mode, through the scene that play builds.</summary>
public class WaveTests : Fresh
{
    GUIManager gui => GUIManager.instance;
    DataManager data => DataManager.instance;
    /// <summary>
    /// data.wave and currentRound count from 1, hence the - 1 when indexing.
    /// </summary>
    ZombieWave wave => data.listZombieWave[data.wave - 1];
    Round round => wave.listRound[wave.currentRound - 1];

    /// <summary>Starts wave 1 and stops the camera's opening sweep with a tap, looking down the spawn line.</summary>
    void StartWave()
    {
        MainScene.Open();
        Engine.Run(0.6f);
        gui.ButtonWaveMode(1);
        gui.ButtonPlay_GunScreen();
        Engine.Run(0.2f);
        Input.SetTouch(TouchPhase.Began, new Vector2(Screen.width / 2f, Screen.height / 2f));
        Engine.Frame();
        Input.SetTouch(TouchPhase.Ended, new Vector2(Screen.width / 2f, Screen.height / 2f));
        Engine.Frame();
        // Resetting the rotation after the taps overrides wherever the sweep left the camera.
        PlayerController.instance.cam.transform.rotation = Quaternion.identity;
    }

    [Fact]
    public void Start_ZombiesSpawnRoundByRoundAtTheChapterPointsAndChaseTheTarget()
    {
        StartWave();
        Assert.Equal(1, wave.currentRound);
        // Round 1 announces three zombies. The first spawn must lie within 2.5 units in x and z of
        // one of the first chapter's spawn points.
        Assert.Equal("3", gui.textTotalEnemies.text);
        Vector3 spawned = gui.listCloneEnemy_Wave[0].transform.position;
        Assert.Contains(WaveSpawner.instance.sPoints[0].points, p => Mathf.Abs(p.position.x - spawned.x) <= 2.5f && Mathf.Abs(p.position.z - spawned.z) <= 2.5f);
        // By three seconds all three are out, each heading for the chapter's target point. One
        // more second must move the first one to a lower z.
        Engine.Run(3f);
        Assert.Equal(3, gui.listCloneEnemy_Wave.Count);
        Transform target = WaveSpawner.instance.sPoints[0].targetPoint;
        foreach (GameObject z in gui.listCloneEnemy_Wave)
            Assert.Equal(target.position, z.GetComponent<UnityEngine.AI.NavMeshAgent>().destination);
        float before = gui.listCloneEnemy_Wave[0].transform.position.z;
        Engine.Run(1f);
        Assert.True(gui.listCloneEnemy_Wave[0].transform.position.z < before);
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void Start_TheOpeningSweepKeepsTheCamerasPitch_AndASecondFingerInTheMiddleDrags()
    {
        MainScene.Open();
        Engine.Run(0.6f);
        // The player's first child is tilted 10 degrees in pitch before play, and the camera must
        // keep that pitch through the sweep.
        data.listZombieWave[0].playerWave.transform.GetChild(0).rotation = Quaternion.Euler(10, 0, 0);
        gui.ButtonWaveMode(1);
        gui.ButtonPlay_GunScreen();
        Engine.Run(0.2f);
        Transform cam = PlayerController.instance.cam.transform;
        Assert.Equal(10f, cam.eulerAngles.x, 1);

        TouchInput_Wave touch = cam.GetComponent<TouchInput_Wave>();
        // A touch at x = 100 does not start a drag, but a second finger at the screen middle does.
        Input.SetTouch(TouchPhase.Began, new Vector2(100, 540)); Engine.Frame();
        Assert.False(touch.isDown);
        Input.SetTouch(1, TouchPhase.Began, new Vector2(960, 540)); Engine.Frame();
        Assert.True(touch.isDown);
    }

    [Fact]
    public void Fight_HoldingFireKillsZombiesThroughTheRounds_AndTheLastRoundCompletesTheWave()
    {
        StartWave();
        gui.ButtonShootDown();
        // Fire is held for up to 200 seconds of game time until the mission complete panel shows.
        // Whenever the between-rounds panel is up, the round must be 1 or 2.
        for (int i = 0; i < 200 && !gui.wavemodeMissionCompletePanel.activeSelf; i++)
        {
            Engine.Run(1f);
            if (gui.panel_waveComplete.activeSelf) Assert.InRange(wave.currentRound, 1, 2);
        }
        gui.ButtonShootUp();
        Assert.True(gui.wavemodeMissionCompletePanel.activeSelf);
        Assert.Equal(3, wave.currentRound);
        // Completing the wave scores 1000, shows it as the coin text, and total coins are expected
        // at 2500 + 1000.
        Assert.Equal(1000, wave.currentScore);
        Assert.Equal("1000", gui.wavemodeCoinText.text);
        Assert.Equal(2500 + 1000, data.totalCoins);
    }

    [Fact]
    public void Fight_DamageIsTheRoundsZombieDamageTimesTheGuns_AndKillsAtZero()
    {
        StartWave();
        // With gun 2 and zombie damage 20, one shot is expected to take 20 × 2 = 40, so HP goes
        // from 100 to 60. With HP then set to 40, the next shot kills, leaving 2 of round 1's 3
        // zombies.
        data.currentSurvivalGun = 2;
        round.zombieDamage = 20;
        Engine.Run(1.1f);
        GameObject zombie = gui.listCloneEnemy_Wave[0];
        DamageManagerWave hp = zombie.GetComponent<DamageManagerWave>();
        // The camera aims at a point one unit above the zombie's origin before firing for a single
        // frame.
        PlayerController.instance.cam.transform.LookAt(zombie.transform.position + Vector3.up);
        gui.ButtonShootDown();
        Engine.Frame();
        gui.ButtonShootUp();
        Assert.Equal(100 - 20 * 2, hp.HP);
        hp.HP = 40;
        gui.ButtonShootDown();
        Engine.Frame();
        gui.ButtonShootUp();
        Engine.Frame();
        Assert.False(zombie);
        Assert.Equal(2, round.remainingZombies);
    }

    [Fact]
    public void Fight_TheRoundCountReachingZeroStartsTheNextRound()
    {
        StartWave();
        // Zeroing the count and calling NextRoundX starts the change of round. The panel is up at
        // 1.6 seconds and gone by 3.2, with round 2 announcing five zombies.
        round.remainingZombies = 0;
        PlayerController.instance.NextRoundX();
        Engine.Run(1.6f);
        Assert.True(gui.panel_waveComplete.activeSelf);
        Engine.Run(1.6f);
        Assert.False(gui.panel_waveComplete.activeSelf);
        Assert.Equal(2, wave.currentRound);
        Assert.Equal("5", gui.textTotalEnemies.text);
    }

    [Fact]
    public void Attack_ZombiesBringThePlayerDown_DeathScoresByRoundReached()
    {
        StartWave();
        wave.currentRound = 2;
        // Round 2 is forced, then the loop waits in half-second steps, up to 100 seconds, for any
        // live zombie to reach AttackState_W. The z && skips destroyed ones.
        for (int i = 0; i < 200 && !gui.listCloneEnemy_Wave.Any(z => z && z.GetComponent<EnemyController_W>().currentState_W is AttackState_W); i++)
            Engine.Run(0.5f);
        EnemyController_W attacker = gui.listCloneEnemy_Wave.First(z => z && z.GetComponent<EnemyController_W>().currentState_W is AttackState_W).GetComponent<EnemyController_W>();
        attacker.playerDamage = 30;
        // AttackFinish is invoked by name with argument 0. With playerDamage 30, one hit leaves 70
        // HP, a blood amount of 0.3 and the HP slider at 0.7.
        Engine.Call(attacker, "AttackFinish", new object[] { 0 });
        Engine.Frame();
        Assert.Equal(70, PlayerController.instance.HP_Player_W);
        Assert.Equal(0.3f, BleedBehavior.BloodAmount, 3);
        Assert.Equal(0.7f, gui.sliderHP.GetComponent<UnityEngine.UI.Slider>().value, 3);

        // The health pack refills HP to 100. Four more 30-point hits exceed 100, and the death at
        // round 2 is expected to score 200, shown on the failed screen after about two seconds.
        gui.Button_HealthPack_Gameplay();
        Assert.Equal(100, PlayerController.instance.HP_Player_W);
        for (int i = 0; i < 4; i++) Engine.Call(attacker, "AttackFinish", new object[] { 0 });
        Engine.Frame();
        Assert.Equal(200, wave.currentScore);
        Engine.Run(2.1f);
        Assert.True(gui.UIObjectiveFailedScreen.activeSelf);
        Assert.Equal("200", gui.textGainedCoins_LevelFailed.text);
    }

    [Fact]
    public void Attack_APlayerTouchedBeforeTheZombieIsSetUp_IsIgnored()
    {
        StartWave();
        GameObject zombie = gui.listCloneEnemy_Wave[0];
        // Moving a freshly spawned zombie onto the player must log no error and leave the zombie
        // without a state.
        zombie.transform.position = PlayerController.instance.transform.position;
        Engine.Frame();
        Assert.Empty(Engine.errors);
        Assert.Null(zombie.GetComponent<EnemyController_W>().currentState_W);
    }

    [Fact]
    public void ReloadAndLeave_TheLeaveConfirmationTakesThePlayerHome()
    {
        StartWave();
        data.ammoCapacity_Wave = 3;
        // Reload must refill the wave ammo from 3 to 30.
        gui.ButtonReload_Wave();
        Assert.Equal(30, data.ammoCapacity_Wave);
        gui.ButtonMenu();
        Assert.True(gui.panel_LeaveConfirm.activeSelf);
        gui.Action_NoLeaveConfirm();
        Assert.False(gui.panel_LeaveConfirm.activeSelf);
        gui.ButtonMenu();
        // Confirming leave must reach the home screen within 0.2 seconds and empty the list of
        // spawned zombies.
        gui.Action_YESLeaveConfirm();
        Engine.Run(0.2f);
        Assert.True(gui.UIHomeScreen.activeSelf);
        Assert.Empty(gui.listCloneEnemy_Wave);
    }
}

/*
 * Drives the game's menus and the sniper objective mode from one scene-persistent singleton, with
 * most public methods wired as button callbacks. Nearly every method reads or writes the shared
 * DataManager, indexing its lists with 1-based values (chapter, objective, wave, current_Sniper,
 * currentSurvivalGun) minus one. Shop and upgrade buttons only validate the purchase and store a
 * code in screenID; Button_Yes later re-checks coins and applies it. StartPlayingX spends a life
 * and starts the StartPlaying coroutine, which loads the level, spawns the player and enemies, and
 * rebinds camera and gun references by child name. After that, ButtonShoot_Obj raycasts from the
 * screen centre to damage enemies and swap them for ragdolls, or to launch the follow-cam bullet
 * on the last enemy. isObjectiveSelected picks objective-mode or wave-mode behaviour in almost
 * every screen transition, and CleanUp must run before a new level is spawned so the previous
 * clones are destroyed.
 */
using UnityEngine;
using System.Collections;

using UnityEngine.UI;

using System.Collections.Generic;
using System;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using BELDAFEN.TimeX;

/// <summary>
/// Most state lives in DataManager rather than here; the fields below are mainly scene references
/// assigned in the Inspector or replaced at runtime when a level's player prefab is spawned.
/// </summary>
public class GUIManager : MonoBehaviour
{
    public delegate void BulletFire();
    public static event BulletFire OnBulletFire;
    public static event BulletFire OnBulletFireSuccess;


    public delegate void GameEvent();
    /// <summary>
    /// Raised at the end of ButtonShoot_Obj whenever the damage raycast hits any collider, after
    /// that hit's own handling has run; because it is static, subscribers must unsubscribe
    /// themselves when they are destroyed.
    /// </summary>
    public static event GameEvent fire;



    /// <summary>
    /// Pending confirmation code that Button_Yes dispatches on: 1-5 coin packs, 6-8 health packs,
    /// 9-11 ammo packs, 101-108 sniper upgrades (101-103 and 107 for the first sniper, 104-106 and
    /// 108 for the second), 501-503 energy packs; Button_Yes and Button_No both reset it to 0.
    /// </summary>
    public int screenID;

    /// <summary>
    /// isFirstShoot is cleared at the start of every level in StartPlaying; isExecuteOnce is
    /// cleared only by ResetExecuteOnce.
    /// </summary>
    public bool isExecuteOnce, isFirstShoot;


    //Cross Hair
    public GameObject crossHairNormal;
    public GameObject crossHairZoom;

    //Backup
    public Shader shader_EagleVision;
    /// <summary>
    /// The two shaders are swapped onto mat_Cowboy and every entry of enemyMaterial by the
    /// eagle-vision toggle, and shader_Normal is restored whenever zoom ends, a shot is fired or a
    /// level starts.
    /// </summary>
    public Shader shader_Normal;
    public Material mat_Cowboy;

    [Header("UI")]
    public GameObject[] chapters;

    public GameObject UI;

    public GameObject UIPanel_Top;
    public GameObject UIPanel_Bottom;

    public GameObject UIHomeScreen;
    public GameObject UISelectionScreen;
    public GameObject UIGameplay;
    public GameObject UIGameplayTopPanel;
    public GameObject UIObjectiveCompletedScreen;
    public GameObject UIObjectiveFailedScreen;
    public GameObject UIObjectivePauseScreen;
    public GameObject UILoadingScreen;
    public GameObject UIMinimap;

    /// <summary>
    /// Parallel arrays indexed by chapter minus one: an entry of UIMode_Selection is hidden when
    /// the matching UIObjective_Selection entry is shown, and the back button reverses that pair.
    /// </summary>
    public GameObject[] UIMode_Selection;
    public GameObject[] UIObjective_Selection;

    public GameObject UIGunUpgradeScreen;
    public GameObject UIGunUpgradeScreen_1;
    public GameObject UIGunUpgradeScreen_2;

    /// <summary>
    /// Gun preview panels, indexed by current_Sniper minus one and currentSurvivalGun minus one
    /// respectively; DisplayGunScreen shows one and the home and gameplay transitions hide them
    /// again.
    /// </summary>
    public GameObject[] UIGunDisplayScreen_Obj;
    public GameObject[] UIGunDisplayScreen_SurvivalGuns;

    public GameObject magazineParent;
    /// <summary>
    /// One icon per magazine round. A reload shows the first bulletsInMagazine icons at full alpha
    /// and hides the rest; each shot dims the spent icons to alpha 0.3 instead of hiding them.
    /// </summary>
    public Image[] magazineBullets;

    public GameObject UIShopScreen;
    public GameObject UIGunPackScreen;
    public GameObject UICoinPackScreen;
    public GameObject UIHealthPackScreen;
    public GameObject UIAmmoPackScreen;

    public GameObject UIConfirmationScreen;
    public GameObject tipPanel;

    public GameObject[] UILockPanel;
    public Image[] images_Lock;

    public GameObject slider_Loading;

    [Header("UI Upgrades")]
    public Text text_Stage_Magazine_1;
    public Text text_Stage_GunDamage_1;
    public Text text_Stage_Reload_1;
    public Text text_Stage_AmmoCapacity1;

    public Text text_Coins_Magazine_1;
    public Text text_Coins_GunDamage_1;
    public Text text_Coins_ReloadTime_1;
    public Text text_Coin_AmmoCapacity1;

    /// <summary>
    /// Same labels for the second sniper (listSniper[1]), updated by the 104-106 and 108 branches
    /// of Button_Yes.
    /// </summary>
    public Text text_Stage_Magazine_2;
    public Text text_Stage_GunDamage_2;
    public Text text_Stage_Reload_2;
    public Text text_Stage_AmmoCapacity_2;

    public Text text_Coins_Magazine_2;
    public Text text_Coins_GunDamage_2;
    public Text text_Coins_ReloadTime_2;
    public Text text_Coin_AmmoCapacity_2;

    /// <summary>
    /// Each pack count is mirrored on a home-screen label and a gameplay label, so every change to
    /// total_Health_Packs or total_Ammo_Packs rewrites both.
    /// </summary>
    public Text text_HealthPack_HomeScreen, text_HealthPack_Gameplay;
    public Text text_AmmoPack_HomeScreen, text_AmmoPack_Gameplay;

    [Header("Shop")]
    public GameObject[] button_Buy_Gun;
    /// <summary>
    /// The numbered buy, equip and equipped fields are the ones the equip and purchase-success
    /// methods in this class toggle, while the arrays beside them are kept only as Inspector data.
    /// </summary>
    public GameObject button_Buy_Gun_1;
    public GameObject button_Buy_Gun_2;
    public GameObject button_Buy_Gun_3;
    public GameObject button_Buy_Gun_4;

    public GameObject[] button_Equip_Gun;
    public GameObject button_Equip_Gun_1;
    public GameObject button_Equip_Gun_2;
    public GameObject button_Equip_Gun_3;
    public GameObject button_Equip_Gun_4;

    public Text[] text_Equipped_Gun;
    public Text text_Equipped_Gun_1;
    public Text text_Equipped_Gun_2;
    public Text text_Equipped_Gun_3;
    public Text text_Equipped_Gun_4;

    public GameObject[] buySurvivalGunBtn;
    public GameObject buySurvivalBtn1, buySurvivalBtn2;

    public GameObject[] equipSurvivalGunBtn;
    public GameObject equipSurvivalGunBtn1,equipSurvivalGunBtn2;

    public GameObject[] equippedSurvivalGunText;
    public GameObject equippedSurvivalGunText1, equippedSurvivalGunText2;


    [Header("Object Mode")]
    public List<GameObject> list_Guns;
    public Text text_Chapter_Num;

    public GameObject[] objectives;

    // Slider
    public Slider mainSlider;

    // Objective Mode UI
    public GameObject UITimer;
    /// <summary>
    /// Objective-mode HUD labels, filled from the current objective's entry by the UpdateText
    /// methods further down.
    /// </summary>
    public GameObject imageTimer;
    public Text textTimer;

    public GameObject imageEnemy;
    public Text textTotalEnemies;
    public Text textRemainingEnemies;
    public Text textSlash;

    public GameObject UIAmmo;
    public GameObject imageAmmo;
    public Text textTotalAmmo;
    public Text textRemainingAmmo;


    //UI_Shoot
    public GameObject buttonShoot_Obj;
    public GameObject buttonEagalVision_Obj;

    public GameObject textObjective;
    public Text textObjectiveCount;
    public Text textHeadshot;
    public GameObject stayBtn;

    // Wave Mode UI
    [Header("Wave Mode")]
    public GameObject UIPanelGetReady;
    /// <summary>
    /// Wave-mode HUD; StartPlaying swaps buttonShoot_Obj for buttonShoot_Wave and shows the reload
    /// and zoom buttons only when wave mode is selected.
    /// </summary>
    public GameObject textWaveCountX;
    public GameObject UIPanelSuccess;

    public GameObject UIHp;
    public GameObject imageHP;
    public GameObject sliderHP;

    public GameObject buttonReload;
    public GameObject buttonZoom;
    public GameObject buttonShoot_Wave;

    /// <summary>
    /// Round banner that DisplayRoundScreen shows with the round number and HidePanelRound hides
    /// one second later.
    /// </summary>
    public GameObject UIPanelRound;
    public Text textRoundNum;

    public GameObject textWave;
    public Text textWaveCount;
    public GameObject[] textWaveDesc;

    // Rewards
    public Transform bulletDestPoint;

    public Text textTotalCoins;
    public Text textGainedCoins_LevelCompleted;
    public Text textTimeRewardCoins_LevelCompleted;
    public Text textHeadshotRewardCoins_LevelCompleted;
    public Text textTotalCoinsObjectiveX_LevelCompleted;

    public Text textGainedCoins_LevelFailed;
    public Text textTotalCoinsObjectiveX_LevelFailed;

    // UI Camera
    public Camera UICam;

    [Header("Enemies")]
    public LayerMask layerMask_1;
    public LayerMask layerMask_2;

    public GameObject[] ragdoll_Cowboy;

    // Bullet
    public GameObject bulletHitGround;
    public GameObject bullet_Player;
    /// <summary>
    /// Marker that the last-enemy shot moves to the hit point and parents under the hit collider's
    /// parent; Reset_BulletPlayer sends it back to the origin for the next level.
    /// </summary>
    public GameObject targetLastShoot;

    public GameObject bulletFollowCamera;

    /// <summary>
    /// Bullet object flown toward the last enemy; it stays kinematic until that shot and is
    /// re-enabled and recentred by Reset_BulletPlayer.
    /// </summary>
    public GameObject bulletPlayer;
    public MeshRenderer bulletMesh;
    public TrailRenderer bulletTrail;
    public GameObject bulletHalo;

    // BloodSplatter
    public GameObject bloodSplatter;
    public GameObject bloodSpot;

    [Header("------------------Morgan-------------------")]
    public GameObject timerImage;
    public GameObject shootImage;
    public GameObject wavemodeMissionCompletePanel;
    public GameObject ammoGameplayBtn;
    public GameObject covorBlownText;
    public GameObject noBulletText;
    public GameObject dealOfMonthPanel;
    public GameObject localizationPanel;
    public GameObject notEnoughLifePanel;
    public GameObject notEnoughLifePanel_NotEnough;
    public GameObject notEnoughLifePanel_Full;
    public GameObject image_BulletParMagazine;
    public GameObject image_BulletParLevel;
    public GameObject image_TimeToReload;
    public GameObject panel_upgradeNotification;
    public GameObject panel_waveComplete;
    public GameObject panel_EnergyInapp;
    public GameObject panel_LeaveConfirm;
    public GameObject panel_ShopUIGun;
    public GameObject panel_ShopUICoin;
    public GameObject panel_ShopUIHealth;
    public GameObject panel_ShopUIAmmo;
    public GameObject panel_ShopUIEnergy;

    public Text wavemodeCoinText;
    public GameObject notEnoughCoinPanel;

    //-----------SettingsPanel--------------
    public GameObject settingPanel;
    public Slider objectiveModeSlider;

    public Slider waveModeSlider;

    //-------------------
    public Button buyNotEnoughLifeButton;
    public Button showAdNotEnoughLifeButton;

    public Image screenShotImage;

    public Button upgradeGun2Button;

    public Image bgImage;
    public Sprite onBgSprite;
    public Sprite offBgSprite;

    public Image otherImage;
    public Sprite onOtherSprite;
    public Sprite offOtherSprite;

    #region Wavemode

    //------------------------------

    public Text NoOfZombiesKilled;
    public Text waveComplete;

    public Text leaveConfirmCoinText;
    public Text userExperience;

    [Header("----------------Scopes----------------")]
    public Sprite[] scopes;
    public Image scopeImage;

    #endregion

    [Header("Script References")]
    public GameManager gameManager;
    public DataManager dataManager;

    /// <summary>
    /// Materials shared by the enemy renderers: changing their shader or outline properties affects
    /// every enemy using them at once, which is how eagle vision reaches all enemies with one loop.
    /// </summary>
    public Material[] enemyMaterial;

    public Texture2D shareTexture;
    public Texture2D lastScreenshotTexture;

    /// <summary>
    /// Singleton reference set in Awake; other scripts reach this component through it.
    /// </summary>
    public static GUIManager instance;

    /// <summary>
    /// Assigned in the Inspector but replaced in StartPlaying by children of the spawned player
    /// with matching names, so after a level starts they point into that level's player.
    /// </summary>
    public Camera targetCamera, gunCamera;

    public GameObject ZoomIn_Point, ZoomOut_Point;
    public GameObject bullet_Point, gunPoint, death_Point;

    /// <summary>
    /// Enemies spawned for the current objective; CleanUp destroys and clears them before a new
    /// level is built, and the alert passes iterate over them.
    /// </summary>
    public List<GameObject> listCloneEnemy;

    public GameObject clonePlayer;

    /// <summary>
    /// Wave-mode clones that CleanUp destroys and clears along with clonePlayer_Wave and
    /// cloneLevel_Wave.
    /// </summary>
    public List<GameObject> listCloneEnemy_Wave;
    public List<GameObject> listCloneRagdoll_Wave;
    public List<GameObject> listPlayer_Wave;

    public GameObject clonePlayer_Wave, cloneLevel_Wave;

    public Animator anim_Sniper;
    /// <summary>
    /// Rounds left before a reload; refilled from listStage[current_Stage_MagazineCapacity -
    /// 1].magazineCapacity of the equipped sniper at level start and whenever CheckMagazineCapacity
    /// finds it at zero.
    /// </summary>
    public int bulletsInMagazine = 0;
    /// <summary>
    /// True for objective mode and false for wave mode; set by ButtonObjective and ButtonWaveMode
    /// and read by StartPlaying, the screen transitions and the menu and restart buttons.
    /// </summary>
    public bool isObjectiveSelected = true;
    private AsyncOperation async;
    [HideInInspector]
    public Vector3 targetDir;
    /// <summary>
    /// Reused by every shot; ButtonShoot_Obj overwrites hit between its alert raycast and its
    /// damage raycast.
    /// </summary>
    RaycastHit hit;
    Ray ray;
    public GameObject cloneTargetLastShoot;
    /// <summary>
    /// isItweenPunch blocks a second recoil tween until ChangeFlag clears it; isShootStarted makes
    /// the enemy alert in ButtonShoot_Obj run once per level and is reset in StartPlaying.
    /// </summary>
    public bool isItweenPunch, isShootStarted;
    /// <summary>
    /// Ragdoll bone that receives the launch velocity; because it is a field, it keeps its last
    /// value when no bone name matches in a later copy.
    /// </summary>
    Transform pelvis;
    GameObject clone_bloodSplatter, clone_bloodSpot;

    /// <summary>
    /// isCam is true while unzoomed and flips in ValueChangeCheck, Off_GunCamera and ResetCam;
    /// isEagleVision tracks whether the outline shader is applied.
    /// </summary>
    public bool isCam = true, isEagleVision;
    /// <summary>
    /// Smoothed frame time: each Update moves it 10% toward the latest frame, e.g. from 0.020 with
    /// a 0.030 frame it becomes 0.021.
    /// </summary>
    private float deltaTime = 0.0f;

    bool isSingletime;

    /// <summary>
    /// Which action the wave-mode leave dialog confirms: 1 returns to the home screen, 2 restarts;
    /// written by ButtonMenu and ButtonRestart just after they open the dialog.
    /// </summary>
    private int leaveConfirmId;

    private void ResetExecuteOnce()
    {
        isExecuteOnce = false;
    }

    /// <summary>
    /// Keeps a single persistent instance: the first one is marked DontDestroyOnLoad and becomes
    /// the singleton, and any later copy, such as one found when a scene containing this object
    /// loads again, destroys its own GameObject.
    /// </summary>
    void Awake()
    {
        if (instance == null)
        {
            DontDestroyOnLoad(this.gameObject);
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Runs once on the persistent instance; each launch starts on chapter 1, and the menu sprites
    /// and sliders are filled from the SoundManager and DataManager state present at this moment.
    /// </summary>
    void Start()
    {
        gameManager = GameManager.instance;
        dataManager = DataManager.instance;
        dataManager.chapter = 1;

        // Registered through an anonymous delegate, so it cannot be removed with RemoveListener;
        // it also fires when code sets mainSlider.value, as StartPlaying and ResetCam do.
        mainSlider.onValueChanged.AddListener(delegate { ValueChangeCheck(); });

        // Invoke finds the method by its string name, so renaming LoadAllDataX without updating
        // this string makes the delayed load silently not happen.
        Invoke("LoadAllDataX", 0.5f);

        // Puts the normal shader on all shared enemy materials so no outline is visible when the
        // game starts.
        EagalVision(shader_Normal);

        SetBgSprite(SoundManager.Instance.isBgMute);
        SetOtherSprite(SoundManager.Instance.isOtherMute);

        SetObjectiveModeSlide();
        SetWaveModeSlider();
    }

    void LoadAllDataX()
    {

        dataManager.LoadAllData();

    }

    /// <summary>
    /// Saves on quit and, in the next handler, on pause as well, so progress is written even when
    /// the app is suspended rather than closed.
    /// </summary>
    void OnApplicationQuit()
    {
        print("App Quit");
        dataManager.SaveAllData();
    }

    void OnApplicationPause()
    {
        dataManager.SaveAllData();
    }

    /// <summary>
    /// Any completed scene load hides the loading screen that StartPlayingX and DisplayHomeScreen
    /// turn on.
    /// </summary>
    public void OnLevelWasLoaded(int level)
    {
		UILoadingScreen.SetActive (false);
    }

    /// <summary>
    /// Maps the zoom slider to field of view as 60 minus the truncated slider value, then switches
    /// mode only on a change of band; isCam makes each switch run once however many change events
    /// arrive.
    /// </summary>
    public void ValueChangeCheck()
    {
        // Example: a value of 3.9 truncates to 3, giving a field of view of 57, which stays
        // unzoomed; a value of 4.0 gives 56 and zooms in.
        targetCamera.fieldOfView = 60 - (int)mainSlider.value;

        if (targetCamera.fieldOfView < 57.0f)
        {
            if (isCam)
            {
                isCam = false;     
                crossHairNormal.SetActive(false);
                // Moves the gun camera to the zoom-in point in local space over 0.3 s and hides it
                // halfway through, via Off_GunCamera, so the scope overlay takes over.
                iTween.MoveTo(gunCamera.gameObject, iTween.Hash("position", ZoomIn_Point.transform.localPosition, "isLocal", true, "time", 0.3f));
                Invoke("Off_GunCamera", 0.15f);
            }
        }
        else if ((targetCamera.fieldOfView >= 57.0f && targetCamera.fieldOfView <= 60.0f))
        {
            // Returning to the 57-60 band undoes zoom-in completely: gun camera and normal
            // crosshair back, eagle vision off with its button hidden, top panel restored, and the
            // breathing and zoom sounds started by Off_GunCamera stopped.
            if (!isCam)
            {
                isCam = true;

                gunCamera.gameObject.SetActive(true);
                crossHairNormal.SetActive(true);
                crossHairZoom.SetActive(false);

                buttonEagalVision_Obj.SetActive(false);
                UIPanel_Top.SetActive(true);
                isEagleVision = false;
                mat_Cowboy.shader = shader_Normal;
                EagalVision(shader_Normal);

                iTween.MoveTo(gunCamera.gameObject, iTween.Hash("position", ZoomOut_Point.transform.position, "time", 0.5f));
                SoundManager.Instance.Stop_VFX1();
                SoundManager.Instance.Stop_VFX2();
            }
        }
    }

    /// <summary>
    /// Runs 0.15 s after zoom-in starts; the check skips everything if the gun camera has been
    /// destroyed in the meantime, for example by a level being cleaned up.
    /// </summary>
    void Off_GunCamera()
    {
        if (gunCamera)
        {
            isCam = false;
            gunCamera.gameObject.SetActive(false);
            buttonEagalVision_Obj.SetActive(true);
            UIPanel_Top.SetActive(false);
            crossHairZoom.SetActive(true);


            // Breathing and zoom sounds are forced on two separate effect channels, and the unzoom
            // branch of ValueChangeCheck stops the same two channels.
            SoundManager.Instance.Play_VFX1WithForce(SoundManager.Instance.breathClip);
            SoundManager.Instance.Play_VFX2WithForce(SoundManager.Instance.zoomClip);
        }
    }

    #region HomeScreen

    /// <summary>
    /// Steps the chapter down to no lower than 1 and shows only the chapter panel at index chapter
    /// minus one, e.g. going from 3 to 2 activates chapters[1] and hides every other entry.
    /// </summary>
    public void ButtonChapterLeft()
    {
        if (dataManager.chapter > 1)
        {
            SoundManager.Instance.Play_ButtonClick();
            dataManager.chapter--;
            // The label is built as "0" plus the number, so chapters 1-5 read "01" to "05".
            text_Chapter_Num.text = "0" + dataManager.chapter;

            for (int i = 0; i < chapters.Length; i++)
            {
                if (i == dataManager.chapter - 1)
                {
                    chapters[i].SetActive(true);
                }
                else
                {
                    chapters[i].SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Steps the chapter up to at most 5, with the same label and single-panel rule as the left
    /// button.
    /// </summary>
    public void ButtonChapterRight()
    {
        if (dataManager.chapter < 5)
        {
            SoundManager.Instance.Play_ButtonClick();
            dataManager.chapter++;
            text_Chapter_Num.text = "0" + dataManager.chapter;

            for (int i = 0; i < chapters.Length; i++)
            {
                if (i == dataManager.chapter - 1)
                {
                    chapters[i].SetActive(true);
                }
                else
                {
                    chapters[i].SetActive(false);
                }

            }
        }
    }

    /// <summary>
    /// index is 1-based; only the panel pair at index minus one is switched and the bottom panel
    /// hidden, so an index outside the arrays does nothing beyond the click sound.
    /// </summary>
    public void Button_Objective_Mode(int index)
    {
        SoundManager.Instance.Play_ButtonClick();
        for (int i = 0; i < UIMode_Selection.Length; i++)
        {
            if (i == index - 1)
            {
                print("Objective Mode: " + index);
                UIMode_Selection[i].SetActive(false);
                UIObjective_Selection[i].SetActive(true);
                UIPanel_Bottom.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Reverses Button_Objective_Mode for the same 1-based index and also restores the top and
    /// bottom panels.
    /// </summary>
    public void Button_Back_ObjectiveSelectionScreen(int index)
    {
        SoundManager.Instance.Play_ButtonClick();
        UIMode_Selection[index - 1].SetActive(true);
        UIObjective_Selection[index - 1].SetActive(false);
        UIPanel_Top.SetActive(true);
        UIPanel_Bottom.SetActive(true);
    }

    /// <summary>
    /// Selects objective mode and stores the objective number, but the gun screen opens only for an
    /// objective whose entry has isMissionCleared equal to 1; otherwise just the labels change.
    /// </summary>
    public void ButtonObjective(int index)
    {
        SoundManager.Instance.Play_ButtonClick();
        isObjectiveSelected = true;
        Debug.Log("Objective: " + index);
        textObjective.SetActive(true);
        textWave.SetActive(false);

        // The objective label shows the number and the wave label is blanked, the mirror image of
        // ButtonWaveMode.
        textObjectiveCount.text = string.Empty + index;
        textWaveCount.text = string.Empty;

        dataManager.objective = index;

        if (dataManager.listObjective[index - 1].isMissionCleared == 1)
        {
            DisplayGunScreen(index);
        }
    }

    /// <summary>
    /// Selects wave mode, opens the survival gun screen without any unlock check and zeroes that
    /// wave's currentScore so a new run starts from no coins.
    /// </summary>
    public void ButtonWaveMode(int index)
    {
        SoundManager.Instance.Play_ButtonClick();
        isObjectiveSelected = false;
        Debug.Log("Wavemode: " + index);
        textObjective.SetActive(false);
        textWave.SetActive(true);

        textObjectiveCount.text = string.Empty;
        textWaveCount.text = string.Empty + index;

        dataManager.wave = index;
        DisplayGunScreen(index);
        dataManager.listZombieWave[index - 1].currentScore = 0;
    }

    #endregion

    #region GunUpgrade

    /// <summary>
    /// The two per-gun upgrade screens record their own game state so the state stays in step with
    /// the visible panel.
    /// </summary>
    public void DisplayGunUpgradeScreen_1()
    {
        gameManager.gameState = GameManager.GameState.GunUpgradeScreen_1;
        UIGunUpgradeScreen_1.SetActive(true);
    }

    /// <summary>
    /// Both back buttons return to the gun list: the state becomes UpgradeScreen and both detail
    /// panels are hidden.
    /// </summary>
    public void Button_Back_UpgradeScreen_1()
    {
        SoundManager.Instance.Play_ButtonClick();
        gameManager.gameState = GameManager.GameState.UpgradeScreen;
        UIGunUpgradeScreen.SetActive(true);
        UIGunUpgradeScreen_1.SetActive(false);
        UIGunUpgradeScreen_2.SetActive(false);
    }

    public void DisplayGunUpgradeScreen_2()
    {
        gameManager.gameState = GameManager.GameState.GunUpgradeScreen_2;
        UIGunUpgradeScreen_2.SetActive(true);
    }

    public void Button_Back_UpgradeScreen_2()
    {
        SoundManager.Instance.Play_ButtonClick();
        gameManager.gameState = GameManager.GameState.UpgradeScreen;
        UIGunUpgradeScreen.SetActive(true);
        UIGunUpgradeScreen_1.SetActive(false);
        UIGunUpgradeScreen_2.SetActive(false);
    }

    /// <summary>
    /// Stage values 0 to 2 can still be upgraded; current_Stage_MagazineCapacity is used directly
    /// as the listStage index for the next price, whereas gameplay reads listStage[stage - 1] for
    /// the current capacity. Example: at stage 1 the price comes from listStage[1] while the
    /// magazine uses listStage[0].
    /// </summary>
    public void Button_Upgrade_Magazine_1()
    {
        SoundManager.Instance.Play_ButtonClick();
        if (dataManager.listSniper[0].current_Stage_MagazineCapacity <= 2)
        {
            if (dataManager.totalCoins >= dataManager.listSniper[0].listStage[dataManager.listSniper[0].current_Stage_MagazineCapacity].price_magazineCapacity)
            {
                // Only records the request; Button_Yes repeats the coin check and spends the coins
                // when the player confirms.
                screenID = 101;
                UIConfirmationScreen.SetActive(true);
            }
            else
            {
                Open_NotEnoughCoinPanel();
            }
        }
        else
        {
            Debug.Log("Upgraded Fully");
        }
    }

    /// <summary>
    /// No coin check happens here; Button_Yes checks the price and opens the not-enough-coin panel
    /// if it is short.
    /// </summary>
    public void Button_Upgrade_Gun_Damage_1()
    {
        SoundManager.Instance.Play_ButtonClick();
        if (dataManager.listSniper[0].current_Stage_GunDamage <= 2)
        {
            screenID = 102;
            UIConfirmationScreen.SetActive(true);
        }
        else
        {
            Debug.Log("Upgraded Fully");
        }
    }

    /// <summary>
    /// Same two-step flow for ammo capacity, with confirmation code 107 for the first sniper and
    /// 108 for the second in the next method.
    /// </summary>
    public void Action_Upgrade_Ammo_Capacity_1()
    {
        SoundManager.Instance.Play_ButtonClick();
        if (dataManager.listSniper[0].current_Stage_AmmoCapacity <= 2)
        {
            if (dataManager.totalCoins >= dataManager.listSniper[0].listStage[dataManager.listSniper[0].current_Stage_AmmoCapacity].priceAmmoCapacity)
            {
                screenID = 107;
                UIConfirmationScreen.SetActive(true);
            }
            else
            {
                Open_NotEnoughCoinPanel();
            }
        }
        else
        {
            Debug.Log("Upgraded Fully");
        }
    }

    public void Action_Upgrade_Ammo_Capacity_2()
    {
        SoundManager.Instance.Play_ButtonClick();
        if (dataManager.listSniper[1].current_Stage_AmmoCapacity <= 2)
        {
            if (dataManager.totalCoins >= dataManager.listSniper[1].listStage[dataManager.listSniper[1].current_Stage_AmmoCapacity].priceAmmoCapacity)
            {
                screenID = 108;
                UIConfirmationScreen.SetActive(true);
            }
            else
            {
                Open_NotEnoughCoinPanel();
            }
        }
        else
        {
            Debug.Log("Upgraded Fully");
        }
    }

    /// <summary>
    /// The leaderboard, rate and share buttons hand off to StoreManager; the share buttons pass a
    /// fixed text, and the screenshot version also passes lastScreenshotTexture, which holds the
    /// last capture made by TakeScreenshot_Corotine.
    /// </summary>
    public void Action_Leaderboard()
    {
        Debug.Log("leaderboard");
        SoundManager.Instance.Play_ButtonClick();
        StoreManager.Instance.ShowAchievements();
    }

    public void Action_Rate()
    {
        Debug.Log("Rate");
        SoundManager.Instance.Play_ButtonClick();
        StoreManager.Instance.Rate();
    }

    public void Action_Share()
    {
        Debug.Log("Share");
        SoundManager.Instance.Play_ButtonClick();
        StoreManager.Instance.ShareText("https://play.google.com/store/apps/details?id=YOUR_APP_ID");
    }

    public void Action_LastScreenshotShare()
    {
        Debug.Log("Share");
        StoreManager.Instance.Share("https://play.google.com/store/apps/details?id=YOUR_APP_ID", lastScreenshotTexture);
    }

    /// <summary>
    /// Reload-time upgrade for the first sniper, code 103; the stage cap and price lookup follow
    /// the magazine upgrade exactly.
    /// </summary>
    public void Button_Upgrade_Reload_Time_1()
    {
        SoundManager.Instance.Play_ButtonClick();
        if (dataManager.listSniper[0].current_Stage_ReloadTime <= 2)
        {
            if (dataManager.totalCoins >= dataManager.listSniper[0].listStage[dataManager.listSniper[0].current_Stage_ReloadTime].price_reloadTime)
            {
                screenID = 103;
                UIConfirmationScreen.SetActive(true);
            }
            else
            {
                Open_NotEnoughCoinPanel();
            }
        }
        else
        {
            Debug.Log("Upgraded Fully");
        }
    }

    /// <summary>
    /// Second-sniper upgrades use listSniper[1] and codes 104-106; otherwise they match the first
    /// sniper's methods.
    /// </summary>
    public void Button_Upgrade_Magazine_2()
    {
        SoundManager.Instance.Play_ButtonClick();
        if (dataManager.listSniper[1].current_Stage_MagazineCapacity <= 2)
        {
            if (dataManager.totalCoins >= dataManager.listSniper[1].listStage[dataManager.listSniper[1].current_Stage_MagazineCapacity].price_magazineCapacity)
            {
                screenID = 104;
                UIConfirmationScreen.SetActive(true);
            }
            else
            {
                Open_NotEnoughCoinPanel();
            }
        }
        else
        {
            Debug.Log("Upgraded Fully");
        }
    }

    public void Button_Upgrade_Gun_Damage_2()
    {
        SoundManager.Instance.Play_ButtonClick();
        if (dataManager.listSniper[1].current_Stage_GunDamage <= 2)
        {
            screenID = 105;
            UIConfirmationScreen.SetActive(true);
        }
        else
        {
            Debug.Log("Upgraded Fully");
        }
    }

    public void Button_Upgrade_Reload_Time_2()
    {
        SoundManager.Instance.Play_ButtonClick();
        if (dataManager.listSniper[1].current_Stage_ReloadTime <= 2)
        {
            if (dataManager.totalCoins >= dataManager.listSniper[1].listStage[dataManager.listSniper[1].current_Stage_ReloadTime].price_reloadTime)
            {
                screenID = 106;
                UIConfirmationScreen.SetActive(true);
            }
            else
            {
                Open_NotEnoughCoinPanel();
            }
        }
        else
        {
            Debug.Log("Upgraded Fully");
        }
    }

    /// <summary>
    /// Leaving the upgrade area returns the state to HomeScreen and hides all three upgrade panels.
    /// </summary>
    public void Button_Back_Gun_UpgradeScreen()
    {
        SoundManager.Instance.Play_ButtonClick();
        gameManager.gameState = GameManager.GameState.HomeScreen;
        UIGunUpgradeScreen.SetActive(false);
        UIGunUpgradeScreen_1.SetActive(false);
        UIGunUpgradeScreen_2.SetActive(false);
    }

    // Button Upgrade Gun
    public void Button_Upgrade_Gun(int index)
    {
        SoundManager.Instance.Play_ButtonClick();
        if (index == 1)
        {
            DisplayGunUpgradeScreen_1();
        }
        else if (index == 2)
        {
            DisplayGunUpgradeScreen_2();
        }
    }

    #endregion

    #region Shop

    /// <summary>
    /// Opening the shop sets the ShopScreen state; the tab buttons below keep exactly one of the
    /// five shop panels visible.
    /// </summary>
    public void Button_Shop_HomeScreen()
    {
        SoundManager.Instance.Play_ButtonClick();
        gameManager.gameState = GameManager.GameState.ShopScreen;
        UIShopScreen.SetActive(true);
    }

    public void Button_Upgrade_Guns_HomeScreen()
    {
        SoundManager.Instance.Play_ButtonClick();
        gameManager.gameState = GameManager.GameState.UpgradeScreen;
        UIGunUpgradeScreen.SetActive(true);
        UIGunUpgradeScreen_1.SetActive(false);
        UIGunUpgradeScreen_2.SetActive(false);
    }

    public void Button_GunPack_ShopScreen()
    {
        SoundManager.Instance.Play_ButtonClick();

        UIGunPackScreen.SetActive(true);
        UICoinPackScreen.SetActive(false);
        UIHealthPackScreen.SetActive(false);
        UIAmmoPackScreen.SetActive(false);
        panel_EnergyInapp.SetActive(false);
    }

    public void Button_CoinsPack_ShopScreen()
    {
        SoundManager.Instance.Play_ButtonClick();

        UIGunPackScreen.SetActive(false);
        UICoinPackScreen.SetActive(true);
        UIHealthPackScreen.SetActive(false);
        UIAmmoPackScreen.SetActive(false);
        panel_EnergyInapp.SetActive(false);
    }

    public void Button_HealthPack_ShopScreen()
    {
        SoundManager.Instance.Play_ButtonClick();

        UIGunPackScreen.SetActive(false);
        UICoinPackScreen.SetActive(false);
        UIHealthPackScreen.SetActive(true);
        UIAmmoPackScreen.SetActive(false);
        panel_EnergyInapp.SetActive(false);
    }

    public void Button_AmmoPack_ShopScreen()
    {
        SoundManager.Instance.Play_ButtonClick();

        UIGunPackScreen.SetActive(false);
        UICoinPackScreen.SetActive(false);
        UIHealthPackScreen.SetActive(false);
        UIAmmoPackScreen.SetActive(true);
        panel_EnergyInapp.SetActive(false);
    }

    public void Button_Energy_ShopScreen()
    {
        SoundManager.Instance.Play_ButtonClick();

        UIGunPackScreen.SetActive(false);
        UICoinPackScreen.SetActive(false);
        UIHealthPackScreen.SetActive(false);
        UIAmmoPackScreen.SetActive(false);
        panel_EnergyInapp.SetActive(true);
    }
    public void Button_Back_ShopScreen()
    {
        SoundManager.Instance.Play_ButtonClick();
        gameManager.gameState = GameManager.GameState.HomeScreen;
        UIShopScreen.SetActive(false);
    }

    public void Button_GunPack_1()
    {
        SoundManager.Instance.Play_ButtonClick();
        screenID = 11;
    }

    /// <summary>
    /// Coin packs need no coin check; they go straight to confirmation, and Button_Yes sends codes
    /// 1-4 to Purchaser while code 5 adds coins directly.
    /// </summary>
    public void Button_CoinPack_1()
    {
        SoundManager.Instance.Play_ButtonClick();
        screenID = 1;
        UIConfirmationScreen.SetActive(true);
    }

    public void Button_CoinPack_2()
    {
        SoundManager.Instance.Play_ButtonClick();
        screenID = 2;
        UIConfirmationScreen.SetActive(true);
    }

    public void Button_CoinPack_3()
    {
        SoundManager.Instance.Play_ButtonClick();
        screenID = 3;
        UIConfirmationScreen.SetActive(true);
    }

    public void Button_CoinPack_4()
    {
        SoundManager.Instance.Play_ButtonClick();
        screenID = 4;
        UIConfirmationScreen.SetActive(true);
    }

    public void Button_CoinPack_5()
    {
        SoundManager.Instance.Play_ButtonClick();
        screenID = 5;
        UIConfirmationScreen.SetActive(true);
    }

    /// <summary>
    /// Health pack buttons check affordability before confirming; Button_Yes checks again because
    /// the balance can change while the dialog is open.
    /// </summary>
    public void Button_HealthPack_1()
    {
        SoundManager.Instance.Play_ButtonClick();
        if (dataManager.totalCoins >= dataManager.healthPacks[0].coins)
        {
            screenID = 6;
            UIConfirmationScreen.SetActive(true);
        }
        else
        {
            Open_NotEnoughCoinPanel();
        }
    }

    public void Button_HealthPack_2()
    {
        SoundManager.Instance.Play_ButtonClick();
        if (dataManager.totalCoins >= dataManager.healthPacks[1].coins)
        {
            screenID = 7;
            UIConfirmationScreen.SetActive(true);
        }
        else
        {
            Open_NotEnoughCoinPanel();
        }
    }

    public void Button_HealthPack_3()
    {
        SoundManager.Instance.Play_ButtonClick();
        if (dataManager.totalCoins >= dataManager.healthPacks[2].coins)
        {
            screenID = 8;
            UIConfirmationScreen.SetActive(true);
        }
        else
        {
            Open_NotEnoughCoinPanel();
        }
    }

    /// <summary>
    /// Ammo pack buttons use ammoPacks[0..2] with codes 9-11, in the same way as the health packs.
    /// </summary>
    public void Button_AmmoPack_1()
    {
        SoundManager.Instance.Play_ButtonClick();
        if (dataManager.totalCoins >= dataManager.ammoPacks[0].coins)
        {
            screenID = 9;
            UIConfirmationScreen.SetActive(true);
        }
        else
        {
            Open_NotEnoughCoinPanel();
        }
    }

    public void Button_AmmoPack_2()
    {
        SoundManager.Instance.Play_ButtonClick();
        if (dataManager.totalCoins >= dataManager.ammoPacks[1].coins)
        {
            screenID = 10;
            UIConfirmationScreen.SetActive(true);
        }
        else
        {
            Open_NotEnoughCoinPanel();
        }
    }

    public void Button_AmmoPack_3()
    {
        SoundManager.Instance.Play_ButtonClick();
        if (dataManager.totalCoins >= dataManager.ammoPacks[2].coins)
        {
            screenID = 11;
            UIConfirmationScreen.SetActive(true);
        }
        else
        {
            Open_NotEnoughCoinPanel();
        }
    }

    public void Button_Buy_Gun_1()
    {
        SoundManager.Instance.Play_ButtonClick();
        dataManager.listSniper[0].isPurchased = 1;
    }

    /// <summary>
    /// Equipping stores the 1-based gun number and updates the scope sprite, then refreshes the
    /// buttons of every purchased gun: the equipped one shows its label and the others show an
    /// equip button. Buttons of unpurchased guns are left as they are.
    /// </summary>
    public void Button_Equip_Gun_1()
    {
        SoundManager.Instance.Play_ButtonClick();
        dataManager.current_Sniper = 1;

        SetScope();

        if (dataManager.listSniper[0].isPurchased == 1)
        {
            button_Buy_Gun_1.SetActive(false);
            button_Equip_Gun_1.SetActive(false);
            text_Equipped_Gun_1.gameObject.SetActive(true);
        }

        if (dataManager.listSniper[1].isPurchased == 1)
        {
            button_Buy_Gun_2.SetActive(false);
            button_Equip_Gun_2.SetActive(true);
            text_Equipped_Gun_2.gameObject.SetActive(false);
        }

        if (dataManager.listSniper[2].isPurchased == 1)
        {
            button_Buy_Gun_3.SetActive(false);
            button_Equip_Gun_3.SetActive(true);
            text_Equipped_Gun_3.gameObject.SetActive(false);
        }

        if (dataManager.listSniper[3].isPurchased == 1)
        {
            button_Buy_Gun_4.SetActive(false);
            button_Equip_Gun_4.SetActive(true);
            text_Equipped_Gun_4.gameObject.SetActive(false);
        }

    }

    /// <summary>
    /// Buys the second sniper for coins: marks it purchased, deducts the price, swaps buy for equip
    /// and enables the second gun's upgrade button, which is the only upgrade button changed by a
    /// purchase here.
    /// </summary>
    public void Button_Buy_Gun_2()
    {
        SoundManager.Instance.Play_ButtonClick();
        if(dataManager.totalCoins >= dataManager.listSniper[1].price_Sniper)
        {
            dataManager.listSniper[1].isPurchased = 1;
            dataManager.totalCoins -= dataManager.listSniper[1].price_Sniper;

            button_Buy_Gun_2.SetActive(false);
            button_Equip_Gun_2.SetActive(true);

            text_Equipped_Gun_2.gameObject.SetActive(false);

            upgradeGun2Button.interactable = true;
            textTotalCoins.text = string.Empty + dataManager.totalCoins;
        }
        else
        {
            Open_NotEnoughCoinPanel();
        }
    }

    /// <summary>
    /// Same refresh pattern as Button_Equip_Gun_1 with the second gun as the equipped one.
    /// </summary>
    public void Button_Equip_Gun_2()
    {
        SoundManager.Instance.Play_ButtonClick();
        dataManager.current_Sniper = 2;

        SetScope();

        if (dataManager.listSniper[0].isPurchased == 1)
        {
            button_Buy_Gun_1.SetActive(false);
            button_Equip_Gun_1.SetActive(true);
            text_Equipped_Gun_1.gameObject.SetActive(false);
        }

        if (dataManager.listSniper[1].isPurchased == 1)
        {
            button_Buy_Gun_2.SetActive(false);
            button_Equip_Gun_2.SetActive(false);
            text_Equipped_Gun_2.gameObject.SetActive(true);
        }

        if (dataManager.listSniper[2].isPurchased == 1)
        {
            button_Buy_Gun_3.SetActive(false);
            button_Equip_Gun_3.SetActive(true);
            text_Equipped_Gun_3.gameObject.SetActive(false);
        }

        if (dataManager.listSniper[3].isPurchased == 1)
        {
            button_Buy_Gun_4.SetActive(false);
            button_Equip_Gun_4.SetActive(true);
            text_Equipped_Gun_4.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Applies whatever the last shop or upgrade button recorded in screenID. Every coin-based
    /// branch re-checks the balance and opens the not-enough-coin panel instead of spending when it
    /// is short; an unknown code falls through to the reset at the end.
    /// </summary>
    public void Button_Yes()
    {
        SoundManager.Instance.Play_ButtonClick();
        // Shop

        if (screenID == 1)
        {
            // Codes 1-4 start a store purchase; the coins arrive later through the matching
            // BuySuccess_CoinPack method.
            Purchaser.Instance.Buy_CoinPack1();
        }
        else if (screenID == 2)
        {
            Purchaser.Instance.Buy_CoinPack2();
        }
        else if (screenID == 3)
        {
            Purchaser.Instance.Buy_CoinPack3();
        }
        else if (screenID == 4)
        {
            Purchaser.Instance.Buy_CoinPack4();
        }
        else if (screenID == 5)
        {
            // Code 5 credits 500000 coins immediately, with no store call.
            dataManager.totalCoins += 500000;
            textTotalCoins.text = string.Empty + dataManager.totalCoins;
        }
        else if (screenID == 6) // health pack 1 ......
        {
            // Adds the pack's noOfPack to the stock, charges its coins, then rewrites both pack
            // labels and the coin label so the home screen and the HUD agree.
            if (dataManager.totalCoins >= dataManager.healthPacks[0].coins)
            {
                dataManager.total_Health_Packs += dataManager.healthPacks[0].noOfPack;
                dataManager.totalCoins -= dataManager.healthPacks[0].coins;
                text_HealthPack_HomeScreen.text = string.Empty + dataManager.total_Health_Packs;
                text_HealthPack_Gameplay.text = string.Empty + dataManager.total_Health_Packs;
                textTotalCoins.text = string.Empty + dataManager.totalCoins;
            }
            else
            {
                Open_NotEnoughCoinPanel();
            }
        }
        else if (screenID == 7)
        {
            if (dataManager.totalCoins >= dataManager.healthPacks[1].coins)
            {
                dataManager.total_Health_Packs += dataManager.healthPacks[1].noOfPack;
                dataManager.totalCoins -= dataManager.healthPacks[1].coins;
                text_HealthPack_HomeScreen.text = string.Empty + dataManager.total_Health_Packs;
                text_HealthPack_Gameplay.text = string.Empty + dataManager.total_Health_Packs;
                textTotalCoins.text = string.Empty + dataManager.totalCoins;
            }
            else
            {
                Open_NotEnoughCoinPanel();
            }
        }
        else if (screenID == 8)
        {
            if (dataManager.totalCoins >= dataManager.healthPacks[2].coins)
            {
                dataManager.total_Health_Packs += dataManager.healthPacks[2].noOfPack;
                dataManager.totalCoins -= dataManager.healthPacks[2].coins;
                text_HealthPack_HomeScreen.text = string.Empty + dataManager.total_Health_Packs;
                text_HealthPack_Gameplay.text = string.Empty + dataManager.total_Health_Packs;
                textTotalCoins.text = string.Empty + dataManager.totalCoins;
            }
            else
            {
                Open_NotEnoughCoinPanel();
            }
        }
        else if (screenID == 9)
        {
            if (dataManager.totalCoins >= dataManager.ammoPacks[0].coins)
            {
                dataManager.total_Ammo_Packs += dataManager.ammoPacks[0].noOfPack;
                dataManager.totalCoins -= dataManager.ammoPacks[0].coins;
                text_AmmoPack_HomeScreen.text = string.Empty + dataManager.total_Ammo_Packs;
                text_AmmoPack_Gameplay.text = string.Empty + dataManager.total_Ammo_Packs;
                textTotalCoins.text = string.Empty + dataManager.totalCoins;
            }
            else
            {
                Open_NotEnoughCoinPanel();
            }
        }
        else if (screenID == 10)
        {
            if (dataManager.totalCoins >= dataManager.ammoPacks[1].coins)
            {
                dataManager.total_Ammo_Packs += dataManager.ammoPacks[1].noOfPack;
                dataManager.totalCoins -= dataManager.ammoPacks[1].coins;
                text_AmmoPack_HomeScreen.text = string.Empty + dataManager.total_Ammo_Packs;
                text_AmmoPack_Gameplay.text = string.Empty + dataManager.total_Ammo_Packs;
                textTotalCoins.text = string.Empty + dataManager.totalCoins;
            }
            else
            {
                Open_NotEnoughCoinPanel();
            }
        }
        else if (screenID == 11)
        {
            if (dataManager.totalCoins >= dataManager.ammoPacks[2].coins)
            {
                dataManager.total_Ammo_Packs += dataManager.ammoPacks[2].noOfPack;
                dataManager.totalCoins -= dataManager.ammoPacks[2].coins;
                text_AmmoPack_HomeScreen.text = string.Empty + dataManager.total_Ammo_Packs;
                text_AmmoPack_Gameplay.text = string.Empty + dataManager.total_Ammo_Packs;
                textTotalCoins.text = string.Empty + dataManager.totalCoins;
            }
            else
            {
                Open_NotEnoughCoinPanel();
            }
        }

        // Upgrades

        else if (screenID == 101)
        {
            // Worked example: at stage 1 with price 500 and 800 coins, the balance drops to 300,
            // the stage becomes 2 and the label shows listStage[2]'s price; the next purchase
            // reaches 3 and the price label reads "Full". The cap of 3 matches the <= 2 guard, so
            // listStage needs at least three entries.
            if (dataManager.listSniper[0].current_Stage_MagazineCapacity <= 2)
            {
                if (dataManager.totalCoins >= dataManager.listSniper[0].listStage[dataManager.listSniper[0].current_Stage_MagazineCapacity].price_magazineCapacity)
                {
                    dataManager.totalCoins -= dataManager.listSniper[0].listStage[dataManager.listSniper[0].current_Stage_MagazineCapacity].price_magazineCapacity;
                    textTotalCoins.text = string.Empty + dataManager.totalCoins;
                    dataManager.listSniper[0].current_Stage_MagazineCapacity++;
                    text_Stage_Magazine_1.text = string.Empty + dataManager.listSniper[0].current_Stage_MagazineCapacity;

                    if (dataManager.listSniper[0].current_Stage_MagazineCapacity == 3)
                    {
                        text_Coins_Magazine_1.text = "Full";
                    }
                    else
                    {
                        text_Coins_Magazine_1.text = string.Empty + dataManager.listSniper[0].listStage[dataManager.listSniper[0].current_Stage_MagazineCapacity].price_magazineCapacity;
                    }

                    // Magazine upgrades show the bullets-per-magazine notice and play the upgrade
                    // voice clip; the gun-damage branches below change only the labels.
                    ShowUpgradePanel_BulletParMagazine();
                    SoundManager.Instance.Play_VoiceClip(SoundManager.Instance.voiceClips.upgradeComplete);
                }
                else
                {
                    Open_NotEnoughCoinPanel();
                }
            }
            else
            {
                Debug.Log("Upgraded Fully");
            }
        }
        else if (screenID == 102)
        {
            // Gun damage follows the same stage and price rules with price_gunDamage; the two
            // prints log the stage and its price before the coins are taken.
            if (dataManager.listSniper[0].current_Stage_GunDamage <= 2)
            {
                if (dataManager.totalCoins >= dataManager.listSniper[0].listStage[dataManager.listSniper[0].current_Stage_GunDamage].price_gunDamage)
                {
                    print(dataManager.listSniper[0].current_Stage_GunDamage);
                    print(dataManager.listSniper[0].listStage[dataManager.listSniper[0].current_Stage_GunDamage].price_gunDamage);
                    dataManager.totalCoins -= dataManager.listSniper[0].listStage[dataManager.listSniper[0].current_Stage_GunDamage].price_gunDamage;
                    textTotalCoins.text = string.Empty + dataManager.totalCoins;
                    dataManager.listSniper[0].current_Stage_GunDamage++;
                    text_Stage_GunDamage_1.text = string.Empty + dataManager.listSniper[0].current_Stage_GunDamage;

                    if (dataManager.listSniper[0].current_Stage_GunDamage == 3)
                    {
                        text_Coins_GunDamage_1.text = "Full";
                    }
                    else
                    {
                        text_Coins_GunDamage_1.text = string.Empty + dataManager.listSniper[0].listStage[dataManager.listSniper[0].current_Stage_GunDamage].price_gunDamage;
                    }
                }
                else
                {
                    Open_NotEnoughCoinPanel();
                }
            }
            else
            {
                Debug.Log("Upgraded Fully");
            }
        }
        else if (screenID == 103)
        {
            // Reload-time upgrade for the first sniper, ending with the reload-time notice.
            if (dataManager.listSniper[0].current_Stage_ReloadTime <= 2)
            {
                if (dataManager.totalCoins >= dataManager.listSniper[0].listStage[dataManager.listSniper[0].current_Stage_ReloadTime].price_reloadTime)
                {
                    dataManager.totalCoins -= dataManager.listSniper[0].listStage[dataManager.listSniper[0].current_Stage_ReloadTime].price_reloadTime;
                    textTotalCoins.text = string.Empty + dataManager.totalCoins;
                    dataManager.listSniper[0].current_Stage_ReloadTime++;
                    text_Stage_Reload_1.text = string.Empty + dataManager.listSniper[0].current_Stage_ReloadTime;

                    if (dataManager.listSniper[0].current_Stage_ReloadTime == 3)
                    {
                        text_Coins_ReloadTime_1.text = "Full";
                    }
                    else
                    {
                        text_Coins_ReloadTime_1.text = string.Empty + dataManager.listSniper[0].listStage[dataManager.listSniper[0].current_Stage_ReloadTime].price_reloadTime;
                    }

                    ShowUpgradePanel_TimeToReload();
                    SoundManager.Instance.Play_VoiceClip(SoundManager.Instance.voiceClips.upgradeComplete);
                }
                else
                {
                    Open_NotEnoughCoinPanel();
                }
            }
            else
            {
                Debug.Log("Upgraded Fully");
            }
        }
        else if (screenID == 104)
        {
            // Branches 104-106 and 108 repeat 101-103 and 107 for listSniper[1] and its own
            // labels.
            if (dataManager.listSniper[1].current_Stage_MagazineCapacity <= 2)
            {
                if (dataManager.totalCoins >= dataManager.listSniper[1].listStage[dataManager.listSniper[1].current_Stage_MagazineCapacity].price_magazineCapacity)
                {
                    dataManager.totalCoins -= dataManager.listSniper[1].listStage[dataManager.listSniper[1].current_Stage_MagazineCapacity].price_magazineCapacity;
                    textTotalCoins.text = string.Empty + dataManager.totalCoins;
                    dataManager.listSniper[1].current_Stage_MagazineCapacity++;
                    text_Stage_Magazine_2.text = string.Empty + dataManager.listSniper[1].current_Stage_MagazineCapacity;

                    if (dataManager.listSniper[1].current_Stage_MagazineCapacity == 3)
                    {
                        text_Coins_Magazine_2.text = "Full";
                    }
                    else
                    {
                        text_Coins_Magazine_2.text = string.Empty + dataManager.listSniper[1].listStage[dataManager.listSniper[1].current_Stage_MagazineCapacity].price_magazineCapacity;
                    }

                    ShowUpgradePanel_BulletParMagazine();
                    SoundManager.Instance.Play_VoiceClip(SoundManager.Instance.voiceClips.upgradeComplete);
                }
                else
                {
                    Open_NotEnoughCoinPanel();
                }
            }
            else
            {
                Debug.Log("Upgraded Fully");
            }
        }
        else if (screenID == 105)
        {
            if (dataManager.listSniper[1].current_Stage_GunDamage <= 2)
            {
                if (dataManager.totalCoins >= dataManager.listSniper[1].listStage[dataManager.listSniper[1].current_Stage_GunDamage].price_gunDamage)
                {
                    print(dataManager.listSniper[1].current_Stage_GunDamage);
                    print(dataManager.listSniper[1].listStage[dataManager.listSniper[1].current_Stage_GunDamage].price_gunDamage);
                    dataManager.totalCoins -= dataManager.listSniper[1].listStage[dataManager.listSniper[1].current_Stage_GunDamage].price_gunDamage;
                    textTotalCoins.text = string.Empty + dataManager.totalCoins;
                    dataManager.listSniper[1].current_Stage_GunDamage++;
                    text_Stage_GunDamage_2.text = string.Empty + dataManager.listSniper[1].current_Stage_GunDamage;

                    if (dataManager.listSniper[1].current_Stage_GunDamage == 3)
                    {
                        text_Coins_GunDamage_2.text = "Full";
                    }
                    else
                    {
                        text_Coins_GunDamage_2.text = string.Empty + dataManager.listSniper[1].listStage[dataManager.listSniper[1].current_Stage_GunDamage].price_gunDamage;
                    }
                }
                else
                {
                    Open_NotEnoughCoinPanel();
                }
            }
            else
            {
                Debug.Log("Upgraded Fully");
            }
        }
        else if (screenID == 106)
        {
            if (dataManager.listSniper[1].current_Stage_ReloadTime <= 2)
            {
                if (dataManager.totalCoins >= dataManager.listSniper[1].listStage[dataManager.listSniper[1].current_Stage_ReloadTime].price_reloadTime)
                {
                    dataManager.totalCoins -= dataManager.listSniper[1].listStage[dataManager.listSniper[1].current_Stage_ReloadTime].price_reloadTime;
                    textTotalCoins.text = string.Empty + dataManager.totalCoins;
                    dataManager.listSniper[1].current_Stage_ReloadTime++;
                    text_Stage_Reload_2.text = string.Empty + dataManager.listSniper[1].current_Stage_ReloadTime;

                    if (dataManager.listSniper[1].current_Stage_ReloadTime == 3)
                    {
                        text_Coins_ReloadTime_2.text = "Full";
                    }
                    else
                    {
                        text_Coins_ReloadTime_2.text = string.Empty + dataManager.listSniper[1].listStage[dataManager.listSniper[1].current_Stage_ReloadTime].price_reloadTime;
                    }

                    ShowUpgradePanel_TimeToReload();
                    SoundManager.Instance.Play_VoiceClip(SoundManager.Instance.voiceClips.upgradeComplete);
                }
                else
                {
                    Open_NotEnoughCoinPanel();
                }
            }
            else
            {
                Debug.Log("Upgraded Fully");
            }
        }
        else if (screenID == 107)
        {
            // Ammo capacity upgrade; StartPlaying reads listStage[current_Stage_AmmoCapacity -
            // 1].ammoCapacity for every objective's total ammo, so the new stage takes effect from
            // the next level start.
            if (dataManager.listSniper[0].current_Stage_AmmoCapacity <= 2)
            {
                if (dataManager.totalCoins >= dataManager.listSniper[0].listStage[dataManager.listSniper[0].current_Stage_AmmoCapacity].priceAmmoCapacity)
                {
                    dataManager.totalCoins -= dataManager.listSniper[0].listStage[dataManager.listSniper[0].current_Stage_AmmoCapacity].priceAmmoCapacity;
                    textTotalCoins.text = string.Empty + dataManager.totalCoins;
                    dataManager.listSniper[0].current_Stage_AmmoCapacity++;
                    text_Stage_AmmoCapacity1.text = string.Empty + dataManager.listSniper[0].current_Stage_AmmoCapacity;

                    if (dataManager.listSniper[0].current_Stage_AmmoCapacity == 3)
                    {
                        text_Coin_AmmoCapacity1.text = "Full";
                    }
                    else
                    {
                        text_Coin_AmmoCapacity1.text = string.Empty + dataManager.listSniper[0].listStage[dataManager.listSniper[0].current_Stage_AmmoCapacity].priceAmmoCapacity;
                    }

                    ShowUpgradePanel_BulletParLevel();
                    SoundManager.Instance.Play_VoiceClip(SoundManager.Instance.voiceClips.upgradeComplete);
                }
                else
                {
                    Open_NotEnoughCoinPanel();
                }
            }
            else
            {
                Debug.Log("Upgraded Fully");
            }
        }
        else if (screenID == 108)
        {
            if (dataManager.listSniper[1].current_Stage_AmmoCapacity <= 2)
            {
                if (dataManager.totalCoins >= dataManager.listSniper[1].listStage[dataManager.listSniper[1].current_Stage_AmmoCapacity].priceAmmoCapacity)
                {
                    dataManager.totalCoins -= dataManager.listSniper[1].listStage[dataManager.listSniper[1].current_Stage_AmmoCapacity].priceAmmoCapacity;
                    textTotalCoins.text = string.Empty + dataManager.totalCoins;
                    dataManager.listSniper[1].current_Stage_AmmoCapacity++;
                    text_Stage_AmmoCapacity_2.text = string.Empty + dataManager.listSniper[1].current_Stage_AmmoCapacity;

                    if (dataManager.listSniper[1].current_Stage_AmmoCapacity == 3)
                    {
                        text_Coin_AmmoCapacity_2.text = "Full";
                    }
                    else
                    {
                        text_Coin_AmmoCapacity_2.text = string.Empty + dataManager.listSniper[1].listStage[dataManager.listSniper[1].current_Stage_AmmoCapacity].priceAmmoCapacity;
                    }

                    ShowUpgradePanel_BulletParLevel();
                    SoundManager.Instance.Play_VoiceClip(SoundManager.Instance.voiceClips.upgradeComplete);
                }
                else
                {
                    Open_NotEnoughCoinPanel();
                }
            }
            else
            {
                Debug.Log("Upgraded Fully");
            }
        }


        //------------------ Energy Refills

        else if (screenID == 501)
        {
            // Energy packs refill lives through LifeManager with the pack's noOfEnergy, then
            // charge its coins.
            if(dataManager.totalCoins >= dataManager.energyPack[0].coin)
            {
                LifeManager.Instance.RefillComplete(dataManager.energyPack[0].noOfEnergy);
                dataManager.totalCoins -= dataManager.energyPack[0].coin;
                textTotalCoins.text = string.Empty + dataManager.totalCoins;
            }
            else
            {
                Open_NotEnoughCoinPanel();
            }
        }

        else if (screenID == 502)
        {
            if (dataManager.totalCoins >= dataManager.energyPack[1].coin)
            {
                LifeManager.Instance.RefillComplete(dataManager.energyPack[1].noOfEnergy);
                dataManager.totalCoins -= dataManager.energyPack[1].coin;
                textTotalCoins.text = string.Empty + dataManager.totalCoins;
            }
            else
            {
                Open_NotEnoughCoinPanel();
            }
        }

        else if (screenID == 503)
        {
            if (dataManager.totalCoins >= dataManager.energyPack[2].coin)
            {
                LifeManager.Instance.RefillComplete(dataManager.energyPack[2].noOfEnergy);
                dataManager.totalCoins -= dataManager.energyPack[2].coin;
                textTotalCoins.text = string.Empty + dataManager.totalCoins;
            }
            else
            {
                Open_NotEnoughCoinPanel();
            }
        }

        // Runs after every branch, including the failed ones, so a stale code can never be applied
        // by a later Yes.
        screenID = 0;
        UIConfirmationScreen.SetActive(false);
    }

    public void Button_No()
    {
        SoundManager.Instance.Play_ButtonClick();
        screenID = 0;
        UIConfirmationScreen.SetActive(false);
    }

    /// <summary>
    /// Deletes every PlayerPrefs key, including LastDealShowTime used by ShowDealOfMonth, then
    /// reloads data and refreshes the lives label.
    /// </summary>
    public void Button_ClearData()
    {
        PlayerPrefs.DeleteAll();
        dataManager.LoadAllData();
        LifeManager.Instance.UpdateText();
    }

    /// <summary>
    /// Uses a health pack only when some HP is missing: objective mode heals the current
    /// objective's HP and wave mode heals the player's wave HP, each to 100, with the slider set to
    /// 1 as its normalised full value.
    /// </summary>
    public void Button_HealthPack_Gameplay()
    {
        SoundManager.Instance.Play_ButtonClick();
        if (isObjectiveSelected)
        {
            if (dataManager.total_Health_Packs > 0 && dataManager.listObjective[dataManager.objective - 1].HP != 100.0f)
            {
                dataManager.total_Health_Packs--;
                text_HealthPack_HomeScreen.text = string.Empty + dataManager.total_Health_Packs;
                text_HealthPack_Gameplay.text = string.Empty + dataManager.total_Health_Packs;

                dataManager.listObjective[dataManager.objective - 1].HP = 100.0f;
                sliderHP.GetComponent<Slider>().value = 1.0f;
            }
        }
        else
        {
            if (dataManager.total_Health_Packs > 0 && PlayerController.instance.HP_Player_W != 100.0f)
            {
                dataManager.total_Health_Packs--;
                text_HealthPack_HomeScreen.text = string.Empty + dataManager.total_Health_Packs;
                text_HealthPack_Gameplay.text = string.Empty + dataManager.total_Health_Packs;
                PlayerController.instance.HP_Player_W = 100.0f;
                sliderHP.GetComponent<Slider>().value = 1.0f;
            }
        }

    }

    /// <summary>
    /// Refills remainingAmmo to totalAmmo on the current objective's entry and stops the highlight
    /// that ButtonShoot_Obj starts when the player runs dry while packs remain.
    /// </summary>
    public void Button_AmmoPack_Gameplay()
    {
        SoundManager.Instance.Play_ButtonClick();

        if (dataManager.total_Ammo_Packs > 0 && dataManager.listObjective[dataManager.objective - 1].remainingAmmo != dataManager.listObjective[dataManager.objective - 1].totalAmmo)
        {
            dataManager.total_Ammo_Packs--;
            text_AmmoPack_HomeScreen.text = string.Empty + dataManager.total_Ammo_Packs;
            text_AmmoPack_Gameplay.text = string.Empty + dataManager.total_Ammo_Packs;

            dataManager.listObjective[dataManager.objective - 1].remainingAmmo = dataManager.listObjective[dataManager.objective - 1].totalAmmo;
            textRemainingAmmo.text = string.Empty + dataManager.listObjective[dataManager.objective - 1].totalAmmo;

            AmmoPackBtnHighlight.Instance.StopAnimation();
        }
    }

    #endregion

    #region Gun Screen

    /// <summary>
    /// Holds the running StartPlaying coroutine so a second start stops the first before launching
    /// another.
    /// </summary>
    private Coroutine routine_StartPlaying;

    /// <summary>
    /// A life is spent before anything loads; if LifeManager refuses, the not-enough-life panel
    /// opens and no level starts. The loading screen shown here is hidden again by
    /// OnLevelWasLoaded.
    /// </summary>
    public void StartPlayingX()
    {
        if(!LifeManager.Instance.DecreaseLife())
        {
            Open_NotEnoughLifePanel();
            return;
        }

		UILoadingScreen.SetActive (true);

        
        			if (routine_StartPlaying != null)
			{
				StopCoroutine(routine_StartPlaying);
			}

			routine_StartPlaying = StartCoroutine(StartPlaying());        

    }

    /// <summary>
    /// Loads the chosen level, resets every per-run value, then spawns and wires the player for the
    /// selected mode. Time.timeScale is set back to 1 first because the pause screen sets it to 0.
    /// </summary>
    public IEnumerator StartPlaying()
    {
        Time.timeScale = 1;

        // Load Level
        if (isObjectiveSelected)
        {
            // Objectives 1-6 load the port levels, 7-12 the forest levels and 13-18 the airport
            // levels; any other number loads nothing, and the setup below still runs.
            switch (dataManager.objective)
            {
                case 1:
                    yield return AssetDownloader.Instance.InitializeLevelAsync("PortLevel1", false);

                    break;

                case 2:
                    yield return AssetDownloader.Instance.InitializeLevelAsync("PortLevel2", false);

                    break;

                case 3:
                    yield return AssetDownloader.Instance.InitializeLevelAsync("PortLevel3", false);

                    break;

                case 4:
                    yield return AssetDownloader.Instance.InitializeLevelAsync("PortLevel4", false);

                    break;

                case 5:
                    yield return AssetDownloader.Instance.InitializeLevelAsync("PortLevel5", false);

                    break;

                case 6:
                    yield return AssetDownloader.Instance.InitializeLevelAsync("PortLevel6", false);

                    break;

                case 7:
                    yield return AssetDownloader.Instance.InitializeLevelAsync("ForestLevel1", false);

                    break;

                case 8:
                    yield return AssetDownloader.Instance.InitializeLevelAsync("ForestLevel2", false);

                    break;

                case 9:
                    yield return AssetDownloader.Instance.InitializeLevelAsync("ForestLevel3", false);

                    break;

                case 10:
                    yield return AssetDownloader.Instance.InitializeLevelAsync("ForestLevel4", false);

                    break;

                case 11:
                    yield return AssetDownloader.Instance.InitializeLevelAsync("ForestLevel5", false);

                    break;

                case 12:
                    yield return AssetDownloader.Instance.InitializeLevelAsync("ForestLevel6", false);

                    break;

                case 13:
                    yield return AssetDownloader.Instance.InitializeLevelAsync("AirportLevel1", false);

                    break;

                case 14:
                    yield return AssetDownloader.Instance.InitializeLevelAsync("AirportLevel2", false);

                    break;

                case 15:
                    yield return AssetDownloader.Instance.InitializeLevelAsync("AirportLevel3", false);

                    break;

                case 16:
                    yield return AssetDownloader.Instance.InitializeLevelAsync("AirportLevel4", false);

                    break;

                case 17:
                    yield return AssetDownloader.Instance.InitializeLevelAsync("AirportLevel5", false);

                    break;

                case 18:
                    yield return AssetDownloader.Instance.InitializeLevelAsync("AirportLevel6", false);

                    break;
            }

        }
        else if (!isObjectiveSelected)
        {


            // Wave mode picks its level by chapter (1 port, 2 forest, 3 airport), not by wave
            // number, and then plays a random survival voice line.
            switch (dataManager.chapter)
            {
                case 1:
                    Debug.Log("Port Wave mode---");
                    yield return AssetDownloader.Instance.InitializeLevelAsync("PortWave_new", false);

                    break;

                case 2:
                    Debug.Log("Forest Wave mode---");
                    yield return AssetDownloader.Instance.InitializeLevelAsync("ForestWaveMode", false);

                    break;

                case 3:
                    Debug.Log("Airport Wave mode---");
                    yield return AssetDownloader.Instance.InitializeLevelAsync("AirportWaveMode", false);

                    break;
            }
            SoundManager.Instance.Play_VoiceClip(SoundManager.Instance.voiceClips.enterToSurvival[UnityEngine.Random.Range(0, SoundManager.Instance.voiceClips.enterToSurvival.Length)]);

        }

        // Initialize Values
        for (int i = 0; i < dataManager.listObjective.Count; i++)
        {
            dataManager.listObjective[i].totalAmmo = dataManager.listSniper[dataManager.current_Sniper - 1].listStage[dataManager.listSniper[dataManager.current_Sniper - 1].current_Stage_AmmoCapacity - 1].ammoCapacity;

            // first objective count 5
            if (i == 0)
            {
                dataManager.listObjective[i].totalAmmo = 5;
            }
        }

        isShootStarted = false;
        dataManager.isGameOver = false;

        // Fills the magazine from the equipped sniper's magazine stage and redraws all the icons
        // at full alpha.
        bulletsInMagazine = dataManager.listSniper[dataManager.current_Sniper - 1].listStage[dataManager.listSniper[dataManager.current_Sniper - 1].current_Stage_MagazineCapacity - 1].magazineCapacity;

        for (int i = 0; i < magazineBullets.Length; i++)
        {
            if (i < bulletsInMagazine)
            {
                magazineBullets[i].gameObject.SetActive(true);
                Color tempColor = magazineBullets[i].GetComponent<Image>().color;
                tempColor.a = 1.0f;
                magazineBullets[i].GetComponent<Image>().color = tempColor;
            }
            else
            {
                magazineBullets[i].gameObject.SetActive(false);
            }
        }

        // Per-run flags go back to their starting values and eagle vision is forced off so a new
        // level begins with normal enemy shaders.
        isItweenPunch = false;
        isFirstShoot = false;

        isEagleVision = false;
        mat_Cowboy.shader = shader_Normal;
        EagalVision(shader_Normal);

        // Blood overlay, objective HP and the HP slider are reset, the timer stopped and the time
        // and headshot rewards zeroed before spawning.
        BleedBehavior.BloodAmount = 0;
        DataManager.instance.listObjective[DataManager.instance.objective - 1].HP = 100.0f;
        sliderHP.GetComponent<Slider>().value = 1.0f;

        dataManager.StopTimer();
        dataManager.listObjective[dataManager.objective - 1].reward_time_Coins = 0;
        dataManager.listObjective[dataManager.objective - 1].reward_headshot_Coins = 0;

        // Instantiate

        CleanUp();

        if (isObjectiveSelected)
        {
            // Objective mode: show gameplay UI, recentre the bullet, then spawn the objective's
            // player prefab and every enemy prefab listed for it.
            DisplayGameplayArea();

            Reset_BulletPlayer();

            clonePlayer = Instantiate(dataManager.listObjective[dataManager.objective - 1].player);

            int count = dataManager.listObjective[dataManager.objective - 1].listEnemy.Count;
            for (int i = 0; i < count; i++)
            {
                GameObject cloneEnemy = Instantiate(dataManager.listObjective[dataManager.objective - 1].listEnemy[i]);
                listCloneEnemy.Add(cloneEnemy);
            }

            // Rebinds the scene references by child name. This overload of GetComponentsInChildren
            // skips inactive children, and when two children share a name the later one wins; a
            // name that is not found leaves the field unchanged.
            Transform[] trans = clonePlayer.GetComponentsInChildren<Transform>();
            for (int i = 0; i < trans.Length; i++)
            {
                if (trans[i].name == "FPSCamera")
                {
                    targetCamera = trans[i].gameObject.GetComponent<Camera>();
                }

                if (trans[i].name == "GunView")
                {
                    gunCamera = trans[i].gameObject.GetComponent<Camera>();
                }

                if (trans[i].name == "ZoomIn_Point")
                {
                    ZoomIn_Point = trans[i].gameObject;
                }

                if (trans[i].name == "ZoomOut_Point")
                {
                    ZoomOut_Point = trans[i].gameObject;
                }

                if (trans[i].name == "Bullet_Point")
                {
                    bullet_Point = trans[i].gameObject;
                }

                if (trans[i].name == "GunPoint")
                {
                    gunPoint = trans[i].gameObject;
                }

                if (trans[i].name == "Death_Point")
                {
                    death_Point = trans[i].gameObject;
                }

                if (trans[i].name == "AS50_AS-369")
                {
                    list_Guns[0] = trans[i].gameObject;
                }

                if (trans[i].name == "M200_J49")
                {
                    list_Guns[1] = trans[i].gameObject;
                }

                if (trans[i].name == "M24_AV.90")
                {
                    list_Guns[2] = trans[i].gameObject;
                }

                if (trans[i].name == "SVD_NSF")
                {
                    list_Guns[3] = trans[i].gameObject;
                }
            }

            // Only the gun at current_Sniper minus one stays visible, e.g. current_Sniper 3 shows
            // list_Guns[2].
            for (int i = 0; i < list_Guns.Count; i++)
            {
                if (i == dataManager.current_Sniper - 1)
                {
                    list_Guns[i].SetActive(true);
                }
                else
                {
                    list_Guns[i].SetActive(false);
                }
            }

            // Animator State values used in this class: 0 idle, 1 shoot, 2 reload.
            anim_Sniper = clonePlayer.GetComponentInChildren<Animator>();
            anim_Sniper.SetInteger("State", 0);
            anim_Sniper.SetFloat("Speed_Idle", 0.5f);

            // Starts the countdown from the objective's timerCount and fills the ammo and enemy
            // counters before the HUD is shown.
            dataManager.StopTimer();
            dataManager.SetTimer(dataManager.listObjective[dataManager.objective - 1].timerCount);

            dataManager.listObjective[dataManager.objective - 1].remainingAmmo = dataManager.listObjective[dataManager.objective - 1].totalAmmo;
            textTotalAmmo.text = string.Empty + dataManager.listObjective[dataManager.objective - 1].totalAmmo;
            textRemainingAmmo.text = string.Empty + dataManager.listObjective[dataManager.objective - 1].remainingAmmo;

            dataManager.SetEnemyCount_Obj();
            UpdateTextTotalEnemies();
            UpdateTextRemainingEnemies();

            UpdateText_TotalCoins();

            // Setting mainSlider.value to 0 fires ValueChangeCheck, and the field of view is then
            // set to 60 so the level starts unzoomed.
            mainSlider.gameObject.SetActive(true);
            stayBtn.SetActive(true);
            mainSlider.interactable = true;
            mainSlider.value = 0;
            targetCamera.fieldOfView = 60.0f;
            UITimer.SetActive(true);

            magazineParent.SetActive(true);
            UIPanelRound.SetActive(false);

            UIHp.SetActive(true);

            if (buttonEagalVision_Obj.activeSelf)
            {
                buttonEagalVision_Obj.SetActive(false);
            }

            buttonReload.SetActive(false);
            buttonZoom.SetActive(false);
            buttonShoot_Obj.SetActive(true);
            buttonShoot_Wave.SetActive(false);
            UIPanelRound.SetActive(false);

            UIAmmo.SetActive(true);

            ammoGameplayBtn.SetActive(true);

            tipPanel.SetActive(true);
        }

        // Wave mode: spawn the wave's player, point the minimap at its FPSCamera, start at round 1
        // and hide the objective-only bullet before the spawner begins.
        if (!isObjectiveSelected)
        {
            clonePlayer_Wave = Instantiate(dataManager.listZombieWave[dataManager.wave - 1].playerWave);

            UIMinimap.SetActive(true);
			IsSurvivalScreen (false);

            // Player
            Transform[] trans = clonePlayer_Wave.GetComponentsInChildren<Transform>();
            for (int i = 0; i < trans.Length; i++)
            {
                if (trans[i].name == "FPSCamera")
                {
                    UIMinimap.GetComponent<MapCanvasController>().playerTransform = trans[i].transform;
                }
            }

            dataManager.listZombieWave[dataManager.wave - 1].currentRound = 1;

            DisplayGameplayArea();

            bulletPlayer.GetComponent<Rigidbody>().isKinematic = true;
            bulletPlayer.transform.position = Vector3.zero;
            bulletPlayer.transform.eulerAngles = Vector3.zero;

            bulletPlayer.SetActive(false);

            WaveSpawner.instance.Start_SpawnZombieX();

            // Player HP and every round's remainingZombies are reset from their totals so a replay
            // starts with full rounds.
            dataManager.listZombieWave[dataManager.wave - 1].HP = 100.0f;
            for (int i = 0; i < dataManager.listZombieWave[dataManager.wave - 1].listRound.Count; i++)
            {
                dataManager.listZombieWave[dataManager.wave - 1].listRound[i].remainingZombies = dataManager.listZombieWave[dataManager.wave - 1].listRound[i].totalZombies;
            }
            UpdateTextTotalEnemies_Wave();
            UpdateTextRemainingEnemies_Wave();
            UpdateTextRemainingAmmo_Wave();
            UpdateTextTotalAmmo_Wave();

            mainSlider.gameObject.SetActive(false);
            stayBtn.SetActive(false);

            crossHairZoom.SetActive(false);
            crossHairNormal.SetActive(true);

            buttonEagalVision_Obj.SetActive(false);

            UIHp.SetActive(true);

            magazineParent.SetActive(false);
            buttonReload.SetActive(true);
            buttonZoom.SetActive(true);
            buttonShoot_Obj.SetActive(false);
            buttonShoot_Wave.SetActive(true);

            // Shows "round 1" and schedules it to hide one second later.
            DisplayRoundScreen(1);
            HidePanelRound();

            ammoGameplayBtn.SetActive(false);
            UITimer.SetActive(false);
            UIAmmo.SetActive(false);
        }

        covorBlownText.SetActive(false);
        noBulletText.SetActive(false);
        yield return 0;
    }

    /// <summary>
    /// Prepares the follow-cam bullet: child index 1 is turned to BulletFollow's start angle, so
    /// the bullet object needs at least two children, and speed, position, mesh, trail and halo are
    /// all restored.
    /// </summary>
    public void Reset_BulletPlayer()
    {
        bulletPlayer.SetActive(true);
        bulletPlayer.transform.GetChild(1).transform.localEulerAngles = new Vector3(0, BulletFollow.instance.startAngle, 0);
        BulletPlayer.instance.speed = 120;
        bulletPlayer.transform.position = Vector3.zero;
        bulletPlayer.transform.eulerAngles = Vector3.zero;

        bulletMesh.enabled = true;
        bulletMesh.transform.localPosition = Vector3.zero;
        bulletMesh.transform.localEulerAngles = Vector3.zero;

        bulletTrail.enabled = true;

        bulletHalo.SetActive(true);

        targetLastShoot.transform.position = Vector3.zero;
        targetLastShoot.transform.rotation = Quaternion.identity;
    }

    /// <summary>
    /// Invoke uses scaled time, so the round banner does not hide while the game is paused with
    /// timeScale 0.
    /// </summary>
    public void HidePanelRound()
    {
        Invoke("HideUIPanelRound", 1.0f);
    }

    void HideUIPanelRound()
    {
        UIPanelRound.SetActive(false);
    }

    /// <summary>
    /// Pausing is only allowed from the Gameplay state; Update's Escape handling applies the same
    /// rule.
    /// </summary>
    public void ButtonPause()
    {
        SoundManager.Instance.Play_ButtonClick();

        if (GameManager.instance.gameState == GameManager.GameState.Gameplay)
        {
            DisplayPauseScreen();
        }
    }

    /// <summary>
    /// Forces an unzoom: setting mainSlider.value can fire ValueChangeCheck, and the lines after it
    /// set the unzoomed state directly whatever that callback did.
    /// </summary>
    void ResetCam()
    {
        targetCamera.fieldOfView = 60.0f;
        mainSlider.value = 0;
        isCam = true;
        gunCamera.gameObject.SetActive(true);
        iTween.MoveTo(gunCamera.gameObject, iTween.Hash("position", ZoomOut_Point.transform.position, "time", 0.5f));
        crossHairNormal.SetActive(true);
        crossHairZoom.SetActive(false);

        buttonEagalVision_Obj.SetActive(false);
        UIPanel_Top.SetActive(true);
        isEagleVision = false;
        mat_Cowboy.shader = instance.shader_Normal;
        EagalVision(shader_Normal);
    }

    /// <summary>
    /// With an empty magazine this refills the count and icons, unzooms, locks the zoom slider and
    /// shoot button, and starts the reload animation with the reload stage's value as Speed_Reload;
    /// ChangeTrigger undoes the locks. A magazine that still has rounds just returns the animator
    /// to idle.
    /// </summary>
    public void CheckMagazineCapacity()
    {
        if (bulletsInMagazine <= 0)
        {
            bulletsInMagazine = dataManager.listSniper[dataManager.current_Sniper - 1].listStage[dataManager.listSniper[dataManager.current_Sniper - 1].current_Stage_MagazineCapacity - 1].magazineCapacity;

            for (int i = 0; i < magazineBullets.Length; i++)
            {
                if (i < bulletsInMagazine)
                {
                    magazineBullets[i].gameObject.SetActive(true);
                    Color tempColor = magazineBullets[i].GetComponent<Image>().color;
                    tempColor.a = 1.0f;
                    magazineBullets[i].GetComponent<Image>().color = tempColor;
                }
                else
                {
                    magazineBullets[i].gameObject.SetActive(false);
                }
            }

            ResetCam();

            mainSlider.interactable = false;
            buttonShoot_Obj.GetComponent<Button>().interactable = false;

            SoundManager.Instance.Play_ReloadSound();
            anim_Sniper.SetInteger("State", 2);
            TempTimeManager.Instance.StartTime();

            anim_Sniper.SetFloat("Speed_Reload", dataManager.listSniper[dataManager.current_Sniper - 1].listStage[dataManager.listSniper[dataManager.current_Sniper - 1].current_Stage_ReloadTime - 1].reloadTime);
        }
        else
        {
            anim_Sniper.SetInteger("State", 0);
            anim_Sniper.SetFloat("Speed_Idle", 0.5f);
        }
    }

    /// <summary>
    /// End of reload: stops the timer started in CheckMagazineCapacity, re-enables the controls it
    /// locked and fires the animator's Trigger.
    /// </summary>
    public void ChangeTrigger()
    {
        TempTimeManager.Instance.StopTime();

        SoundManager.Instance.Stop_Reload();
        mainSlider.interactable = true;
        buttonShoot_Obj.GetComponent<Button>().interactable = true;

        anim_Sniper.SetTrigger("Trigger");
    }

    /// <summary>
    /// Called by name as the recoil tween's oncomplete target, so it must keep this exact name.
    /// </summary>
    void ChangeFlag()
    {
        isItweenPunch = false;
    }

    /// <summary>
    /// Handles one objective-mode shot: ignored while the Reload or Shoot animation plays, it
    /// spends one round of level ammo, then one magazine round, and then casts two rays from the
    /// screen centre, the first to alert enemies and the second to apply damage or hit props.
    /// </summary>
    public void ButtonShoot_Obj()
    {
        AnimatorStateInfo stateInfo = anim_Sniper.GetCurrentAnimatorStateInfo(0);

        if (stateInfo.IsName("Reload") || stateInfo.IsName("Shoot"))
        {
            return;
        }
        else if (dataManager.listObjective[dataManager.objective - 1].remainingAmmo > 0)
        {
            dataManager.listObjective[dataManager.objective - 1].remainingAmmo--;
            textRemainingAmmo.text = string.Empty + dataManager.listObjective[dataManager.objective - 1].remainingAmmo;
        }
        else
        {
            noBulletText.SetActive(true);
            if (dataManager.total_Ammo_Packs > 0)
            {
                AmmoPackBtnHighlight.Instance.PlayAnimation();
            }
            return;
        }
        Debug.Log("...shoot...");

        // Firing always drops eagle vision back to the normal shader.
        if (isEagleVision)
        {
            isEagleVision = false;
            mat_Cowboy.shader = shader_Normal;
            EagalVision(shader_Normal);
        }

        if (bulletsInMagazine > 0)
        {
            bulletsInMagazine--;

            SoundManager.Instance.Play_VFX3WithForce(SoundManager.Instance.fireClip);

            // flash
            if (SniperGunMuzzleFlash.Instance != null)
            {
                SniperGunMuzzleFlash.Instance.Flash();
            }

            // Icons below the remaining count stay active and spent ones are dimmed to alpha 0.3;
            // e.g. 5 rounds down to 4 keeps icons 0-3 and dims icon 4.
            for (int i = 0; i < magazineBullets.Length; i++)
            {
                if (i < bulletsInMagazine)
                {
                    magazineBullets[i].gameObject.SetActive(true);
                }
                else
                {
                    Color tempColor = magazineBullets[i].GetComponent<Image>().color;
                    tempColor.a = 0.3f;
                    magazineBullets[i].GetComponent<Image>().color = tempColor;
                }
            }

            anim_Sniper.SetInteger("State", 1);
            anim_Sniper.SetFloat("Speed_Shoot", 1.0f);
        }

        // Both values come from the screen centre; ScreenToWorldPoint with z 0 gives the camera's
        // own position, which is used below as the start of the shot direction.
        ray = targetCamera.ScreenPointToRay(new Vector3(Screen.width / 2, Screen.height / 2, 0));
        Vector3 targetExit = targetCamera.ScreenToWorldPoint(new Vector3(Screen.width / 2, Screen.height / 2, 0));
        // The first time in a level the alert ray hits an Enemy-tagged collider, every spawned
        // enemy with a ShootCheck that can shoot calls AlertAllEnemies, and the root collider of
        // each enemy with a ShootCheck is disabled.
        if (Physics.Raycast(ray, out hit, 1000f, layerMask_2))
        {
            if (hit.collider.CompareTag("Enemy") && !isShootStarted)
            {
                isShootStarted = true;
                int clone = listCloneEnemy.Count;
                for (int i = 0; i < clone; i++)
                {
                    ShootCheck shootCheck = null;
                    try
                    {
                        shootCheck = listCloneEnemy[i].GetComponent<ShootCheck>();
                    }
                    catch (Exception)
                    {
                    }


                    if (shootCheck != null)
                    {
                        if (shootCheck.canShoot)
                        {
                            EnemyController enemyController = listCloneEnemy[i].GetComponentInChildren<EnemyController>();
                            if (enemyController != null)
                            {
                                enemyController.AlertAllEnemies();
                            }
                        }
                        listCloneEnemy[i].GetComponent<Collider>().enabled = false;
                    }

                }
            }
        }

        // Damage ray: Body and Head tags are enemies, several tags delegate to their object's own
        // script, and any other surface only gets an impact effect.
        if (Physics.Raycast(ray, out hit, 1000f, layerMask_1))
        {
            if (hit.collider.CompareTag("Body") || hit.collider.CompareTag("Head"))
            {
                // While more than one enemy remains, hits do damage; the last enemy is handled by
                // the follow-cam bullet branch below.
                if (DataManager.instance.listObjective[DataManager.instance.objective - 1].remainingEnemies > 1)
                {
                    DamageManager damageManager = hit.collider.transform.root.GetComponent<DamageManager>();

                    if (damageManager != null)
                    {
                        // Damage comes from the equipped sniper's current gun-damage stage (index
                        // stage minus one), and a blood splatter is spawned at the hit point
                        // whether or not the enemy dies.
                        damageManager.HP -= dataManager.listSniper[dataManager.current_Sniper - 1].listStage[dataManager.listSniper[dataManager.current_Sniper - 1].current_Stage_GunDamage - 1].gunDamage;
                        EnemyInfo enemyInfo = hit.transform.root.GetComponent<EnemyInfo>();

                        clone_bloodSplatter = Instantiate(bloodSplatter);
                        clone_bloodSplatter.transform.position = hit.point;
                        clone_bloodSplatter.transform.rotation = Quaternion.FromToRotation(transform.forward, -hit.normal);

                        if (damageManager.HP <= 0)
                        {
                            // A killing head hit adds 100 headshot reward coins and shows the
                            // headshot label; the voice lines are delayed 0.7 s through the delay
                            // helper.
                            if (hit.collider.CompareTag("Head"))
                            {
                                dataManager.listObjective[dataManager.objective - 1].reward_headshot_Coins += 100;

                                textHeadshot.gameObject.SetActive(true);
                                BELDAFEN.TimeX.Delay.Instance.WaitForSecond(0.7f, () =>
                                {
                                    SoundManager.Instance.Play_VoiceClip(SoundManager.Instance.voiceClips.headshot[UnityEngine.Random.Range(0, SoundManager.Instance.voiceClips.headshot.Length)]);
                                });
                            }
                            else if (enemyInfo.type == EnemyType.Sniper || enemyInfo.type == EnemyType.SniperWhite)
                            {
                                BELDAFEN.TimeX.Delay.Instance.WaitForSecond(0.7f, () =>
                                {
                                    SoundManager.Instance.Play_VoiceClip(SoundManager.Instance.voiceClips.easy);
                                });
                            }
                            else if (enemyInfo.type == EnemyType.RPG)
                            {
                                BELDAFEN.TimeX.Delay.Instance.WaitForSecond(0.7f, () =>
                                {
                                    SoundManager.Instance.Play_VoiceClip(SoundManager.Instance.voiceClips.megaKill);
                                });
                            }

                            // Unit direction from the camera to the hit point; the ragdoll's root
                            // bone is later launched along it at 50 units per second.
                            targetDir = hit.point - targetExit;
                            targetDir = targetDir.normalized;

                            dataManager.UpdateEnemyCount_Obj();
                            UpdateTextRemainingEnemies();

                            // Destroy takes effect only at the end of the frame, so the enemy's
                            // transforms can still be read below to pose the ragdoll.
                            Destroy(hit.transform.root.gameObject);
                            // The ragdoll is created for the enemy's type and removed after 3
                            // seconds.
                            GameObject ragdoll = EnemyManager.Instance.EnemyInstantiate(enemyInfo.type);

                            Destroy(ragdoll, 3);

                            Transform[] ragdollTran = ragdoll.GetComponentsInChildren<Transform>();

                            Transform[] enemyTran = hit.transform.root.GetComponentsInChildren<Transform>();

                            // Copy Transform to Ragdoll

                            for (int i = 0; i < ragdollTran.Length; i++)
                            {
                                for (int j = 0; j < enemyTran.Length; j++)
                                {
                                    if (enemyTran[j].name.CompareTo(ragdollTran[i].name) == 0)
                                    {
                                        ragdollTran[i].position = enemyTran[j].position;
                                        ragdollTran[i].rotation = enemyTran[j].rotation;

                                        if (ragdollTran[i].name == "Bip001 Pelvis")
                                        {
                                            pelvis = ragdollTran[i];
                                        }
                                        else if (ragdollTran[i].name == "genAssault_Hips")
                                        {
                                            pelvis = ragdollTran[i];
                                        }
                                        else if (ragdollTran[i].name == "Hips")
                                        {
                                            pelvis = ragdollTran[i];
                                        }

                                        break;
                                    }
                                }
                            }

                            pelvis.GetComponent<Rigidbody>().velocity = targetDir * 50.0f;

                            // The kill count is total minus remaining, so a result of 1 means
                            // first blood (e.g. 6 total with 5 left); otherwise, if one enemy
                            // remains, the one-enemy-left line plays.
                            if ((dataManager.listObjective[dataManager.objective - 1].totalEnemies - dataManager.listObjective[dataManager.objective - 1].remainingEnemies) == 1)
                            {
                                BELDAFEN.TimeX.Delay.Instance.WaitForSecond(0.72f, () => { SoundManager.Instance.Play_VoiceClip(SoundManager.Instance.voiceClips.firstBlood); } );
                            }
                            else if (dataManager.listObjective[dataManager.objective - 1].remainingEnemies == 1)
                            {
                                BELDAFEN.TimeX.Delay.Instance.WaitForSecond(0.7f, () => { SoundManager.Instance.Play_VoiceClip(SoundManager.Instance.voiceClips.oneEnemyLeft); });
                            }
                        }
                    }
                }
                else if (DataManager.instance.listObjective[DataManager.instance.objective - 1].remainingEnemies == 1)
                {
                    BulletPlayer.instance.hitPoint = hit.point;
                    BulletPlayer.instance.lastEnemy = hit.collider;

                    bulletPlayer.GetComponent<Rigidbody>().isKinematic = false;

                    bulletPlayer.transform.position = targetExit + new Vector3(0, 0, 5);
                    targetDir = hit.point - targetExit;
                    targetDir = targetDir.normalized;
                    bulletPlayer.transform.rotation = Quaternion.LookRotation(targetDir);

                    BulletFollow.instance.target = bulletPlayer.transform.GetChild(1);
                    gunCamera.gameObject.SetActive(false);
                    targetCamera.gameObject.SetActive(false);
                    UI.SetActive(false);

                    // The marker is parented to the hit collider's parent, then its local x and z
                    // are zeroed so it sits on that parent's vertical axis at the height of the
                    // hit.
                    targetLastShoot.transform.position = hit.point;
                    targetLastShoot.transform.rotation = Quaternion.LookRotation(targetDir);
                    targetLastShoot.transform.parent = hit.collider.transform.parent;
                    Vector3 tempTarget = targetLastShoot.transform.localPosition;
                    tempTarget.x = 0;
                    tempTarget.z = 0;
                    targetLastShoot.transform.localPosition = tempTarget;

                    BulletPlayer.instance.Start_FireBulletPlayerX();
                    BulletFollow.instance.Start_FollowBulletX();
                }
            }
            else if (hit.collider.CompareTag("Pickup_Barrel"))
            {
                Debug.Log("Barrel blast");

                hit.collider.GetComponent<MetalBarrel>().Blast();
                ExplosionDamage(hit.transform.position, 10);

                if (!isShootStarted)
                {
                    isShootStarted = true;
                    int clone = listCloneEnemy.Count;
                    for (int i = 0; i < clone; i++)
                    {
                        ShootCheck shootCheck = listCloneEnemy[i].GetComponent<ShootCheck>();
                        if (shootCheck != null)
                        {
                            if (shootCheck.canShoot)
                            {
                                listCloneEnemy[i].GetComponentInChildren<EnemyController>().AlertAllEnemies();
                            }
                            listCloneEnemy[i].GetComponent<Collider>().enabled = false;
                        }
                    }
                }
            }
            else if (hit.collider.CompareTag("ExplosionTrack"))
            {
                Debug.Log("Track ");
                hit.collider.transform.root.GetComponent<TrackAI>().BlastTruck();
            }
            else if (hit.collider.CompareTag("RocketLanchar"))
            {
                Debug.Log("Rocket Launcher Destory");
                Transform tr = hit.collider.transform.root;
                tr.GetComponent<RocketManager>().DestroyRocketLauncher(hit.collider.gameObject);
            }
            else if (hit.collider.CompareTag("Helicopter"))
            {
                Debug.Log("Helicopter destroy");
                Transform tr = hit.collider.transform.root;
                tr.GetComponent<HelicopterBehaviour>().HelicopterDestroy(hit.collider.gameObject);
            }
            else
            {
                ImpactManager.Instance.InstantiateImpact(hit.collider.tag, hit.point, clonePlayer.transform.position);
            }

            if (fire != null)
            {
                fire();
            }
        }

        // Recoil is a 5 degree x punch over 1 s; the flag stops a new punch starting while one is
        // still running.
        if (!isItweenPunch)
        {
            isItweenPunch = true;
            iTween.PunchRotation(targetCamera.gameObject, iTween.Hash("x", 5, "time", 1f, "oncomplete", "ChangeFlag", "oncompletetarget", this.gameObject));
        }
    }

    /// <summary>
    /// Applies a blast to every collider within radius: Pickup objects are flung outward and upward
    /// at speed 5 with a spin, objective enemies are matched by the GameObject name "Body" rather
    /// than a tag, and wave zombies by their Body_Zombie tags.
    /// </summary>
    public void ExplosionDamage(Vector3 center, float radius)
    {
        Collider[] hitColliders = Physics.OverlapSphere(center, radius);
        for (int i = 0; i < hitColliders.Length; i++)
        {
            if (hitColliders[i].CompareTag("Pickup"))
            {
                Vector3 dir = (hitColliders[i].transform.position - center).normalized;
                hitColliders[i].GetComponent<Rigidbody>().velocity = (dir + new Vector3(0, 1, 0)) * 5;
                hitColliders[i].GetComponent<Rigidbody>().AddRelativeTorque(hitColliders[i].transform.up * 500);
            }

            if (hitColliders[i].gameObject.name == "Body")
            {
                Transform root = hitColliders[i].transform.root;
                EnemyInfo enemyInfo = root.GetComponent<EnemyInfo>();

                // When the last objective enemy dies in a blast, the entry at index objective is
                // marked cleared; since objective is 1-based, that is the next objective, the flag
                // ButtonObjective checks. Data is then saved and reloaded.
                if (DataManager.instance.listObjective[DataManager.instance.objective - 1].remainingEnemies == 1)
                {
                    dataManager.listObjective[dataManager.objective].isMissionCleared = 1;
                    dataManager.SaveAllData();
                    dataManager.LoadAllData();
                }

                DataManager.instance.UpdateEnemyCount_Obj();
                UpdateTextRemainingEnemies();

                Destroy(hitColliders[i].transform.root.gameObject);

                Vector3 dir = (hitColliders[i].transform.position - center).normalized;
                GameObject ragdoll = EnemyManager.Instance.EnemyInstantiate(enemyInfo.type);

                Destroy(ragdoll, 3);

                Destroy(ragdoll, 3);

                Transform[] ragdollTran = ragdoll.GetComponentsInChildren<Transform>();

                Transform[] enemyTran = hitColliders[i].transform.root.GetComponentsInChildren<Transform>();

                // Copy Transform to Ragdoll

                for (int j = 0; j < ragdollTran.Length; j++)
                {
                    for (int x = 0; x < enemyTran.Length; x++)
                    {
                        if (enemyTran[x].name.CompareTo(ragdollTran[j].name) == 0)
                        {
                            ragdollTran[j].position = enemyTran[x].position;
                            ragdollTran[j].rotation = enemyTran[x].rotation;

                            if (ragdollTran[j].name == "Root_M")
                            {
                                pelvis = ragdollTran[j];
                            }
                            else if (ragdollTran[j].name == "Bip001 Pelvis")
                            {
                                pelvis = ragdollTran[j];
                            }
                            else if (ragdollTran[j].name == "genAssault_Hips")
                            {
                                pelvis = ragdollTran[j];
                            }
                            else if (ragdollTran[j].name == "Hips")
                            {
                                pelvis = ragdollTran[j];
                            }

                            break;
                        }
                    }
                }

                // Random.Range with integer bounds excludes the maximum, so the ragdoll launch
                // speed is 25 to 74.
                pelvis.GetComponent<Rigidbody>().velocity = dir * UnityEngine.Random.Range(25, 75);
            }

            // Wavemode

            if (hitColliders[i].CompareTag("Body_Zombie_1"))
            {
                Destroy(hitColliders[i].transform.root.gameObject);

                Vector3 dir = (hitColliders[i].transform.position - center).normalized;
                GameObject ragdoll = Instantiate(PlayerController.instance.ragdoll_Zombie_1[0]);
                Destroy(ragdoll, 3);

                Transform[] ragdollTran = ragdoll.GetComponentsInChildren<Transform>();
                Transform[] enemyTran = hitColliders[i].transform.root.GetComponentsInChildren<Transform>();

                // Copy Transform to Ragdoll
                for (int j = 0; j < ragdollTran.Length; j++)
                {
                    for (int x = 0; x < enemyTran.Length; x++)
                    {
                        if (enemyTran[x].name.CompareTo(ragdollTran[j].name) == 0)
                        {
                            ragdollTran[j].position = enemyTran[x].position;
                            ragdollTran[j].rotation = enemyTran[x].rotation;

                            if (ragdollTran[j].name == "Root_M")
                            {
                                pelvis = ragdollTran[j];
                            }

                            break;
                        }
                    }
                }

                pelvis.GetComponent<Rigidbody>().velocity = dir * UnityEngine.Random.Range(25, 75);
                dataManager.listZombieWave[dataManager.wave - 1].listRound[dataManager.listZombieWave[dataManager.wave - 1].currentRound - 1].remainingZombies -= 1;
                UpdateTextRemainingEnemies_Wave();

                if (dataManager.listZombieWave[dataManager.wave - 1].listRound[dataManager.listZombieWave[dataManager.wave - 1].currentRound - 1].remainingZombies <= 0)
                {
                    PlayerController.instance.NextRoundX();
                }
            }

            if (hitColliders[i].CompareTag("Body_Zombie_2"))
            {
                Destroy(hitColliders[i].transform.root.gameObject);

                Vector3 dir = (hitColliders[i].transform.position - center).normalized;
                GameObject ragdoll = Instantiate(PlayerController.instance.ragdoll_Zombie_2[0]);
                Destroy(ragdoll, 3);

                Transform[] ragdollTran = ragdoll.GetComponentsInChildren<Transform>();
                Transform[] enemyTran = hitColliders[i].transform.root.GetComponentsInChildren<Transform>();


                // Copy Transform to Ragdoll
                for (int j = 0; j < ragdollTran.Length; j++)
                {
                    for (int x = 0; x < enemyTran.Length; x++)
                    {
                        if (enemyTran[x].name.CompareTo(ragdollTran[j].name) == 0)
                        {
                            ragdollTran[j].position = enemyTran[x].position;
                            ragdollTran[j].rotation = enemyTran[x].rotation;

                            if (ragdollTran[j].name == "Root_M")
                            {
                                pelvis = ragdollTran[j];
                            }

                            break;
                        }
                    }
                }
                pelvis.GetComponent<Rigidbody>().velocity = dir * UnityEngine.Random.Range(25, 75);
                dataManager.listZombieWave[dataManager.wave - 1].listRound[dataManager.listZombieWave[dataManager.wave - 1].currentRound - 1].remainingZombies -= 1;
                UpdateTextRemainingEnemies_Wave();

                if (dataManager.listZombieWave[dataManager.wave - 1].listRound[dataManager.listZombieWave[dataManager.wave - 1].currentRound - 1].remainingZombies <= 0)
                {
                    PlayerController.instance.NextRoundX();
                }
            }

            if (hitColliders[i].CompareTag("Body_Zombie_3"))
            {
                Destroy(hitColliders[i].transform.root.gameObject);

                Vector3 dir = (hitColliders[i].transform.position - center).normalized;
                GameObject ragdoll = Instantiate(PlayerController.instance.ragdoll_Zombie_3);
                Destroy(ragdoll, 3);

                Transform[] ragdollTran = ragdoll.GetComponentsInChildren<Transform>();
                Transform[] enemyTran = hitColliders[i].transform.root.GetComponentsInChildren<Transform>();

                // Copy Transform to Ragdoll
                for (int j = 0; j < ragdollTran.Length; j++)
                {
                    for (int x = 0; x < enemyTran.Length; x++)
                    {
                        if (enemyTran[x].name.CompareTo(ragdollTran[j].name) == 0)
                        {
                            ragdollTran[j].position = enemyTran[x].position;
                            ragdollTran[j].rotation = enemyTran[x].rotation;

                            // This zombie's ragdoll is pushed from its "CATRigSpine1" bone instead
                            // of "Root_M".
                            if (ragdollTran[j].name == "CATRigSpine1")
                            {
                                pelvis = ragdollTran[j];
                            }

                            break;
                        }
                    }
                }
                pelvis.GetComponent<Rigidbody>().velocity = dir * UnityEngine.Random.Range(25, 75);
                dataManager.listZombieWave[dataManager.wave - 1].listRound[dataManager.listZombieWave[dataManager.wave - 1].currentRound - 1].remainingZombies -= 1;

                UpdateTextRemainingEnemies_Wave();

                if (dataManager.listZombieWave[dataManager.wave - 1].listRound[dataManager.listZombieWave[dataManager.wave - 1].currentRound - 1].remainingZombies <= 0)
                {
                    PlayerController.instance.NextRoundX();
                }
            }
        }
    }

    /// <summary>
    /// Recursively copies position and rotation from src onto dst and its descendants, matching
    /// each child by name among the direct children of the current source transform and zeroing
    /// dst's Rigidbody velocity.
    /// </summary>
    public void CopyTransformsRecurse(Transform src, GameObject dst)
    {
        dst.transform.position = src.position;
        dst.transform.rotation = src.rotation;
        if (dst.GetComponent<Rigidbody>())
        {
            dst.GetComponent<Rigidbody>().velocity = Vector3.zero;
        }

        foreach (Transform child in dst.transform)
        {
            var curSrc = src.Find(child.name);
            if (curSrc)
            {
                CopyTransformsRecurse(curSrc, child.gameObject);
            }
        }
    }

    /// <summary>
    /// Toggles the outline shader on the shared enemy materials; the outline width and red colour
    /// are set after the shader swap so they apply to the eagle-vision shader.
    /// </summary>
    public void ButtonEagalVision()
    {
        isEagleVision = !isEagleVision;

        if (isEagleVision)
        {
            mat_Cowboy.shader = shader_EagleVision;
            EagalVision(shader_EagleVision);
            EagalVisionShaderValue();
        }
        else
        {
            mat_Cowboy.shader = shader_Normal;
            EagalVision(shader_Normal);
        }
    }

    public void EagalVision(Shader shader)
    {
        for (int i = 0; i < enemyMaterial.Length; i++)
        {
            enemyMaterial[i].shader = shader;
        }
    }

    void EagalVisionShaderValue()
    {
        for (int i = 0; i < enemyMaterial.Length; i++)
        {
            enemyMaterial[i].SetFloat("_Outline", 0.002f);
            enemyMaterial[i].SetColor("_OutlineColor", Color.red);
        }
    }

    /// <summary>
    /// Wave-mode shooting is forwarded to PlayerController on press and release, and does nothing
    /// when no player exists.
    /// </summary>
    public void ButtonShootDown()
    {
        if (!PlayerController.instance)
            return;
        PlayerController.instance.ButtonDown();
    }

    public void ButtonShootUp()
    {
        if (!PlayerController.instance)
            return;
        PlayerController.instance.ButtonUp();
    }

    /// <summary>
    /// Reloading in wave mode sets ammoCapacity_Wave to 30.
    /// </summary>
    public void ButtonReload_Wave()
    {
        DataManager.instance.ammoCapacity_Wave = 30;
    }

    public void ButtonZoom_Wave()
    {

    }

    /// <summary>
    /// Objective mode returns home at once and may show the monthly deal; wave mode first asks for
    /// confirmation, with leaveConfirmId 1 meaning "go home".
    /// </summary>
    public void ButtonMenu()
    {
        SoundManager.Instance.Play_ButtonClick();
        if (isObjectiveSelected)
        {
            dataManager.isGameOver = true;
            DisplayHomeScreen();

            ShowDealOfMonth();
        }
        else
        {
            ActionOpen_LeaveConfirm();
            leaveConfirmId = 1;
        }
    }

    public void ButtonResume()
    {
        SoundManager.Instance.Play_ButtonClick();
        DisplayGameplayArea();
    }

    /// <summary>
    /// Objective mode restarts immediately, which spends a life through StartPlayingX; wave mode
    /// asks first with leaveConfirmId 2.
    /// </summary>
    public void ButtonRestart()
    {
        SoundManager.Instance.Play_ButtonClick();

        if (isObjectiveSelected)
        {
            dataManager.isGameOver = true;
            StartPlayingX();
        }
        else
        {
            ActionOpen_LeaveConfirm();
            leaveConfirmId = 2;
        }
    }

    /// <summary>
    /// Game-over restart spends a life and then shows the ad for the mode that was being played.
    /// </summary>
    public void ButtonRestart_Gameover()
    {
        SoundManager.Instance.Play_ButtonClick();
        dataManager.isGameOver = true;
        StartPlayingX();

        if (isObjectiveSelected)
        {
            AdManager.Instance.ShowAd_ObjectiveMode();
        }
        else
        {
            AdManager.Instance.ShowAd();
        }
    }

    /// <summary>
    /// Game-over menu and the Next button both go home, may show the monthly deal, and play the
    /// mode's ad.
    /// </summary>
    public void ButtonMenu_GameOver()
    {
        SoundManager.Instance.Play_ButtonClick();
        dataManager.isGameOver = true;
        DisplayHomeScreen();

        ShowDealOfMonth();
        if (isObjectiveSelected)
        {
            AdManager.Instance.ShowAd_ObjectiveMode();
        }
        else
        {
            AdManager.Instance.ShowAd();
        }
    }

    public void ButtonNext()
    {
        SoundManager.Instance.Play_ButtonClick();
        dataManager.isGameOver = true;
        DisplayHomeScreen();

        ShowDealOfMonth();
        if (isObjectiveSelected)
        {
            AdManager.Instance.ShowAd_ObjectiveMode();
        }
        else
        {
            AdManager.Instance.ShowAd();
        }
    }

    /// <summary>
    /// Loads the scene whose build index equals the objective number and schedules StartPlaying by
    /// name one second later.
    /// </summary>
    public void ButtonReplay()
    {
        SoundManager.Instance.Play_ButtonClick();
        dataManager.isGameOver = true;
        Time.timeScale = 1;
        Application.LoadLevel(dataManager.objective);
        Invoke("StartPlaying", 1.0f);
    }

    public void ButtonPlay_GunScreen()
    {
        SoundManager.Instance.Play_ButtonClick();
        StartPlayingX();
    }

    /// <summary>
    /// Goes back from the gun screen to the current chapter's objective list on the home screen.
    /// </summary>
    public void ButtonBack_GunScreen()
    {
        SoundManager.Instance.Play_ButtonClick();
        UIObjective_Selection[dataManager.chapter - 1].SetActive(true);
        DisplayHomeScreen();
    }

    public void ButtonBack_SurvivalGunScreen()
    {
        SoundManager.Instance.Play_ButtonClick();
        DisplayHomeScreen();
    }

    #endregion

    public void UpdateTextTotalEnemies()
    {
        textTotalEnemies.text = string.Empty + dataManager.listObjective[dataManager.objective - 1].totalEnemies;
    }

    public void UpdateTextRemainingEnemies()
    {
        textRemainingEnemies.text = string.Empty + dataManager.listObjective[dataManager.objective - 1].remainingEnemies;
    }

    public void UpdateTextRemainingAmmo()
    {
        textRemainingAmmo.text = string.Empty + dataManager.listObjective[dataManager.objective - 1].remainingAmmo;
    }

    public void UpdateTextTotalAmmo()
    {
        textTotalAmmo.text = string.Empty + dataManager.listObjective[dataManager.objective - 1].totalAmmo;
    }

    /// <summary>
    /// Wave counters read the current round, indexed as currentRound minus one within the wave's
    /// listRound.
    /// </summary>
    public void UpdateTextTotalEnemies_Wave()
    {
        int round = dataManager.listZombieWave[dataManager.wave - 1].currentRound;
        textTotalEnemies.text = string.Empty + dataManager.listZombieWave[dataManager.wave - 1].listRound[round - 1].totalZombies;
    }

    public void UpdateTextRemainingEnemies_Wave()
    {
        int round = dataManager.listZombieWave[dataManager.wave - 1].currentRound;
        textRemainingEnemies.text = string.Empty + dataManager.listZombieWave[dataManager.wave - 1].listRound[round - 1].remainingZombies;
    }

    public void UpdateTextRemainingAmmo_Wave()
    {
        textRemainingAmmo.text = string.Empty + dataManager.remainingAmmo_Wave;
    }

    public void UpdateTextTotalAmmo_Wave()
    {
        textTotalAmmo.text = string.Empty + dataManager.ammoCapacity_Wave;
    }

    public void UpdateTextRoundNumber_Wave()
    {
        textRoundNum.text = string.Empty + dataManager.listZombieWave[dataManager.wave - 1].currentRound;
    }

    public void UpdateText_TotalCoins()
    {
        textTotalCoins.text = string.Empty + dataManager.totalCoins;
    }

    /// <summary>
    /// Also reports progress toward a chapter achievement: objectives 1-6, 7-12 and 13-18 submit to
    /// achievements 1, 2 and 3.
    /// </summary>
    public void UpdateText_GainedCoins_LevelCompleted()
    {
        textGainedCoins_LevelCompleted.text = string.Empty + dataManager.listObjective[dataManager.objective - 1].gained_Coins;
        if (dataManager.objective <= 6)
        {
            Debug.Log("Chapter 1 complete Objective=" + dataManager.objective);
            StoreManager.Instance.SubmitAchievement1(1);
        }
        else if (dataManager.objective >= 7 && dataManager.objective <= 12)
        {
            Debug.Log("Chapter 2 Objective=" + dataManager.objective);
            StoreManager.Instance.SubmitAchievement2(1);
        }
        else if (dataManager.objective >= 13 && dataManager.objective <= 18)
        {
            Debug.Log("Chapter 3 Objective=" + dataManager.objective);
            StoreManager.Instance.SubmitAchievement3(1);
        }
    }

    /// <summary>
    /// The _Repeat variants show fixed values (100 gained, 0 time and headshot rewards, 100 total)
    /// instead of the objective's stored rewards.
    /// </summary>
    public void UpdateText_GainedCoins_LevelCompleted_Repeat()
    {
        textGainedCoins_LevelCompleted.text = string.Empty + 100;
    }

    public void UpdateText_TimeRewardCoins_LevelCompleted()
    {
        textTimeRewardCoins_LevelCompleted.text = string.Empty + dataManager.listObjective[dataManager.objective - 1].reward_time_Coins;
    }

    public void UpdateText_TimeRewardCoins_LevelCompleted_Repeat()
    {
        textTimeRewardCoins_LevelCompleted.text = string.Empty + 0;
    }

    public void UpdateText_HeadshotRewardCoins_LevelCompleted()
    {
        textHeadshotRewardCoins_LevelCompleted.text = string.Empty + dataManager.listObjective[dataManager.objective - 1].reward_headshot_Coins;
    }

    public void UpdateText_HeadshotRewardCoins_LevelCompleted_Repeat()
    {
        textHeadshotRewardCoins_LevelCompleted.text = string.Empty + 0;
    }

    /// <summary>
    /// Total is gained plus time reward plus headshot reward, e.g. 500 + 200 + 300 = 1000.
    /// </summary>
    public void UpdateText_TotalCoinsObjectiveX_LevelCompleted()
    {
        int total = dataManager.listObjective[dataManager.objective - 1].gained_Coins + dataManager.listObjective[dataManager.objective - 1].reward_time_Coins + dataManager.listObjective[dataManager.objective - 1].reward_headshot_Coins;
        Debug.Log("gained: - " + dataManager.listObjective[dataManager.objective - 1].gained_Coins + " Reward time: " + dataManager.listObjective[dataManager.objective - 1].reward_time_Coins + " Reward headshot: " + dataManager.listObjective[dataManager.objective - 1].reward_headshot_Coins);
        textTotalCoinsObjectiveX_LevelCompleted.text = string.Empty + total;
    }

    public void UpdateText_TotalCoinsObjectiveX_LevelCompleted_Repeat()
    {
        textTotalCoinsObjectiveX_LevelCompleted.text = string.Empty + 100;
    }

    public void UpdateTextGainedCoins_LevelFailed()
    {
        textGainedCoins_LevelFailed.text = string.Empty + dataManager.listObjective[dataManager.objective - 1].gained_Coins;
    }

    public void UpdateTextTotalCoinsObjectiveX_LevelFailed()
    {
        textTotalCoinsObjectiveX_LevelFailed.text = string.Empty + 0;
    }

    public void DisplayRoundScreen(int round)
    {
        UIPanelRound.SetActive(true);
        textRoundNum.text = string.Empty + round;
    }

    public void HideRoundScreen()
    {
        UIPanelRound.SetActive(false);
    }

    /// <summary>
    /// Returns to the home screen: shows loading, starts loading the MainMenu level, recentres the
    /// bullet, destroys the level's clones, saves, and shows the home panels. Objective mode
    /// reopens the current chapter's objective list; wave mode shows the bottom panel.
    /// </summary>
    public void DisplayHomeScreen()
    {
        UIGunUpgradeScreen.SetActive(false);
        UILoadingScreen.SetActive(true);
        StartCoroutine(Load_HomeScreen());

        Reset_BulletPlayer();
        CleanUp();

        dataManager.SaveAllData();

        gameManager.ChangeState(GameManager.GameState.HomeScreen);

        UIHomeScreen.SetActive(true);
        UIGameplay.SetActive(false);
        UIObjectiveCompletedScreen.SetActive(false);
        UIObjectiveFailedScreen.SetActive(false);
        wavemodeMissionCompletePanel.SetActive(false);
        UIObjectivePauseScreen.SetActive(false);
        UIMinimap.SetActive(false);

        IsSurvivalScreen(true);

        for (int i = 0; i < UIGunDisplayScreen_Obj.Length; i++)
        {
            UIGunDisplayScreen_Obj[i].SetActive(false);
        }

        UIGunDisplayScreen_SurvivalGuns[dataManager.currentSurvivalGun - 1].SetActive(false);

        UIPanel_Top.SetActive(true);

        if (!isObjectiveSelected)
        {
            UIPanel_Bottom.SetActive(true);
        }
        else
        {
            UIPanel_Bottom.SetActive(false);
            UIObjective_Selection[dataManager.chapter - 1].SetActive(true);
        }

        UpdateText_TotalCoins();
    }

    IEnumerator Load_HomeScreen()
    {
        yield return AssetDownloader.Instance.InitializeLevelAsync("MainMenu", false);
    }

    /// <summary>
    /// Tears down everything a run created: stops the zombie spawner and all iTween tweens,
    /// destroys every clone list and the spawned player and level, stops the timer, and stops every
    /// coroutine running on this component.
    /// </summary>
    public void CleanUp()
    {
        WaveSpawner.instance.Stop_SpawnZombieX();
        try
        {
            iTween.Stop();

        }
        catch (Exception) { }
        // The zoom crosshair's rotation is reset here, clearing any rotation it had during the
        // last run.
        crossHairZoom.transform.eulerAngles = Vector3.zero;

        if (listCloneEnemy.Count > 0)
        {
            for (int i = 0; i < listCloneEnemy.Count; i++)
            {
                Destroy(listCloneEnemy[i]);
            }

            listCloneEnemy.Clear();
        }

        if (listCloneEnemy_Wave.Count > 0)
        {
            for (int i = 0; i < listCloneEnemy_Wave.Count; i++)
            {
                Destroy(listCloneEnemy_Wave[i]);
            }

            listCloneEnemy_Wave.Clear();
            Debug.Log("ClearAll");
        }

        if (listCloneRagdoll_Wave.Count > 0)
        {
            for (int i = 0; i < listCloneRagdoll_Wave.Count; i++)
            {
                Destroy(listCloneRagdoll_Wave[i]);
            }

            listCloneRagdoll_Wave.Clear();
        }

        if (clonePlayer)
        {
            Destroy(clonePlayer);
            clonePlayer = null;
        }

        if (cloneLevel_Wave)
        {
            Destroy(cloneLevel_Wave);
        }

        if (clonePlayer_Wave)
        {
            Destroy(clonePlayer_Wave);
        }

        dataManager.StopTimer();

        StopAllCoroutines();
    }

    /// <summary>
    /// Level won: clean up, enable the UI camera and show the completed panel, with a random
    /// mission-complete voice line and the airport ambience stopped.
    /// </summary>
    public void DisplayObjectiveCompletedScreen()
    {
        Debug.Log("You won !!");
        gameManager.ChangeState(GameManager.GameState.ObjectiveCompletedScreen);
        CleanUp();

        UICam.GetComponent<Camera>().enabled = true;
        UIHomeScreen.SetActive(false);
        UIGameplay.SetActive(false);
        UIObjectiveCompletedScreen.SetActive(true);

        SoundManager.Instance.Play_VoiceClip(SoundManager.Instance.voiceClips.missionComplete[UnityEngine.Random.Range(0, SoundManager.Instance.voiceClips.missionComplete.Length)]);
        SoundManager.Instance.Stop_Airport();
    }

    /// <summary>
    /// Level lost: same teardown, showing the failed panel, hiding the minimap and switching the
    /// HUD images back to objective style.
    /// </summary>
    public void DisplayObjectiveFailedScreen()
    {
        Debug.Log("mission failed");
        gameManager.ChangeState(GameManager.GameState.ObjectiveFailedScreen);
        CleanUp();
        UIHomeScreen.SetActive(false);
        UIGameplay.SetActive(false);
        UIObjectiveFailedScreen.SetActive(true);
        UIMinimap.SetActive(false);
        IsSurvivalScreen(true);

        SoundManager.Instance.Play_VoiceClip(SoundManager.Instance.voiceClips.missionFail[UnityEngine.Random.Range(0, SoundManager.Instance.voiceClips.missionFail.Length)]);
        SoundManager.Instance.Stop_Airport();
    }

    /// <summary>
    /// Enters gameplay: restores timeScale 1, hides every menu and gun panel, shows the minimap and
    /// wave-style HUD only in wave mode, and resumes the enemy firing and airport sounds that the
    /// pause screen stopped.
    /// </summary>
    public void DisplayGameplayArea()
    {
        gameManager.ChangeState(GameManager.GameState.Gameplay);
        Time.timeScale = 1;
        UIHomeScreen.SetActive(false);
        UIGameplay.SetActive(true);
        UIObjectiveCompletedScreen.SetActive(false);
        UIObjectiveFailedScreen.SetActive(false);
        wavemodeMissionCompletePanel.SetActive(false);
        UIObjectivePauseScreen.SetActive(false);

		if (isObjectiveSelected)
		{
			UIMinimap.SetActive(false);
			IsSurvivalScreen(true);
		}
		else if (!isObjectiveSelected)
		{
			UIMinimap.SetActive(true);
			IsSurvivalScreen(false);
		}


        UIGunUpgradeScreen.SetActive(false);
        UIGunUpgradeScreen_1.SetActive(false);
        UIGunUpgradeScreen_2.SetActive(false);

        for (int i = 0; i < UIGunDisplayScreen_Obj.Length; i++)
        {
            UIGunDisplayScreen_Obj[i].SetActive(false);
        }

        UIGunDisplayScreen_SurvivalGuns[dataManager.currentSurvivalGun - 1].SetActive(false);

        SoundManager.Instance.ResumeEnemyFiring();


        if (SoundManager.Instance.isAirportMode)
        {
            SoundManager.Instance.Play_Airport();
        }

    }

    /// <summary>
    /// Pausing sets timeScale to 0, which freezes scaled-time movement and pending Invoke calls,
    /// and silences enemy fire and the airport ambience until DisplayGameplayArea.
    /// </summary>
    public void DisplayPauseScreen()
    {
        UIPanelRound.SetActive(false);

        gameManager.ChangeState(GameManager.GameState.PauseScreen);
        Time.timeScale = 0;
        UIHomeScreen.SetActive(false);
        UIGameplay.SetActive(false);
        UIObjectiveCompletedScreen.SetActive(false);
        UIObjectiveFailedScreen.SetActive(false);
        wavemodeMissionCompletePanel.SetActive(false);
        UIObjectivePauseScreen.SetActive(true);

        UIMinimap.SetActive(false);
        IsSurvivalScreen(true);

        SoundManager.Instance.PauseEnemyFiring();
        SoundManager.Instance.Stop_Airport();
    }

    /// <summary>
    /// Shows the preview of the currently equipped sniper (and hides the objective list) in
    /// objective mode, or of the equipped survival gun in wave mode.
    /// </summary>
    public void DisplayGunScreen(int index)
    {
        gameManager.ChangeState(GameManager.GameState.GunScreen);

        if (isObjectiveSelected)
        {
            UIGunDisplayScreen_Obj[dataManager.current_Sniper - 1].SetActive(true);
            UIObjective_Selection[dataManager.chapter - 1].SetActive(false);
        }

        if (!isObjectiveSelected)
        {
            UIGunDisplayScreen_SurvivalGuns[dataManager.currentSurvivalGun - 1].SetActive(true);
        }

    }

    /// <summary>
    /// Update still runs while timeScale is 0, so Escape can leave the pause screen: from gameplay
    /// it pauses, from pause it resumes, from the gun screen it goes home.
    /// </summary>
    void Update()
    {
        deltaTime += (Time.deltaTime - deltaTime) * 0.1f;

        if (Input.GetKeyUp(KeyCode.Escape))
        {
            if (GameManager.instance.gameState == GameManager.GameState.Gameplay)
            {
                DisplayPauseScreen();
            }
            else if (GameManager.instance.gameState == GameManager.GameState.PauseScreen)
            {
                DisplayGameplayArea();
            }
            else if (GameManager.instance.gameState == GameManager.GameState.GunScreen)
            {
                DisplayHomeScreen();
            }
        }

        // Number keys load scenes by build index: 0, 1 and 2 directly, and 8 loads scene 1 and
        // sets the objective to 1.
        if (Input.GetKeyUp(KeyCode.Alpha0))
        {
            Application.LoadLevel(0);
        }
        else if (Input.GetKeyUp(KeyCode.Alpha1))
        {
            Application.LoadLevel(1);
        }
        else if (Input.GetKeyUp(KeyCode.Alpha2))
        {
            Application.LoadLevel(2);
        }
        else if (Input.GetKeyUp(KeyCode.Alpha8))
        {
            Application.LoadLevel(1);
            dataManager.objective = 1;
        }
    }

    void ResetFlag_isSingleTime()
    {
        isSingletime = false;
    }

    /// <summary>
    /// Damage feedback: a 30 degree roll punch on the target camera over one second.
    /// </summary>
    public void HitEffect()
    {
        iTween.PunchRotation(targetCamera.gameObject, iTween.Hash("z", 30, "time", 1.0f));
    }

    /// <summary>
    /// Holding the steady button turns the wind effect off, and releasing it turns it back on.
    /// </summary>
    public void Action_StadyDown()
    {
        SoundManager.Instance.Play_ButtonClick();
        TouchInput.instance.isWindEffect = false;
    }

    public void Action_StadyUp()
    {
        TouchInput.instance.isWindEffect = true;
    }

    /// <summary>
    /// True shows the shoot and timer images used in objective mode; false hides them for wave
    /// mode.
    /// </summary>
    void IsSurvivalScreen(bool value)
    {
        if (value)
        {
            shootImage.SetActive(true);
            timerImage.SetActive(true);
        }
        else
        {
            shootImage.SetActive(false);
            timerImage.SetActive(false);
        }
    }

    /// <summary>
    /// Shows the wave's score on the failed panel and the wave-complete text and adds it to total
    /// coins; every call adds the score again.
    /// </summary>
    public void SetWaveScore()
    {
        textGainedCoins_LevelFailed.text = string.Empty + dataManager.listZombieWave[dataManager.wave - 1].currentScore;

        wavemodeCoinText.text = string.Empty + dataManager.listZombieWave[dataManager.wave - 1].currentScore;

        dataManager.totalCoins += dataManager.listZombieWave[dataManager.wave - 1].currentScore;
    }

    public void ShowWavemodeComplete()
    {
        wavemodeMissionCompletePanel.SetActive(true);
        UIMinimap.SetActive(false);

        UIHomeScreen.SetActive(false);
        UIGameplay.SetActive(false);
    }

    public void Open_NotEnoughCoinPanel()
    {
        notEnoughCoinPanel.SetActive(true);
        SoundManager.Instance.Play_VoiceClip(SoundManager.Instance.voiceClips.notEnoughCoin);
    }
    public void Action_OKNotEnoughCoin()
    {
        notEnoughCoinPanel.SetActive(false);
        SoundManager.Instance.Play_ButtonClick();
    }

    public void ActionOpen_SettingPanel()
    {
        settingPanel.SetActive(true);
        SoundManager.Instance.Play_ButtonClick();
    }

    public void ActionBack_SettingPanel()
    {
        settingPanel.SetActive(false);
        SoundManager.Instance.Play_ButtonClick();
    }

    /// <summary>
    /// Each toggle returns the new state from SoundManager, and that value selects the button
    /// sprite.
    /// </summary>
    public void ActionToogle_BGSound()
    {
        SoundManager.Instance.Play_ButtonClick();
        bool value = SoundManager.Instance.BgSoundToggle();

        SetBgSprite(value);
    }

    public void ActionToggle_OtherSound()
    {
        SoundManager.Instance.Play_ButtonClick();
        bool value = SoundManager.Instance.OtherSoundToggle();

        SetOtherSprite(value);
    }

    /// <summary>
    /// Sensitivity sliders write straight into DataManager, whose stored values fill the sliders
    /// again in Start.
    /// </summary>
    public void ActionSlider_ObjectiveMode(Slider slider)
    {
        dataManager.sensitivityObjectiveMode = slider.value;
    }

    public void ActionSlider_WaveMode(Slider slider)
    {
        dataManager.sensitivityWaveMode = slider.value;
    }

    /// <summary>
    /// Only swaps the first survival gun's buttons; no coins or purchase flags change here.
    /// </summary>
    public void ActionBuy_SurvivalGun1()
    {
        SoundManager.Instance.Play_ButtonClick();

        buySurvivalBtn1.SetActive(false);
        equipSurvivalGunBtn1.SetActive(true);
        equippedSurvivalGunText1.SetActive(false);
    }

    /// <summary>
    /// The second survival gun is bought through the store; BuySuccess_SurvivalGun2 marks it
    /// purchased and swaps its buttons.
    /// </summary>
    public void ActionBuy_SurvivalGun2()
    {
        SoundManager.Instance.Play_ButtonClick();
        Purchaser.Instance.Buy_SurvivalGun1();
    }

    /// <summary>
    /// Two survival guns: equipping one shows its equipped label and gives the other an equip
    /// button, with both buy buttons hidden.
    /// </summary>
    public void ActionEquip_SurvivalGun1()
    {
        SoundManager.Instance.Play_ButtonClick();
        dataManager.currentSurvivalGun = 1;

        buySurvivalBtn1.SetActive(false);
        equipSurvivalGunBtn1.SetActive(false);
        equippedSurvivalGunText1.SetActive(true);

        buySurvivalBtn2.SetActive(false);
        equipSurvivalGunBtn2.SetActive(true);
        equippedSurvivalGunText2.SetActive(false);
    }

    public void ActionEquip_SurvivalGun2()
    {
        SoundManager.Instance.Play_ButtonClick();
        dataManager.currentSurvivalGun = 2;

        buySurvivalBtn1.SetActive(false);
        equipSurvivalGunBtn1.SetActive(true);
        equippedSurvivalGunText1.SetActive(false);

        buySurvivalBtn2.SetActive(false);
        equipSurvivalGunBtn2.SetActive(false);
        equippedSurvivalGunText2.SetActive(true);
    }

    /// <summary>
    /// Snipers 3 and 4 are store purchases; BuySuccess_SniperGun3 and BuySuccess_SniperGun4 unlock
    /// them.
    /// </summary>
    public void ActionBuy_SniperGun3()
    {
        SoundManager.Instance.Play_ButtonClick();

        Purchaser.Instance.Buy_SniperGun1();
    }

    public void ActionBuy_SniperGun4()
    {
        SoundManager.Instance.Play_ButtonClick();

        Purchaser.Instance.Buy_SniperGun2();
    }

    public void ActionBuy_CoinPack1()
    {

    }

    public void ActionBuy_CoinPack2()
    {

    }

    public void ActionBuy_CoinPack3()
    {

    }

    /// <summary>
    /// Deal purchases go through the store; BuySuccess_Deal1 and BuySuccess_Deal2 add coins and
    /// unlock sniper 3 or 4.
    /// </summary>
    public void Action_BuyDeal1()
    {
        Purchaser.Instance.Buy_Deal1();
    }

    public void Action_BuyDeal2()
    {
        Purchaser.Instance.Buy_Deal2();
    }

    public void Action_RestorePurchase()
    {
        Purchaser.Instance.RestorePurchases();
    }

    public void Action_OpenDealsOfMonth()
    {
        dealOfMonthPanel.SetActive(true);
    }

    public void Action_CloseDealsOfMonth()
    {
        dealOfMonthPanel.SetActive(false);
    }

    public void ActionOpen_LocalizationPanel()
    {
        SoundManager.Instance.Play_ButtonClick();
        localizationPanel.SetActive(true);
    }

    public void ActionClose_LocalizationPanel()
    {
        SoundManager.Instance.Play_ButtonClick();
        localizationPanel.SetActive(false);
    }

    /// <summary>
    /// Resets the life dialog to its buying state with both options enabled, undoing the "full"
    /// state left by an earlier purchase or ad reward.
    /// </summary>
    public void Open_NotEnoughLifePanel()
    {
        notEnoughLifePanel.SetActive(true);
        notEnoughLifePanel_NotEnough.SetActive(true);
        notEnoughLifePanel_Full.SetActive(false);
        buyNotEnoughLifeButton.interactable = true;
        showAdNotEnoughLifeButton.interactable = true;
    }

    public void ActionClose_NotEnoughLifePanel()
    {
        Debug.Log("close NotEnoughLifePanel");
        notEnoughLifePanel.SetActive(false);
    }

    /// <summary>
    /// 400 coins buy 5 lives; after that both options are disabled and the dialog switches to its
    /// full state.
    /// </summary>
    public void ActionBuy_EnergyWithCoins()
    {
        if (dataManager.totalCoins >= 400)
        {
            dataManager.totalCoins -= 400;

            textTotalCoins.text = string.Empty + dataManager.totalCoins;

            LifeManager.Instance.RefillComplete(5);

            buyNotEnoughLifeButton.interactable = false;
            showAdNotEnoughLifeButton.interactable = false;

            notEnoughLifePanel_NotEnough.SetActive(false);
            notEnoughLifePanel_Full.SetActive(true);
        }
        else
        {
            Open_NotEnoughCoinPanel();
        }
    }

    public void ActionShowAd__EnergyCoins()
    {
        AdManager.Instance.ShowAd_EnergyCoins();
    }

    /// <summary>
    /// A completed energy ad refills 2 lives and switches the dialog to its full state like a coin
    /// purchase.
    /// </summary>
    public void AdCompleteSuccess_Energy()
    {
        LifeManager.Instance.RefillComplete(2);

        buyNotEnoughLifeButton.interactable = false;
        showAdNotEnoughLifeButton.interactable = false;

        notEnoughLifePanel_NotEnough.SetActive(false);
        notEnoughLifePanel_Full.SetActive(true);
    }

    public void ActionShowAd_GetCoins()
    {
        AdManager.Instance.ShowAd_GetCoins();
    }

    /// <summary>
    /// A completed coin ad adds 150 coins.
    /// </summary>
    public void AdCoinComplete()
    {
        dataManager.totalCoins += 150;

        textTotalCoins.text = string.Empty + dataManager.totalCoins;
    }

    public void BuySuccess_SniperGun3()
    {
        dataManager.listSniper[2].isPurchased = 1;
        button_Buy_Gun_3.SetActive(false);
        button_Equip_Gun_3.SetActive(true);
        text_Equipped_Gun_3.gameObject.SetActive(false);
    }

    public void BuySuccess_SniperGun4()
    {
        dataManager.listSniper[3].isPurchased = 1;
        button_Buy_Gun_4.SetActive(false);
        button_Equip_Gun_4.SetActive(true);
        text_Equipped_Gun_4.gameObject.SetActive(false);
    }

    public void BuySuccess_SurvivalGun2()
    {
        SoundManager.Instance.Play_ButtonClick();
        buySurvivalBtn2.SetActive(false);
        equipSurvivalGunBtn2.SetActive(true);

        equippedSurvivalGunText2.SetActive(false);
        dataManager.survivalGuns[1].isPurchased = 1;
    }

    /// <summary>
    /// Store success handlers add 10000, 25000, 50000 or 100000 coins for packs 1-4.
    /// </summary>
    public void BuySuccess_CoinPack1()
    {
        dataManager.totalCoins += 10000;
        textTotalCoins.text = string.Empty + dataManager.totalCoins;
    }

    public void BuySuccess_CoinPack2()
    {
        dataManager.totalCoins += 25000;
        textTotalCoins.text = string.Empty + dataManager.totalCoins;
    }

    public void BuySuccess_CoinPack3()
    {
        dataManager.totalCoins += 50000;
        textTotalCoins.text = string.Empty + dataManager.totalCoins;
    }

    public void BuySuccess_CoinPack4()
    {
        dataManager.totalCoins += 100000;
        textTotalCoins.text = string.Empty + dataManager.totalCoins;
    }

    public void BuySuccess_Deal1()
    {
        Debug.Log("buy success deal 1");
        dataManager.totalCoins += 25000;
        textTotalCoins.text = string.Empty + dataManager.totalCoins;
        BuySuccess_SniperGun3();
    }

    public void BuySuccess_Deal2()
    {
        Debug.Log("buy success deal 2");
        dataManager.totalCoins += 50000;
        textTotalCoins.text = string.Empty + dataManager.totalCoins;
        BuySuccess_SniperGun4();
    }

    /// <summary>
    /// Equips sniper 3 (and the next method sniper 4) with the same button refresh as the other
    /// equip methods.
    /// </summary>
    public void ActionEquip_SniperGun3()
    {
        SoundManager.Instance.Play_ButtonClick();
        dataManager.current_Sniper = 3;

        SetScope();

        if (dataManager.listSniper[0].isPurchased == 1)
        {
            button_Buy_Gun_1.SetActive(false);
            button_Equip_Gun_1.SetActive(true);
            text_Equipped_Gun_1.gameObject.SetActive(false);
        }

        if (dataManager.listSniper[1].isPurchased == 1)
        {
            button_Buy_Gun_2.SetActive(false);
            button_Equip_Gun_2.SetActive(true);
            text_Equipped_Gun_2.gameObject.SetActive(false);
        }

        if (dataManager.listSniper[2].isPurchased == 1)
        {
            button_Buy_Gun_3.SetActive(false);
            button_Equip_Gun_3.SetActive(false);
            text_Equipped_Gun_3.gameObject.SetActive(true);
        }

        if (dataManager.listSniper[3].isPurchased == 1)
        {
            button_Buy_Gun_4.SetActive(false);
            button_Equip_Gun_4.SetActive(true);
            text_Equipped_Gun_4.gameObject.SetActive(false);
        }
    }

    public void ActionEquip_SniperGun4()
    {
        SoundManager.Instance.Play_ButtonClick();
        dataManager.current_Sniper = 4;

        SetScope();

        if (dataManager.listSniper[0].isPurchased == 1)
        {
            button_Buy_Gun_1.SetActive(false);
            button_Equip_Gun_1.SetActive(true);
            text_Equipped_Gun_1.gameObject.SetActive(false);
        }

        if (dataManager.listSniper[1].isPurchased == 1)
        {
            button_Buy_Gun_2.SetActive(false);
            button_Equip_Gun_2.SetActive(true);
            text_Equipped_Gun_2.gameObject.SetActive(false);
        }

        if (dataManager.listSniper[2].isPurchased == 1)
        {
            button_Buy_Gun_3.SetActive(false);
            button_Equip_Gun_3.SetActive(true);
            text_Equipped_Gun_3.gameObject.SetActive(false);
        }

        if (dataManager.listSniper[3].isPurchased == 1)
        {
            button_Buy_Gun_4.SetActive(false);
            button_Equip_Gun_4.SetActive(false);
            text_Equipped_Gun_4.gameObject.SetActive(true);
        }
    }

    void SetBgSprite(bool value)
    {
        if (value == false)
        {
            bgImage.sprite = offBgSprite;
        }
        else
        {
            bgImage.sprite = onBgSprite;
        }
    }

    void SetOtherSprite(bool value)
    {
        if (value == false)
        {
            otherImage.sprite = offOtherSprite;
        }
        else
        {
            otherImage.sprite = onOtherSprite;
        }
    }

    void SetObjectiveModeSlide()
    {
        objectiveModeSlider.value = dataManager.sensitivityObjectiveMode;
    }

    void SetWaveModeSlider()
    {
        waveModeSlider.value = dataManager.sensitivityWaveMode;
    }

    /// <summary>
    /// Scope sprites are indexed by current_Sniper minus one, so scopes needs an entry for every
    /// gun that can be equipped.
    /// </summary>
    public void SetScope()
    {
        scopeImage.sprite = scopes[dataManager.current_Sniper - 1];
    }

    /// <summary>
    /// Same alert pass as the first shot in ButtonShoot_Obj: enemies with a ShootCheck that can
    /// shoot call AlertAllEnemies, and the root collider is disabled on each enemy that has a
    /// ShootCheck, whether or not it can shoot.
    /// </summary>
    public void AlertAllEnemies()
    {
        for (int i = 0; i < listCloneEnemy.Count; i++)
        {
            ShootCheck shootCheck = null;
            try
            {
                shootCheck = listCloneEnemy[i].GetComponent<ShootCheck>();
            }
            catch (Exception)
            {
            }
            if (shootCheck != null)
            {
                if (shootCheck.canShoot)
                {
                    EnemyController enemyController = listCloneEnemy[i].GetComponentInChildren<EnemyController>();
                    if (enemyController != null)
                    {
                        enemyController.AlertAllEnemies();
                    }
                }
                listCloneEnemy[i].GetComponent<Collider>().enabled = false;
            }
        }
    }

    public void TakeScreenshot()
    {
        StartCoroutine(TakeScreenshot_Corotine());
    }

    /// <summary>
    /// Waits for the end of the frame so ReadPixels captures the finished image, then stores the
    /// full screen as an RGB24 texture and shows it as a sprite with a centred pivot at 100 pixels
    /// per unit.
    /// </summary>
    IEnumerator TakeScreenshot_Corotine()
    {
        Debug.Log("Take screenshot");
        yield return new WaitForEndOfFrame();
        int width = Screen.width;
        int height = Screen.height;
        lastScreenshotTexture = new Texture2D(width, height, TextureFormat.RGB24, false);
        lastScreenshotTexture.ReadPixels(new Rect(0, 0, width, height), 0, 0);
        lastScreenshotTexture.Apply();
        Rect rec = new Rect(0, 0, lastScreenshotTexture.width, lastScreenshotTexture.height);
        screenShotImage.sprite = Sprite.Create(lastScreenshotTexture, rec, new Vector2(0.5f, 0.5f), 100);
    }

    /// <summary>
    /// Shows the deal panel at most once per hour, using the time stored in PlayerPrefs as DateTime
    /// binary text; e.g. 59 minutes after the last showing nothing happens, and at 60 minutes the
    /// time is restamped and the panel opens. A missing key counts as due.
    /// </summary>
    public void ShowDealOfMonth()
    {
        if (PlayerPrefs.HasKey("LastDealShowTime"))
        {
            long temp = Convert.ToInt64(PlayerPrefs.GetString("LastDealShowTime"));
            DateTime now = DateTime.Now;
            DateTime oldDate = DateTime.FromBinary(temp);
            if (now.Subtract(oldDate).TotalHours >= 1)
            {
                PlayerPrefs.SetString("LastDealShowTime", System.DateTime.Now.ToBinary().ToString());
                Action_OpenDealsOfMonth();
            }
        }
        else
        {
            PlayerPrefs.SetString("LastDealShowTime", System.DateTime.Now.ToBinary().ToString());
            Action_OpenDealsOfMonth();
        }
    }

    /// <summary>
    /// The three upgrade notices share one panel, and each method activates its own image and hides
    /// the other two.
    /// </summary>
    public void ShowUpgradePanel_BulletParMagazine()
    {
        panel_upgradeNotification.SetActive(true);
        image_BulletParMagazine.SetActive(true);
        image_BulletParLevel.SetActive(false);
        image_TimeToReload.SetActive(false);
    }

    public void ShowUpgradePanel_BulletParLevel()
    {
        panel_upgradeNotification.SetActive(true);
        image_BulletParMagazine.SetActive(false);
        image_BulletParLevel.SetActive(true);
        image_TimeToReload.SetActive(false);
    }

    public void ShowUpgradePanel_TimeToReload()
    {
        panel_upgradeNotification.SetActive(true);
        image_BulletParMagazine.SetActive(false);
        image_BulletParLevel.SetActive(false);
        image_TimeToReload.SetActive(true);
    }

    /// <summary>
    /// Counts use the "00" format, so 7 shows as "07" while 123 stays "123".
    /// </summary>
    public void Action_OpenWaveComplete(int waveNo, int zombieKill)
    {
        panel_waveComplete.SetActive(true);
        NoOfZombiesKilled.text = string.Empty + zombieKill.ToString("00");
        waveComplete.text = string.Empty + waveNo.ToString("00");
    }

    public void Action_CloseWaveComplete()
    {
        panel_waveComplete.SetActive(false);
    }

    /// <summary>
    /// Shows the current wave score, the coins at stake, before asking whether to leave.
    /// </summary>
    public void ActionOpen_LeaveConfirm()
    {
        leaveConfirmCoinText.text = string.Empty + dataManager.listZombieWave[dataManager.wave - 1].currentScore;
        panel_LeaveConfirm.SetActive(true);
    }

    public void Close_LeaveConfirm()
    {
        panel_LeaveConfirm.SetActive(false);
    }

    /// <summary>
    /// Confirms the action stored in leaveConfirmId: 1 goes home and may show the monthly deal, and
    /// 2 restarts the level, spending a life.
    /// </summary>
    public void Action_YESLeaveConfirm()
    {
        if (leaveConfirmId == 1)
        {
            dataManager.isGameOver = true;
            Close_LeaveConfirm();
            DisplayHomeScreen();

            ShowDealOfMonth();
        }
        else if (leaveConfirmId == 2)
        {
            Close_LeaveConfirm();

            dataManager.isGameOver = true;
            StartPlayingX();
        }
    }

    /// <summary>
    /// Declining closes the dialog and resumes play through DisplayGameplayArea.
    /// </summary>
    public void Action_NoLeaveConfirm()
    {
        Close_LeaveConfirm();
        DisplayGameplayArea();
    }

    /// <summary>
    /// Energy pack buttons check affordability and confirm with codes 501-503, which Button_Yes
    /// applies.
    /// </summary>
    public void ActionBuy_EnenyPack1()
    {
        SoundManager.Instance.Play_ButtonClick();
        if (dataManager.totalCoins >= dataManager.energyPack[0].coin)
        {
            screenID = 501;
            UIConfirmationScreen.SetActive(true);
        }
        else
        {
            Open_NotEnoughCoinPanel();
        }
    }

    public void ActionBuy_EnenyPack2()
    {
        SoundManager.Instance.Play_ButtonClick();
        if (dataManager.totalCoins >= dataManager.energyPack[1].coin)
        {
            screenID = 502;
            UIConfirmationScreen.SetActive(true);
        }
        else
        {
            Open_NotEnoughCoinPanel();
        }
    }

    public void ActionBuy_EnenyPack3()
    {
        SoundManager.Instance.Play_ButtonClick();
        if (dataManager.totalCoins >= dataManager.energyPack[2].coin)
        {
            screenID = 503;
            UIConfirmationScreen.SetActive(true);
        }
        else
        {
            Open_NotEnoughCoinPanel();
        }
    }

    /// <summary>
    /// Opens the shop straight on the energy tab, using the panel_ShopUI fields to choose which
    /// panel is visible.
    /// </summary>
    public void ActionOpen_EnergyBuy()
    {
        Debug.Log("shop screen energy");
        UIShopScreen.SetActive(true);

        panel_ShopUIGun.SetActive(false);
        panel_ShopUIAmmo.SetActive(false);
        panel_ShopUICoin.SetActive(false);
        panel_ShopUIHealth.SetActive(false);
        panel_ShopUIEnergy.SetActive(true);
    }

}

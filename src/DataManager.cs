/*
 * Keeps the game's shared progress and per-level counters in one Unity object that survives scene
 * loads. Serializable data classes describe objectives, zombie waves, snipers with upgrade stages,
 * packs and survival guns, and DataManager holds lists of them with coin, ammo, enemy and
 * countdown values. Public Set/Update methods refill or decrement counters and refresh GUIManager
 * text. An objective ends when its enemy count reaches zero, a mission event fires, or the
 * StartTimer coroutine runs out, and each path reaches a completed or failed screen after a delay.
 * SaveAllData and LoadAllData move progress between the fields and PlayerPrefs, and LoadAllData
 * also sets lock panels and shop buttons; since the static guiManager is set in Start, both it and
 * CommanderKilled need Start to have run.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;

/*
 * This class holds the data of each objective
 */
[System.Serializable]
public class Objective
{
	public string name;

	/// <summary>
	/// Unlock flag: 0 locked, 1 unlocked. SaveAllData writes it under "Mission"+index, and
	/// LoadAllData reads any nonzero saved value back as 1.
	/// </summary>
	public int isMissionCleared;

	/// <summary>
	/// Copied into remainingAmmo by SetAmmoCount_Obj at the start of the objective.
	/// </summary>
	public int totalAmmo;
	public int remainingAmmo;
	public float timerCount;
	public int totalEnemies;
	/// <summary>
	/// Set from totalEnemies by SetEnemyCount_Obj; reaching 0 in UpdateEnemyCount_Obj completes the
	/// objective.
	/// </summary>
	public int remainingEnemies;

	public int noOfHeadshots;

	public float HP;
	public float playerDamage;
	public float enemyFireRate = 1f;
	public GameObject dead_Sniper;

	/// <summary>
	/// Base coins, added to totalCoins only on the first completion of this objective.
	/// </summary>
	public int gained_Coins;  //IMPORTANT TO ENTER
	/// <summary>
	/// Worked out from the seconds left on the timer as 100 coins per whole 10 seconds, e.g. 47.8 s
	/// gives 400.
	/// </summary>
	public int reward_time_Coins;
	public int reward_headshot_Coins;

	public bool canPlayerHit;
	public TipType tipType;   //IMPORTANT TO ENTER
	public GameObject player; //IMPORTANT TO ENTER 
	public List<GameObject> listEnemy;

	public int noOfEnergy;
}

[System.Serializable]
public class ZombieWave
{
	public string name;
	public GameObject[] zombieType;
	public GameObject targetPoint;
    public int currentRound;
	public GameObject levelWave;
    public GameObject playerWave;
	public float HP;
	public GameObject zombieSpawner;
    public int currentScore;
    public List<Round> listRound;
}
[System.Serializable]
public class Round
{
    public int totalZombies;
    public int remainingZombies;
    public float zombieDamage = 25f;
}

/*
 * This class used to hold the each gun data 
 */
[System.Serializable]
public class Sniper
{
    public string name;
    public int isPurchased;
    public int price_Sniper;
    /// <summary>
    /// Indexed by the 1-based current_Stage_* values when LoadAllData shows upgrade prices, so
    /// stages 1 and 2 read listStage[1] and listStage[2].
    /// </summary>
    public List<Stage> listStage;
    public int magazineCapacityX;
    [Header("Stage")]
    public int current_Stage_MagazineCapacity;
    public int current_Stage_GunDamage;
    public int current_Stage_ReloadTime;
    public int current_Stage_AmmoCapacity;
}

[System.Serializable]
public class Stage
{
    /// <summary>
    /// One upgrade level: each stat value sits next to the coin price shown for it in the shop.
    /// </summary>
    public int magazineCapacity;
    public int price_magazineCapacity;
    public float gunDamage;
    public int price_gunDamage;
    public float reloadTime;
    public int price_reloadTime;
    public int ammoCapacity;
    public int priceAmmoCapacity;
}

[System.Serializable]
public class HealthPacks
{
    public string name;
    public int noOfPack;
    public int coins;
}

[System.Serializable]
public class AmmoPack
{
    public string name;
    public int noOfPack;
    public int coins;
}

[System.Serializable]
public class SurvivalGuns
{
    public string name;
    public int isPurchased;
    public int damage;
}

[System.Serializable]
public class EnergyPack
{
    public string name;
    public int noOfEnergy;
    public int coin;
}

/*
 *  Its responsible for managing the common data and calculation for the game
 */
public class DataManager : MonoBehaviour
{
    /// <summary>
    /// Per-chapter unlock flags; LoadAllData writes indices 0 to 2, so the array needs at least 3
    /// entries, and chapter 0 is set to 1 on every load.
    /// </summary>
    public int[] isChapter_Cleared;

    /// <summary>
    /// 1-based number of the equipped sniper: LoadAllData marks listSniper[current_Sniper - 1] as
    /// equipped.
    /// </summary>
    public int current_Sniper;
    /// <summary>
    /// 2500 when no "TotalCoins" key exists; changed in memory by the completion steps and written
    /// to PlayerPrefs only by SaveAllData.
    /// </summary>
    public int totalCoins;            //IMPORTANT
    public int total_Health_Packs;
    public int total_Ammo_Packs;
    public int timer;
    public int totalAmmo_Wave;
    public int remainingAmmo_Wave;
    public GameObject dead_AS50;

    //This list holds the objectives of the game
    public List<Objective> listObjective;
    public List<ZombieWave> listZombieWave;

    //This list will holds all the snipers data
    public List<Sniper> listSniper;

    
	/// <summary>
	/// Singleton set by the first DataManager to run Awake; the class's own methods use it through
	/// GUIManager.instance and guiManager rather than this field.
	/// </summary>
	public static DataManager instance;
	public static GUIManager guiManager; //Invisible variable : It will not appear in the unity inspector because mentioned 
							   				  //the keyword 'static' in the variable declaration
    [Header("-------Robin-------")]
    public SurvivalGuns[] survivalGuns;

    public HealthPacks[] healthPacks;
    public AmmoPack[] ammoPacks;
    public EnergyPack[] energyPack;
    /// <summary>
    /// Seconds left on the running countdown, lowered each frame by StartTimer and read for the
    /// time reward; setting it to 0 ends the countdown as a failure.
    /// </summary>
    public float t;
    /// <summary>
    /// Whole seconds of t, shown in the timer text.
    /// </summary>
    public int t_int;
    bool isExecuteOnce = false;
    public bool isGameOver = false; //Checks game is over or not.
    public bool isRPGKilled;

    public int chapter = 1;
    /// <summary>
    /// 1-based number of the current objective, so listObjective[objective - 1] is its data and
    /// listObjective[objective] is the next one.
    /// </summary>
    public int objective = 1;
    public int wave = 1;
    public float hp = 100f;
    public int xp = 1;
    /// <summary>
    /// Wave mode ammo used to refill remainingAmmo_Wave in SetAmmoCount_Wave.
    /// </summary>
    public int ammoCapacity_Wave = 30;

    public float sensitivityObjectiveMode = 1f;
    public float sensitivityWaveMode      = 1f;

    public int magazineCapacity_X;
    public float gunDamage_X;
    public int reloadTime_X;
    public int level_MagazineCapacity, level_GunDamage, level_ReloadTime;

    /// <summary>
    /// 1-based number of the equipped survival gun, compared with i + 1 when LoadAllData sets the
    /// shop buttons.
    /// </summary>
    public int currentSurvivalGun = 1;

	void Awake () 
	{
        
        //This conditions are used to make the DataManager object will not destroy in any condition during the game loop
        if(instance == null)
        {
            // 'DataManager' object will not destroy in any condition during the game loop
            DontDestroyOnLoad(gameObject);
            instance = this;
        }
        else if(instance != this)
        {
            // A later copy, such as one placed in a scene that is loaded again, removes itself so
            // instance and its data stay with the first object.
            Destroy(gameObject);
        }
	}
    void Start()
    {
        // The static guiManager is filled only here, so GUIManager must have set its own instance
        // before this Start, and LoadAllData and CommanderKilled need this to have run.
        guiManager = GUIManager.instance;

        // Both sensitivities default to 1 when no value has been stored.
        sensitivityObjectiveMode = PlayerPrefs.GetFloat("SensitivityObjectiveMode", 1f);
        sensitivityWaveMode      = PlayerPrefs.GetFloat("SensitivityWaveMode", 1f);
    }
    public void SetTimer(float t)
    {
        // The coroutine is started by name so that StopTimer can stop it by the same string.
        StartCoroutine("StartTimer", t);
    }

    public void StopTimer()
    {
        // Stops every StartTimer coroutine started by name on this object; calling it again when
        // none runs does nothing.
        StopCoroutine("StartTimer");
    }

    /// <summary>
    /// Counts t down from time once per frame and shows whole seconds; if the loop is not stopped
    /// first, it ends with the failed-coins text and the failed screen. Example: with time 30, the
    /// first frame shows 30, and after about 30 seconds t drops to 0 or below and the failure path
    /// runs.
    /// </summary>
    public IEnumerator StartTimer(float time)
    {
        t = time;

        while (t > 0)
        {
            t_int = (int)t;
            GUIManager.instance.textTimer.text = "" + t_int;
            // Waits one frame before subtracting, so the first frame shows the full starting time.
            yield return 0;
            t -= Time.deltaTime;
        }
        // Reached both when time runs out and when RGPExplosionGameOver_ShowUI sets t to 0.
        Debug.Log("Time Over !!");

        GUIManager.instance.UpdateTextTotalCoinsObjectiveX_LevelFailed();
        GUIManager.instance.DisplayObjectiveFailedScreen();
    }
    void ResetFlag()
    {
        isExecuteOnce = false;
    }

    public void PlayerDeathEffect()
    {
        // Blood overlay strength on the BleedBehavior static, set before the delayed screen.
        BleedBehavior.BloodAmount = 0.7f;
        // The state is set right away, but the failure screen waits 2 seconds in ShowFailedScreen
        // so the blood effect is seen.
        GameManager.instance.gameState = GameManager.GameState.ObjectiveFailedScreen;
        Invoke("ShowFailedScreen", 2f);
    }
    void ShowFailedScreen()
    {
        // CleanUp runs before the failed screen is shown.
        GUIManager.instance.CleanUp();
        GUIManager.instance.DisplayObjectiveFailedScreen();
    }

    //OBJECTIVE---------------------------------------------
    public void SetAmmoCount_Obj()
    {
        // Refills the current objective's ammo; objective must be between 1 and
        // listObjective.Count.
        listObjective[objective - 1].remainingAmmo = listObjective[objective - 1].totalAmmo;
    }
    public void UpdateAmmoCount_Obj()
    {
        // Never goes below zero, and with no ammo left the text is not refreshed.
        if (listObjective[objective - 1].remainingAmmo > 0)
        {
            listObjective[objective - 1].remainingAmmo -= 1;
            GUIManager.instance.UpdateTextRemainingAmmo();
        }
    }

    public void SetEnemyCount_Obj()
    {
        listObjective[objective-1].remainingEnemies = listObjective[objective-1].totalEnemies;
    }
    public void UpdateEnemyCount_Obj()
    {
        // The check keeps remainingEnemies at zero or above, so extra kills after the last one
        // neither refresh the text nor finish the mission again.
        if (listObjective[objective-1].remainingEnemies > 0)
        {
            listObjective[objective-1].remainingEnemies -= 1;
            GUIManager.instance.UpdateTextRemainingEnemies();

            if (listObjective[objective-1].remainingEnemies == 0)
            {
                // Integer division drops the partial ten seconds before multiplying: t = 47.8
                // gives 47 / 10 = 4, times 100 = 400 coins; under 10 seconds gives 0.
                listObjective[objective-1].reward_time_Coins = ((int)t/10)*100;
                Debug.Log("mission success !");
                // The timer stops at the last kill; the completion screen opens 1 second later in
                // MissionComplete_ShowUI, which adds coins.
                StopTimer();
                Invoke("MissionComplete_ShowUI", 1f);
            }
        }
    }

    void MissionComplete_ShowUI()
    {
        // The "Objective"+objective key marks a first completion. The first time, base, time and
        // headshot coins are added and the key is set; every later completion gives a flat 100
        // coins and uses the _Repeat texts. Example: 500 + 400 + 200 adds 1600 the first time,
        // then 100 on each replay.
        if(!PlayerPrefs.HasKey("Objective"+objective))
        {
            totalCoins += listObjective[objective - 1].gained_Coins + listObjective[objective - 1].reward_time_Coins + listObjective[objective - 1].reward_headshot_Coins;
            GUIManager.instance.UpdateText_GainedCoins_LevelCompleted();
            GUIManager.instance.UpdateText_TimeRewardCoins_LevelCompleted();
            GUIManager.instance.UpdateText_HeadshotRewardCoins_LevelCompleted();
            GUIManager.instance.UpdateText_TotalCoinsObjectiveX_LevelCompleted();

            PlayerPrefs.SetInt("Objective" + objective, 1);
        }
        else
        {
            totalCoins += 100;
            GUIManager.instance.UpdateText_GainedCoins_LevelCompleted_Repeat();
            GUIManager.instance.UpdateText_TimeRewardCoins_LevelCompleted_Repeat();
            GUIManager.instance.UpdateText_HeadshotRewardCoins_LevelCompleted_Repeat();
            GUIManager.instance.UpdateText_TotalCoinsObjectiveX_LevelCompleted_Repeat();
        }
        GUIManager.instance.DisplayObjectiveCompletedScreen();
        // The timer already stopped at the last kill, where the reward was worked out from t.
        StopTimer();
    }

    //WAVE---------------------------------------------
    public void SetAmmoCount_Wave()
    {
        // Refills wave ammo to ammoCapacity_Wave, 30 unless changed.
        remainingAmmo_Wave = ammoCapacity_Wave;
    }
    public void UpdateAmmoCount_Wave()
    {
        // Same zero floor as the objective ammo; an empty magazine leaves the text as it is.
        if (remainingAmmo_Wave > 0)
        {
            remainingAmmo_Wave -= 1;
            GUIManager.instance.UpdateTextRemainingAmmo_Wave();
        }
    }    
    public void SetEnemyCount_Wave()
    {
    }
    public void UpdateEnemyCount_Wave()
    {
    }

    //Truck Mission ##################################################################
    public void TruckMissionComplete()
    {
        // Indexing with objective, not objective - 1, marks the next objective as unlocked.
        listObjective[objective].isMissionCleared = 1;
        StopTimer();
        // Saving before loading lets LoadAllData read back the new unlock flag and refresh the
        // lock images, rather than restoring the older saved value.
        SaveAllData();
        LoadAllData();

        // The completed screen waits 3 seconds.
        Invoke("TruckMissionComplete_UIShow", 3f);
    }
    void TruckMissionComplete_UIShow()
    {
        // Same first-time or repeat coin rule as MissionComplete_ShowUI, but reward_time_Coins is
        // not worked out here, so whatever value the objective already holds is used.
        if(!PlayerPrefs.HasKey("Objective"+objective))
        {
            totalCoins += listObjective[objective - 1].gained_Coins + listObjective[objective-1].reward_time_Coins + listObjective[objective-1].reward_headshot_Coins;
            GUIManager.instance.UpdateText_GainedCoins_LevelCompleted();
            GUIManager.instance.UpdateText_TimeRewardCoins_LevelCompleted();
            GUIManager.instance.UpdateText_HeadshotRewardCoins_LevelCompleted();
            GUIManager.instance.UpdateText_TotalCoinsObjectiveX_LevelCompleted();

            PlayerPrefs.SetInt("Objective"+objective, 1);
        }
        else
        {
            totalCoins += 100;
            GUIManager.instance.UpdateText_GainedCoins_LevelCompleted_Repeat();
            GUIManager.instance.UpdateText_TimeRewardCoins_LevelCompleted_Repeat();
            GUIManager.instance.UpdateText_HeadshotRewardCoins_LevelCompleted_Repeat();
            GUIManager.instance.UpdateText_TotalCoinsObjectiveX_LevelCompleted_Repeat();
        }
        GUIManager.instance.DisplayObjectiveCompletedScreen();
        StopTimer();
    }

    public void TruckMissionFaild()
    {
        // The failed screen waits 3 seconds.
        Invoke("TruckMissionFaild_ShowUI", 3f);
    }
    void TruckMissionFaild_ShowUI()
    {
        // The failed-coins text is set before CleanUp and the failed screen.
        GUIManager.instance.UpdateTextTotalCoinsObjectiveX_LevelFailed();
        
        GUIManager.instance.CleanUp();
        GUIManager.instance.DisplayObjectiveFailedScreen();
    }
    //Commander Mission ##################################################################
    public void CommanderKilled()
    {
        // isGameOver is shared with WrongEnemyKilled and RGPExplosionGameOver, so the first of
        // these to run decides the outcome and later calls return at once.
        if (isGameOver)
            return;
        isGameOver = true;
        // The timer stops at the kill, so it cannot run out before the completed screen.
        StopTimer();
        
        // This unlocks the next mission, as in TruckMissionComplete; the last mission has none.
        if (objective < listObjective.Count)
            listObjective[objective].isMissionCleared = 1;

        // Save then load, as in TruckMissionComplete, so the unlocked next mission appears on the
        // lock images.
        SaveAllData();
        LoadAllData();

        // Uses the static guiManager filled in Start.
        guiManager.AlertAllEnemies();
        Invoke("CommanderKilled_ShowUI", 3f);
    }
    void CommanderKilled_ShowUI()
    {
        if(!PlayerPrefs.HasKey("Objective"+objective))
        {
            // Time reward: 100 coins for every 10 seconds left
            listObjective[objective-1].reward_time_Coins = ((int)t/10)*100;

            // The time reward is worked out just above at the delayed step; with t = 95.4 the
            // reward is 9 * 100 = 900 coins, added with the base and headshot coins.
            totalCoins += listObjective[objective - 1].gained_Coins + listObjective[objective-1].reward_time_Coins + listObjective[objective-1].reward_headshot_Coins;
            GUIManager.instance.UpdateText_GainedCoins_LevelCompleted();
            GUIManager.instance.UpdateText_TimeRewardCoins_LevelCompleted();
            GUIManager.instance.UpdateText_HeadshotRewardCoins_LevelCompleted();
            GUIManager.instance.UpdateText_TotalCoinsObjectiveX_LevelCompleted();

            PlayerPrefs.SetInt("Objective"+objective, 1);
        }
        else
        {
            // Replays of an objective already marked by its "Objective" key earn a flat 100 coins.
            totalCoins += 100;
            GUIManager.instance.UpdateText_GainedCoins_LevelCompleted_Repeat();
            GUIManager.instance.UpdateText_TimeRewardCoins_LevelCompleted_Repeat();
            GUIManager.instance.UpdateText_HeadshotRewardCoins_LevelCompleted_Repeat();
            GUIManager.instance.UpdateText_TotalCoinsObjectiveX_LevelCompleted_Repeat();
        }
        GUIManager.instance.DisplayObjectiveCompletedScreen();
        StopTimer();
    }
    public void WrongEnemyKilled()
    {
        if (isGameOver)
            return;
        // Blocks the commander and RPG endings from also firing once this failure has started.
        isGameOver = true;

        // The failed screen waits 3 seconds.
        Invoke("WrongEnemyKilled_ShowUI", 3f);
    }
    void WrongEnemyKilled_ShowUI()
    {
        GUIManager.instance.UpdateTextTotalCoinsObjectiveX_LevelFailed();
        
        GUIManager.instance.CleanUp();
        GUIManager.instance.DisplayObjectiveFailedScreen();
    }

    //RPG Explosion
    public void RGPExplosionGameOver()
    {
        if (isGameOver)
            return;
        isGameOver = true;

        // The failure is handled half a second later.
        Invoke("RGPExplosionGameOver_ShowUI", 0.5f);
    }

    void RGPExplosionGameOver_ShowUI()
    {
        // Setting t to 0 ends the StartTimer loop on its next frame, and that coroutine then shows
        // the failed screen; if no timer is running, this has no further effect.
        t = 0;
    }

    //----------- L O A D - A L L - D A T A ---------------------------------------------------------------------------------------------------
	public void LoadAllData()
	{
        // Each saved value is read back with a default when its key is missing, written to the
        // fields, then shown through guiManager.
        if(!PlayerPrefs.HasKey("TotalCoins"))
            totalCoins = 2500;
        else
            totalCoins = PlayerPrefs.GetInt("TotalCoins");

        guiManager.textTotalCoins.text = "" + totalCoins;

        /***************** SNIPER 1 *****************/
        if(!PlayerPrefs.HasKey("Stage_MagazineCapacity_1"))
        {
            // Sniper 1 stages start at 1 when nothing is saved; the same pattern repeats for each
            // stat.
            listSniper[0].current_Stage_MagazineCapacity = 1;
        }
        else if(PlayerPrefs.HasKey("Stage_MagazineCapacity_1"))
        {
            listSniper[0].current_Stage_MagazineCapacity = PlayerPrefs.GetInt("Stage_MagazineCapacity_1");
        }
        guiManager.text_Stage_Magazine_1.text = "" + listSniper[0].current_Stage_MagazineCapacity;
        // Stage 3 shows "Full"; otherwise the price comes from listStage at the stage number, e.g.
        // stage 1 shows listStage[1].price_magazineCapacity.
        if(listSniper[0].current_Stage_MagazineCapacity == 3)
        {
            guiManager.text_Coins_Magazine_1.text = "Full";
        }
        else
        {
            guiManager.text_Coins_Magazine_1.text = "" + listSniper[0].listStage[listSniper[0].current_Stage_MagazineCapacity].price_magazineCapacity;
        }

        //----
        if(!PlayerPrefs.HasKey("Stage_GunDamage_1"))
        {
            listSniper[0].current_Stage_GunDamage = 1;
        }
        else if(PlayerPrefs.HasKey("Stage_GunDamage_1"))
        {
            listSniper[0].current_Stage_GunDamage = PlayerPrefs.GetInt("Stage_GunDamage_1");
        }
        guiManager.text_Stage_GunDamage_1.text = "" + listSniper[0].current_Stage_GunDamage;
        if(listSniper[0].current_Stage_GunDamage == 3)
        {
            guiManager.text_Coins_GunDamage_1.text = "Full";
        }
        else
        {
            guiManager.text_Coins_GunDamage_1.text = "" + listSniper[0].listStage[listSniper[0].current_Stage_GunDamage].price_gunDamage;
        }

        //----
        if(!PlayerPrefs.HasKey("Stage_ReloadTime_1"))
        {
            listSniper[0].current_Stage_ReloadTime = 1;
        }
        else if(PlayerPrefs.HasKey("Stage_ReloadTime_1"))
        {
            listSniper[0].current_Stage_ReloadTime = PlayerPrefs.GetInt("Stage_ReloadTime_1");
        }
        guiManager.text_Stage_Reload_1.text = "" + listSniper[0].current_Stage_ReloadTime;
        if(listSniper[0].current_Stage_ReloadTime == 3)
        {
            guiManager.text_Coins_ReloadTime_1.text = "Full";
        }
        else
        {
            guiManager.text_Coins_ReloadTime_1.text = "" + listSniper[0].listStage[listSniper[0].current_Stage_ReloadTime].price_reloadTime;
        }
        //----
        if(!PlayerPrefs.HasKey("Stage_AmmoCapacity_1"))
        {
            listSniper[0].current_Stage_AmmoCapacity = 1;
        }
        else if(PlayerPrefs.HasKey("Stage_AmmoCapacity_1"))
        {
            listSniper[0].current_Stage_AmmoCapacity = PlayerPrefs.GetInt("Stage_AmmoCapacity_1");
        }
        guiManager.text_Stage_AmmoCapacity1.text = "" + listSniper[0].current_Stage_AmmoCapacity;
        if(listSniper[0].current_Stage_AmmoCapacity == 3)
        {
            guiManager.text_Coin_AmmoCapacity1.text = "Full";
        }
        else
        {
            guiManager.text_Coin_AmmoCapacity1.text = "" + listSniper[0].listStage[listSniper[0].current_Stage_AmmoCapacity].priceAmmoCapacity;
        }


        /***************** SNIPER 2 *****************/
        if(!PlayerPrefs.HasKey("Stage_AmmoCapacity_2"))
        {
            // Sniper 2 loads ammo capacity, magazine, damage and reload stages with the same
            // defaults and "Full" rule as sniper 1.
            listSniper[1].current_Stage_AmmoCapacity = 1;
        }
        else if(PlayerPrefs.HasKey("Stage_AmmoCapacity_2"))
        {
            listSniper[1].current_Stage_AmmoCapacity = PlayerPrefs.GetInt("Stage_AmmoCapacity_2");
        }
        guiManager.text_Stage_AmmoCapacity_2.text = "" + listSniper[1].current_Stage_AmmoCapacity;
        if(listSniper[1].current_Stage_AmmoCapacity == 3)
        {
            guiManager.text_Coin_AmmoCapacity_2.text = "Full";
        }
        else
        {
            guiManager.text_Coin_AmmoCapacity_2.text = "" + listSniper[1].listStage[listSniper[1].current_Stage_AmmoCapacity].priceAmmoCapacity;
        }


        //----
        if(!PlayerPrefs.HasKey("Stage_MagazineCapacity_2"))
        {
            listSniper[1].current_Stage_MagazineCapacity = 1;
        }
        else if(PlayerPrefs.HasKey("Stage_MagazineCapacity_2"))
        {
            listSniper[1].current_Stage_MagazineCapacity = PlayerPrefs.GetInt("Stage_MagazineCapacity_2");
        }
        guiManager.text_Stage_Magazine_2.text = "" + listSniper[1].current_Stage_MagazineCapacity;
        if(listSniper[1].current_Stage_MagazineCapacity == 3)
        {
            guiManager.text_Coins_Magazine_2.text = "Full";
        }
        else
        {
            guiManager.text_Coins_Magazine_2.text = "" + listSniper[1].listStage[listSniper[1].current_Stage_MagazineCapacity].price_magazineCapacity;
        }

        //----
        if(!PlayerPrefs.HasKey("Stage_GunDamage_2"))
        {
            listSniper[1].current_Stage_GunDamage = 1;
        }
        else if(PlayerPrefs.HasKey("Stage_GunDamage_2"))
        {
            listSniper[1].current_Stage_GunDamage = PlayerPrefs.GetInt("Stage_GunDamage_2");
        }
        guiManager.text_Stage_GunDamage_2.text = "" + listSniper[1].current_Stage_GunDamage;
        if(listSniper[1].current_Stage_GunDamage == 3)
        {
            guiManager.text_Coins_GunDamage_2.text = "Full";
        }
        else
        {
            guiManager.text_Coins_GunDamage_2.text = "" + listSniper[1].listStage[listSniper[1].current_Stage_GunDamage].price_gunDamage;
        }

        //----
        if(!PlayerPrefs.HasKey("Stage_ReloadTime_2"))
        {
            listSniper[1].current_Stage_ReloadTime = 1;
        }
        else if(PlayerPrefs.HasKey("Stage_ReloadTime_2"))
        {
            listSniper[1].current_Stage_ReloadTime = PlayerPrefs.GetInt("Stage_ReloadTime_2");
        }
        guiManager.text_Stage_Reload_2.text = "" + listSniper[1].current_Stage_ReloadTime;
        if(listSniper[1].current_Stage_ReloadTime == 3)
        {
            guiManager.text_Coins_ReloadTime_2.text = "Full";
        }
        else
        {
            guiManager.text_Coins_ReloadTime_2.text = "" + listSniper[1].listStage[listSniper[1].current_Stage_ReloadTime].price_reloadTime;
        }

        // Health and ammo packs both start at 3 when nothing is saved, and each count is shown on
        // the home and gameplay screens.
        if(!PlayerPrefs.HasKey("HealthPacks"))
            total_Health_Packs = 3;
        else
            total_Health_Packs = PlayerPrefs.GetInt("HealthPacks");

        guiManager.text_HealthPack_HomeScreen.text = "" + total_Health_Packs;
        guiManager.text_HealthPack_Gameplay.text = "" + total_Health_Packs;

        if(!PlayerPrefs.HasKey("AmmoPacks"))
            total_Ammo_Packs = 3;
        else
            total_Ammo_Packs = PlayerPrefs.GetInt("AmmoPacks");

        guiManager.text_AmmoPack_HomeScreen.text = "" + total_Ammo_Packs;
        guiManager.text_AmmoPack_Gameplay.text = "" + total_Ammo_Packs;


        //Lock Feature ///Get Data >>>>>>>>
        for(int i = 0; i < guiManager.images_Lock.Length; i++)
        {
            // Runs once per lock image, so listObjective needs at least images_Lock.Length
            // entries. With no saved key, every index ends with 0; the i % 6 branch only adds a
            // log line. A saved value of 0 gives 0, and any other value gives 1.
            if(!PlayerPrefs.HasKey("Mission"+i))
            {
                if(i % 6 == 0)
                {
                    Debug.Log("====================Clears=======================");
                }
                else
                {
                    listObjective[i].isMissionCleared = 0;
                }

                listObjective[i].isMissionCleared = 0;
                
            }
            else
            if(PlayerPrefs.HasKey("Mission"+i))
            {
                int reff = PlayerPrefs.GetInt("Mission"+i);
                if(reff == 0)
                {
                    listObjective[i].isMissionCleared = 0;
                }
                else
                {
                    listObjective[i].isMissionCleared = 1;
                }
            }
        }
        // The first objective is unlocked on every load, whatever was saved.
        listObjective[0].isMissionCleared = 1;

        //Checks for showing and hiding lock 
        for(int i = 0; i < guiManager.images_Lock.Length; i++)
        {
            if(listObjective[i].isMissionCleared == 0)
            {
                // A lock image is shown for each objective still at 0 and hidden for each one at
                // 1.
                guiManager.images_Lock[i].gameObject.SetActive(true);

            }
            else
            {
                guiManager.images_Lock[i].gameObject.SetActive(false);
            }
        }//<<<<<<<<<

        for(int i = 0; i < 3; i++)
        {
            if(!PlayerPrefs.HasKey("Chapter"+i))
            {
                // Chapter flags use the same rule as missions: no key or 0 gives 0, any other
                // saved value gives 1.
                isChapter_Cleared[i] = 0;
            }
            else
            if(PlayerPrefs.HasKey("Chapter"+i))
            {
                int reff = PlayerPrefs.GetInt("Chapter"+i);
                if(reff == 0)
                {
                    isChapter_Cleared[i] = 0;
                }
                else
                {
                    isChapter_Cleared[i] = 1;
                }
            }
        }
        int cnt = 0;
        // Counts unlocked objectives among the first 18, so listObjective needs at least 18
        // entries.
        for (int i = 0; i < 18; i++)
        {
            if(listObjective[i].isMissionCleared == 1)
            {
                cnt++;
            }
        }
        // Only counts of exactly 7 or 13 change a flag here, opening chapter index 1 or 2; with 8
        // cleared, both keep their loaded values.
        if (cnt == 7)
        {
            isChapter_Cleared[1] = 1;
        }
        else if (cnt == 13)
        {
            isChapter_Cleared[2] = 1;
        }

        isChapter_Cleared[0] = 1;
        for(int i = 0; i < 3; i++)
        {
            if(isChapter_Cleared[i] == 0)
            {
                // The lock panel is shown for each chapter still at 0.
                guiManager.UILockPanel[i].SetActive(true);

            }
            else
            {
                guiManager.UILockPanel[i].SetActive(false);
            }
        }


        for(int i = 0; i < listSniper.Count; i++)
        {
           if(!PlayerPrefs.HasKey("Sniper"+i))
           {
               // Sniper ownership is 0 with no key, otherwise the saved value as it stands; sniper
               // 0 is owned on every load.
               listSniper[i].isPurchased = 0;
           }
           else
           {
               listSniper[i].isPurchased = PlayerPrefs.GetInt("Sniper"+i);
           }
        }
        listSniper[0].isPurchased = 1;

        //CurrentSniper
        if(!PlayerPrefs.HasKey("CurrentSniper"))
        {
            // Defaults to the first sniper when nothing is saved.
            current_Sniper = 1;
        }
        else
        {
            current_Sniper = PlayerPrefs.GetInt("CurrentSniper");
        }

        for (int i = 0; i < listSniper.Count; i++)
        {
            // Not owned shows Buy; owned and equipped shows the Equipped label; owned and not
            // equipped shows Equip. A saved value other than 0 or 1 leaves that gun's buttons as
            // they were.
            if (listSniper[i].isPurchased == 0)
            {
                guiManager.button_Buy_Gun[i].SetActive(true);
                guiManager.button_Equip_Gun[i].SetActive(false);
                guiManager.text_Equipped_Gun[i].gameObject.SetActive(false);
            }
            else
            if (listSniper[i].isPurchased == 1)
            {
                if (i == current_Sniper-1)
                {
                    guiManager.button_Buy_Gun[i].SetActive(false);
                    guiManager.button_Equip_Gun[i].SetActive(false);
                    guiManager.text_Equipped_Gun[i].gameObject.SetActive(true);
                }
                else
                {
                    guiManager.button_Buy_Gun[i].SetActive(false);
                    guiManager.button_Equip_Gun[i].SetActive(true);
                    guiManager.text_Equipped_Gun[i].gameObject.SetActive(false);
                }
            }
        } 
        if (listSniper[1].isPurchased == 1)
        {
            // The upgrade button for the second gun is only ever enabled here, once that gun is
            // owned.
            guiManager.upgradeGun2Button.interactable = true;
        }

        //------- Survival Guns -------
        for (int i = 0; i < survivalGuns.Length; i++)
        {
            if (!PlayerPrefs.HasKey("SurvivalGun" + i))
            {
                survivalGuns[i].isPurchased = 0;
            }
            else
            {
                survivalGuns[i].isPurchased = PlayerPrefs.GetInt("SurvivalGun" + i);
            }
        }

        // Defaults to the first survival gun when nothing is saved.
        currentSurvivalGun = PlayerPrefs.GetInt("CurrentSurvivalGun", 1);

        // The first survival gun is owned on every load.
        survivalGuns[0].isPurchased = 1;

        for (int i = 0; i < survivalGuns.Length; i++)
        {
            // Same Buy, Equip and Equipped rule as the snipers, keyed on currentSurvivalGun.
            if (survivalGuns[i].isPurchased == 0)
            {
                guiManager.buySurvivalGunBtn[i].SetActive(true);
                guiManager.equipSurvivalGunBtn[i].SetActive(false);
                guiManager.equippedSurvivalGunText[i].SetActive(false);
            }
            else
            if (survivalGuns[i].isPurchased == 1)
            {
                if (i == currentSurvivalGun - 1)
                {
                    guiManager.buySurvivalGunBtn[i].SetActive(false);
                    guiManager.equipSurvivalGunBtn[i].SetActive(false);
                    guiManager.equippedSurvivalGunText[i].SetActive(true);
                }
                else
                {
                    guiManager.buySurvivalGunBtn[i].SetActive(false);
                    guiManager.equipSurvivalGunBtn[i].SetActive(true);
                    guiManager.equippedSurvivalGunText[i].SetActive(false);
                }
            }
        }

        // Called last, after the sniper list and current_Sniper have been loaded.
        guiManager.SetScope();
	}//************************************************************************************************************************

    //----------- S A V E - A L L - D A T A ---------------------------------------------------------------------------------------------------
    public void SaveAllData()
    {
        // Writes the keys LoadAllData reads; only the first two snipers' upgrade stages are
        // stored.
        PlayerPrefs.SetInt("TotalCoins", totalCoins);
        PlayerPrefs.SetInt("CurrentSniper", current_Sniper);

        PlayerPrefs.SetInt("Stage_MagazineCapacity_1", listSniper[0].current_Stage_MagazineCapacity);
        PlayerPrefs.SetInt("Stage_GunDamage_1", listSniper[0].current_Stage_GunDamage);
        PlayerPrefs.SetInt("Stage_ReloadTime_1", listSniper[0].current_Stage_ReloadTime);
        PlayerPrefs.SetInt("Stage_AmmoCapacity_1", listSniper[0].current_Stage_AmmoCapacity);

        PlayerPrefs.SetInt("Stage_MagazineCapacity_2", listSniper[1].current_Stage_MagazineCapacity);
        PlayerPrefs.SetInt("Stage_GunDamage_2", listSniper[1].current_Stage_GunDamage);
        PlayerPrefs.SetInt("Stage_ReloadTime_2", listSniper[1].current_Stage_ReloadTime);
        PlayerPrefs.SetInt("Stage_AmmoCapacity_2", listSniper[1].current_Stage_AmmoCapacity);

        PlayerPrefs.SetInt("HealthPacks", total_Health_Packs);
        PlayerPrefs.SetInt("AmmoPacks", total_Ammo_Packs);

        for (int i = 0; i < listObjective.Count; i++)
		{
            // One "Mission" key is written per objective in listObjective, while LoadAllData reads
            // only as many as there are lock images.
            PlayerPrefs.SetInt("Mission"+i, listObjective[i].isMissionCleared);
        }
        for (int i = 0; i < isChapter_Cleared.Length; i++)
        {
            PlayerPrefs.SetInt("Chapter" + i, isChapter_Cleared[i]);
        }

        for (int i = 0; i < listSniper.Count; i++)
        {
            PlayerPrefs.SetInt("Sniper"+i, listSniper[i].isPurchased);
        }

        //------Survival Guns-----
        PlayerPrefs.SetInt("CurrentSurvivalGun", currentSurvivalGun);
        for (int i = 0; i < survivalGuns.Length; i++)
        {
            // Ownership flags for each survival gun, read back by LoadAllData under the same
            // "SurvivalGun" keys.
            PlayerPrefs.SetInt("SurvivalGun" + i, survivalGuns[i].isPurchased);
        }
    }

    void OnDestroy()
    {
        // Sensitivity is saved only when this object is destroyed, not in SaveAllData; a
        // destroyed duplicate saves nothing.
        if (instance != this)
            return;
        PlayerPrefs.SetFloat("SensitivityObjectiveMode", sensitivityObjectiveMode);
        PlayerPrefs.SetFloat("SensitivityWaveMode", sensitivityWaveMode);
    }
}

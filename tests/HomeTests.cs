/*
 * Checks the home screen, shop, upgrades, lives, settings and purchases by opening the scene that
 * play builds, then calling the methods the game's buttons call and reading GUIManager's texts and
 * panels and DataManager's values. Start opens the scene and runs its first frames, and Restart
 * quits and rereads PlayerPrefs from the same file, so a test sees only what was saved. Many
 * buttons first open a confirmation screen, and Button_Yes answers it. Each test starts from
 * Fresh's empty world and a new prefs file.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

/// <summary>Home screen and shop, through the scene that play builds and the methods its buttons call.</summary>
public class HomeTests : Fresh
{
    /// <summary>
    /// Read on each use rather than stored, so after Restart they give whatever instances the
    /// reopened scene holds.
    /// </summary>
    GUIManager gui => GUIManager.instance;
    DataManager data => DataManager.instance;

    void Start()
    {
        MainScene.Open();
        Engine.Run(0.6f);
    }

    /// <summary>Quits as the engine does and starts the program again on the same PlayerPrefs file.</summary>
    void Restart()
    {
        Engine.Quit();
        // Without this, PlayerPrefs would keep serving its cached values, because it rereads its
        // file only when the cache is cleared or the path changes.
        PlayerPrefs.Reload();
        Start();
    }

    [Fact]
    public void FirstLaunch_ShowsHomeScreenWithStartingCoinsAndPacks()
    {
        Start();
        Assert.True(gui.UIHomeScreen.activeInHierarchy);
        Assert.False(gui.UIShopScreen.activeInHierarchy);
        Assert.Equal("2500", gui.textTotalCoins.text);
        Assert.Equal("3", gui.text_HealthPack_HomeScreen.text);
        Assert.Equal("3", gui.text_AmmoPack_HomeScreen.text);
        Assert.Equal(1, data.listObjective[0].isMissionCleared);
        // On a first start only the first objective is cleared, and GetRange(1, 17) checks that
        // the next seventeen are not.
        Assert.All(data.listObjective.GetRange(1, 17), o => Assert.Equal(0, o.isMissionCleared));
        Assert.False(gui.UILockPanel[0].activeSelf);
        Assert.True(gui.UILockPanel[1].activeSelf && gui.UILockPanel[2].activeSelf);
        Assert.Equal(1, data.current_Sniper);
        Assert.True(gui.text_Equipped_Gun_1.gameObject.activeSelf);
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void Progress_IsSavedOnQuitAndLoadedAtNextStart_AndClearDataResetsIt()
    {
        Start();
        // A health pack costs 500 coins once confirmed, so 2500 becomes 2000 and packs go from 3
        // to 4, values that must survive Restart.
        gui.Button_HealthPack_1();
        gui.Button_Yes();
        Restart();
        Assert.Equal("2000", gui.textTotalCoins.text);
        Assert.Equal("4", gui.text_HealthPack_HomeScreen.text);

        gui.Button_ClearData();
        Assert.Equal("2500", gui.textTotalCoins.text);
        Assert.Equal("3", gui.text_HealthPack_HomeScreen.text);
    }

    [Fact]
    public void Progress_IsSavedWhenTheAppPauses()
    {
        Start();
        data.totalCoins = 1234;
        // Pausing alone saves, because the value is read back through PlayerPrefs without the test
        // calling Save or Quit.
        Engine.Pause(true);
        Assert.Equal(1234, PlayerPrefs.GetInt("TotalCoins"));
    }

    [Fact]
    public void Menu_ChapterArrowsStayWithinOneToFive()
    {
        Start();
        gui.ButtonChapterLeft();
        Assert.Equal(1, data.chapter);
        // Six presses from chapter 1 would reach 7 without a limit, but the count stops at 5,
        // shown zero-padded as 05, with only that chapter's object active.
        for (int i = 0; i < 6; i++) gui.ButtonChapterRight();
        Assert.Equal(5, data.chapter);
        Assert.Equal("05", gui.text_Chapter_Num.text);
        Assert.True(gui.chapters[4].activeSelf);
        Assert.False(gui.chapters[0].activeSelf);
    }

    [Fact]
    public void Menu_ALockedObjectiveOpensNothing_AnOpenOneShowsTheGunScreen()
    {
        Start();
        gui.Button_Objective_Mode(1);
        Assert.True(gui.UIObjective_Selection[0].activeSelf);
        // Only objective 1 is open on a first start, so choosing objective 2 leaves the state at
        // HomeScreen.
        gui.ButtonObjective(2);
        Assert.Equal(GameManager.GameState.HomeScreen, GameManager.instance.gameState);
        Assert.False(gui.UIGunDisplayScreen_Obj[0].activeSelf);

        gui.ButtonObjective(1);
        Assert.Equal(GameManager.GameState.GunScreen, GameManager.instance.gameState);
        Assert.True(gui.UIGunDisplayScreen_Obj[0].activeSelf);

        gui.ButtonBack_GunScreen();
        Engine.Run(0.1f);
        Assert.Equal(GameManager.GameState.HomeScreen, GameManager.instance.gameState);
        Assert.False(gui.UIGunDisplayScreen_Obj[0].activeSelf);
        Assert.True(gui.UIObjective_Selection[0].activeSelf);
    }

    [Fact]
    public void Menu_WaveModeShowsTheSurvivalGunScreen()
    {
        Start();
        gui.ButtonWaveMode(2);
        Assert.False(gui.isObjectiveSelected);
        Assert.Equal(2, data.wave);
        Assert.True(gui.UIGunDisplayScreen_SurvivalGuns[0].activeSelf);
        Assert.True(gui.textWave.activeSelf && !gui.textObjective.activeSelf);
    }

    [Fact]
    public void Upgrade_TakesCoinsThroughTheConfirmation_AndTheNoticeHidesItself()
    {
        Start();
        gui.Button_Upgrade_Guns_HomeScreen();
        gui.Button_Upgrade_Gun(1);
        gui.Button_Upgrade_Magazine_1();
        Assert.True(gui.UIConfirmationScreen.activeSelf);
        Assert.Equal(1, data.listSniper[0].current_Stage_MagazineCapacity);

        gui.Button_Yes();
        // The first magazine upgrade costs 1500, so 2500 leaves 1000, and the next stage's price
        // then shows 3000.
        Assert.Equal(2500 - 1500, data.totalCoins);
        Assert.Equal("2", gui.text_Stage_Magazine_1.text);
        Assert.Equal("3000", gui.text_Coins_Magazine_1.text);
        Assert.True(gui.panel_upgradeNotification.activeSelf);
        // 2.5 seconds of frames are enough for the upgrade notice to hide itself.
        Engine.Run(2.5f);
        Assert.False(gui.panel_upgradeNotification.activeSelf);
    }

    [Fact]
    public void Upgrade_WithTooFewCoins_OpensTheNotEnoughCoinsPanel()
    {
        Start();
        data.totalCoins = 1000;
        gui.Button_Upgrade_Reload_Time_2();
        Assert.True(gui.notEnoughCoinPanel.activeSelf);
        // With 1000 coins, the reload upgrade of gun 2 goes straight to the not-enough panel and
        // takes nothing.
        Assert.False(gui.UIConfirmationScreen.activeSelf);
        Assert.Equal(1000, data.totalCoins);
    }

    [Fact]
    public void Upgrade_AtStageThreeShowsFull_AndGoesNoFurther()
    {
        Start();
        data.totalCoins = 100000;
        // Two upgrades from stage 1 reach stage 3, the last, after which a further attempt opens
        // no confirmation and costs nothing.
        for (int i = 0; i < 2; i++) { gui.Action_Upgrade_Ammo_Capacity_1(); gui.Button_Yes(); }
        Assert.Equal(3, data.listSniper[0].current_Stage_AmmoCapacity);
        Assert.Equal("Full", gui.text_Coin_AmmoCapacity1.text);
        int coins = data.totalCoins;
        gui.Action_Upgrade_Ammo_Capacity_1();
        Assert.False(gui.UIConfirmationScreen.activeSelf);
        Assert.Equal(coins, data.totalCoins);
        Assert.Equal(3, data.listSniper[0].current_Stage_AmmoCapacity);
    }

    [Fact]
    public void Shop_PacksAreBoughtWithCoins()
    {
        Start();
        gui.Button_Shop_HomeScreen();
        gui.Button_AmmoPack_2(); gui.Button_Yes();
        gui.ActionBuy_EnenyPack1(); gui.Button_Yes();
        // Ammo pack 2 costs 1200 and adds 3 packs (3 to 6), and enemy pack 1 costs 400 and brings
        // lives to 10, leaving 900 coins.
        Assert.Equal(2500 - 1200 - 400, data.totalCoins);
        Assert.Equal(6, data.total_Ammo_Packs);
        Assert.Equal("6", gui.text_AmmoPack_Gameplay.text);
        Assert.Equal(10, LifeManager.Instance.Lives);

        gui.Button_HealthPack_3();
        Assert.True(gui.notEnoughCoinPanel.activeSelf);
        Assert.Equal(3, data.total_Health_Packs);
    }

    [Fact]
    public void Shop_BuyingAndEquippingSnipers_TheScopeFollows()
    {
        Start();
        gui.Button_Buy_Gun_2();
        Assert.Equal(0, data.listSniper[1].isPurchased);
        gui.Button_CoinPack_5(); gui.Button_Yes();
        gui.Button_Buy_Gun_2();
        Assert.Equal(1, data.listSniper[1].isPurchased);
        Assert.True(gui.upgradeGun2Button.interactable);
        gui.Button_Equip_Gun_2();
        Assert.Equal(2, data.current_Sniper);
        // Gun numbers start at 1 and the scopes array at 0, so gun 2 shows scopes[1].
        Assert.Same(gui.scopes[1], gui.scopeImage.sprite);
        Assert.True(gui.text_Equipped_Gun_2.gameObject.activeSelf && !gui.text_Equipped_Gun_1.gameObject.activeSelf);
        gui.ActionEquip_SurvivalGun2();
        Assert.Equal(2, data.currentSurvivalGun);
    }

    [Fact]
    public void Purchase_Unpaid_GrantsNothing_APaidOneIsGranted()
    {
        Start();
        gui.Button_CoinPack_1(); gui.Button_Yes();
        // The coin pack and the deal both go through purchases not marked paid, so coins and
        // sniper 3 stay as they were.
        gui.Action_BuyDeal1();
        Assert.Equal(2500, data.totalCoins);
        Assert.Equal(0, data.listSniper[2].isPurchased);

        UnityPurchasing.PayNextPurchase();
        gui.Action_BuyDeal1();
        // A paid deal 1 adds 25000 coins to the 2500 and unlocks sniper 3, which is index 2 in
        // listSniper.
        Assert.Equal(2500 + 25000, data.totalCoins);
        Assert.Equal(1, data.listSniper[2].isPurchased);
        Assert.True(gui.button_Equip_Gun_3.activeSelf);
    }

    [Fact]
    public void Purchase_TheStartRefusesGrants_APaidGunIsRestoredAfterClearData()
    {
        Start();
        // Grants sent through the start's command line throw ArgumentException and change nothing.
        Assert.Throws<System.ArgumentException>(() => Program.Run("Purchaser.Grant snipergun3"));
        Assert.Throws<System.ArgumentException>(() => Program.Run("GUIManager.BuySuccess_CoinPack4"));
        Assert.Equal(0, data.listSniper[2].isPurchased);
        Assert.Equal(2500, data.totalCoins);

        UnityPurchasing.PayNextPurchase();
        gui.ActionBuy_SniperGun3();
        UnityPurchasing.PayNextPurchase();
        gui.Button_CoinPack_1(); gui.Button_Yes();
        gui.Button_ClearData();
        Assert.Equal(0, data.listSniper[2].isPurchased);
        gui.Action_RestorePurchase();
        Assert.Equal(1, data.listSniper[2].isPurchased);
        // Restore gives back the gun but not the coin pack, so coins stay at the 2500 that Clear
        // data set.
        Assert.Equal(2500, data.totalCoins);
    }

    [Fact]
    public void Lives_EachPlayCostsOne_NoneLeftOpensThePanel_RefillsAndAdsGiveThemBack()
    {
        Start();
        // Five lives on a first start, each DecreaseLife succeeding, leave none, so starting play
        // opens the panel instead of the loading screen.
        for (int i = 0; i < 5; i++) Assert.True(LifeManager.Instance.DecreaseLife());
        gui.StartPlayingX();
        Assert.True(gui.notEnoughLifePanel.activeSelf);
        Assert.False(gui.UILoadingScreen.activeSelf);

        // The energy ad gives 2 lives, buying energy adds 5 for 400 coins (2500 to 2100), and the
        // coin ad then adds 150.
        gui.ActionShowAd__EnergyCoins();
        Assert.Equal(2, LifeManager.Instance.Lives);
        gui.ActionBuy_EnergyWithCoins();
        Assert.Equal(7, LifeManager.Instance.Lives);
        Assert.Equal(2100, data.totalCoins);
        gui.ActionShowAd_GetCoins();
        Assert.Equal(2250, data.totalCoins);

        gui.StartPlayingX();
        Assert.Equal(6, LifeManager.Instance.Lives);
        Engine.Run(0.2f);
        Assert.True(gui.UIGameplay.activeSelf);
        // Cleared so that the ad line can only come from the game-over menu button.
        Debug.lines.Clear();
        gui.ButtonMenu_GameOver();
        Assert.Contains("Ad shown: video", Debug.lines);
    }

    [Fact]
    public void Lives_ClearDataShowsANewPlayersLives()
    {
        Start();
        LifeManager.Instance.DecreaseLife();
        Assert.Equal("4", LifeManager.Instance.text_Lives.text);
        gui.Button_ClearData();
        Assert.Equal("5", LifeManager.Instance.text_Lives.text);
    }

    [Fact]
    public void Lives_ThePanelShowsNotEnoughEachTimeTheyRunOut()
    {
        Start();
        for (int i = 0; i < 5; i++) LifeManager.Instance.DecreaseLife();
        gui.StartPlayingX();
        gui.ActionBuy_EnergyWithCoins();
        Assert.True(gui.notEnoughLifePanel_Full.activeSelf);
        gui.ActionClose_NotEnoughLifePanel();
        for (int i = 0; i < 5; i++) LifeManager.Instance.DecreaseLife();
        gui.StartPlayingX();
        // The next time lives run out, the panel must show Not enough again rather than the Full
        // state left from before, with both buttons usable.
        Assert.True(gui.notEnoughLifePanel_NotEnough.activeSelf);
        Assert.False(gui.notEnoughLifePanel_Full.activeSelf);
        Assert.True(gui.buyNotEnoughLifeButton.interactable && gui.showAdNotEnoughLifeButton.interactable);
    }

    [Fact]
    public void Settings_SoundTogglesAndSensitivity_AreKeptAcrossRestarts()
    {
        Start();
        gui.ActionOpen_SettingPanel();
        gui.ActionToogle_BGSound();
        gui.ActionToggle_OtherSound();
        gui.objectiveModeSlider.value = 2f;
        Assert.Same(gui.offBgSprite, gui.bgImage.sprite);
        Assert.Equal(0, SoundManager.Instance.vfxAudioSource1.volume);
        Restart();
        Assert.False(SoundManager.Instance.isBgMute);
        Assert.False(SoundManager.Instance.isOtherMute);
        Assert.Same(gui.offOtherSprite, gui.otherImage.sprite);
        // The slider's 2 is read back from the saved file after Restart.
        Assert.Equal(2f, gui.objectiveModeSlider.value);
        gui.ActionOpen_LocalizationPanel();
        Assert.True(gui.localizationPanel.activeSelf);
    }

    [Fact]
    public void Social_AchievementsRateShare_AndTheDealAtMostOnceAnHour()
    {
        Start();
        data.objective = 8;
        gui.UpdateText_GainedCoins_LevelCompleted();
        // With objective set to 8, the level-completed update counts one step toward achievement
        // 2.
        Assert.Equal(1, GooglePlayManager.Instance.GetAchievement("ACHIEVEMENT_2_ID_PLACEHOLDER").CurrentSteps);
        gui.Action_Rate();
        gui.Action_Share();
        // Rate and share only write log lines in this world, and OpenURL logs its address after
        // that prefix.
        Assert.Contains(Debug.lines, l => l.StartsWith("OpenURL: market://"));
        Assert.Contains(Debug.lines, l => l.StartsWith("Share intent:"));

        gui.ShowDealOfMonth();
        Assert.True(gui.dealOfMonthPanel.activeSelf);
        gui.Action_CloseDealsOfMonth();
        gui.ShowDealOfMonth();
        Assert.False(gui.dealOfMonthPanel.activeSelf);
        // Storing a show time two hours back, as DateTime.ToBinary text, puts the last showing
        // beyond the hour, so the deal appears again.
        PlayerPrefs.SetString("LastDealShowTime", System.DateTime.Now.AddHours(-2).ToBinary().ToString());
        gui.ShowDealOfMonth();
        Assert.True(gui.dealOfMonthPanel.activeSelf);
    }
}

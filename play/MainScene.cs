// The start's part of the engine: the main scene ("MainMenu"), its prefabs and the levels, built in
// code from blank placeholders with the names, tags, components and array sizes the scripts look up.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using static Placeholders;

/// <summary>
/// Holds every scene builder. Open registers one builder per scene name. Build makes the managers
/// and UI that persist. BuildLevel adds each level's own objects. All of them take prefabs from the
/// one inactive holder that BuildPrefabs creates.
/// </summary>
public static class MainScene
{
    /// <summary>
    /// BuildEnemy puts each soldier's root on this layer. Build derives GUIManager's two masks from
    /// it: with layer 2, 1 &lt;&lt; 2 is 4, so the second mask holds only bit 2 and the first holds
    /// every bit but that one.
    /// </summary>
    public const int EnemyAreaLayer = 2; // "Ignore Raycast": only the shot's alert check sees it
    /// <summary>
    /// The inactive holder of every prefab. BuildPrefabs sets it once, and its null check stops
    /// later calls from making it again. Prefab, FillData and the level builders all read it, so
    /// they fail with a null reference if BuildPrefabs has not run.
    /// </summary>
    static Transform prefabs;

    /// <summary>
    /// Open registers each of these names as a scene built by BuildLevel. Only PortLevel3,
    /// PortLevel4 and PortLevel5 add objects beyond the floor and the wave target point.
    /// </summary>
    static readonly string[] LevelNames =
    {
        "PortLevel1", "PortLevel2", "PortLevel3", "PortLevel4", "PortLevel5", "PortLevel6",
        "ForestLevel1", "ForestLevel2", "ForestLevel3", "ForestLevel4", "ForestLevel5", "ForestLevel6",
        "AirportLevel1", "AirportLevel2", "AirportLevel3", "AirportLevel4", "AirportLevel5", "AirportLevel6",
        "PortWave_new", "ForestWaveMode", "AirportWaveMode"
    };

    /// <summary>Starts the game as the engine would: a fresh world, then the main scene loaded and woken.</summary>
    public static void Open()
    {
        // The reset comes before the registrations, so the scene table is filled after the engine
        // is cleared.
        Engine.Reset();
        Engine.scenes["MainMenu"] = Build;
        // A foreach variable is fresh on each pass, so each closure keeps its own name; for
        // example, loading "ForestLevel2" calls BuildLevel("ForestLevel2").
        foreach (string level in LevelNames) Engine.scenes[level] = () => BuildLevel(level);
        // The flag is set before Build runs, and Engine.Load wakes the built scene afterward.
        Engine.loading = true;
        Build();
        Engine.Load();
    }

    /// <summary>Panels of the UI and what stands on each, by GUIManager field name.</summary>
    static readonly Dictionary<string, string[]> Layout = new Dictionary<string, string[]>
    {
        ["UI"] = new[] { "UIPanel_Top", "UIPanel_Bottom", "UIHomeScreen", "UISelectionScreen", "UIGunUpgradeScreen", "UIShopScreen",
            "UIGameplay", "UIObjectiveCompletedScreen", "UIObjectiveFailedScreen", "UIObjectivePauseScreen", "wavemodeMissionCompletePanel",
            "UIConfirmationScreen", "notEnoughCoinPanel", "notEnoughLifePanel", "dealOfMonthPanel", "localizationPanel", "settingPanel",
            "panel_upgradeNotification", "UILoadingScreen", "UIGunDisplayScreen_Obj", "UIGunDisplayScreen_SurvivalGuns", "textObjective", "textWave",
            "panel_LeaveConfirm" },
        ["UIPanel_Top"] = new[] { "textTotalCoins" },
        ["UIHomeScreen"] = new[] { "text_Chapter_Num", "chapters", "UIMode_Selection", "UIObjective_Selection", "UILockPanel",
            "text_HealthPack_HomeScreen", "text_AmmoPack_HomeScreen" },
        ["textObjective"] = new[] { "textObjectiveCount" },
        ["textWave"] = new[] { "textWaveCount" },
        ["UIGunUpgradeScreen"] = new[] { "UIGunUpgradeScreen_1", "UIGunUpgradeScreen_2", "upgradeGun2Button" },
        ["UIGunUpgradeScreen_1"] = new[] { "text_Stage_Magazine_1", "text_Stage_GunDamage_1", "text_Stage_Reload_1", "text_Stage_AmmoCapacity1",
            "text_Coins_Magazine_1", "text_Coins_GunDamage_1", "text_Coins_ReloadTime_1", "text_Coin_AmmoCapacity1" },
        ["UIGunUpgradeScreen_2"] = new[] { "text_Stage_Magazine_2", "text_Stage_GunDamage_2", "text_Stage_Reload_2", "text_Stage_AmmoCapacity_2",
            "text_Coins_Magazine_2", "text_Coins_GunDamage_2", "text_Coins_ReloadTime_2", "text_Coin_AmmoCapacity_2" },
        ["UIShopScreen"] = new[] { "UIGunPackScreen", "UICoinPackScreen", "UIHealthPackScreen", "UIAmmoPackScreen", "panel_EnergyInapp",
            "panel_ShopUIGun", "panel_ShopUICoin", "panel_ShopUIHealth", "panel_ShopUIAmmo", "panel_ShopUIEnergy" },
        ["UIGunPackScreen"] = new[] { "button_Buy_Gun_1", "button_Buy_Gun_2", "button_Buy_Gun_3", "button_Buy_Gun_4",
            "button_Equip_Gun_1", "button_Equip_Gun_2", "button_Equip_Gun_3", "button_Equip_Gun_4",
            "text_Equipped_Gun_1", "text_Equipped_Gun_2", "text_Equipped_Gun_3", "text_Equipped_Gun_4",
            "buySurvivalBtn1", "buySurvivalBtn2", "equipSurvivalGunBtn1", "equipSurvivalGunBtn2", "equippedSurvivalGunText1", "equippedSurvivalGunText2" },
        ["notEnoughLifePanel"] = new[] { "notEnoughLifePanel_NotEnough", "notEnoughLifePanel_Full", "buyNotEnoughLifeButton", "showAdNotEnoughLifeButton" },
        ["settingPanel"] = new[] { "objectiveModeSlider", "waveModeSlider", "bgImage", "otherImage" },
        ["panel_upgradeNotification"] = new[] { "image_BulletParMagazine", "image_BulletParLevel", "image_TimeToReload" },
        ["UILoadingScreen"] = new[] { "slider_Loading" },
        ["UIGameplay"] = new[] { "UIGameplayTopPanel", "crossHairNormal", "crossHairZoom", "mainSlider", "stayBtn", "buttonShoot_Obj",
            "buttonEagalVision_Obj", "magazineParent", "textHeadshot", "UIHp", "buttonReload", "buttonZoom", "buttonShoot_Wave", "UIPanelRound",
            "UIPanelGetReady", "textWaveCountX", "UIPanelSuccess", "tipPanel", "text_HealthPack_Gameplay", "text_AmmoPack_Gameplay",
            "ammoGameplayBtn", "covorBlownText", "noBulletText", "timerImage", "shootImage", "panel_waveComplete",
            "UIMinimap", "textWaveDesc" },
        ["UIGameplayTopPanel"] = new[] { "UITimer", "imageEnemy", "textTotalEnemies", "textSlash", "textRemainingEnemies", "UIAmmo" },
        ["UITimer"] = new[] { "imageTimer", "textTimer" },
        ["UIAmmo"] = new[] { "imageAmmo", "textTotalAmmo", "textRemainingAmmo" },
        ["magazineParent"] = new[] { "magazineBullets" },
        ["UIHp"] = new[] { "imageHP", "sliderHP" },
        ["UIPanelRound"] = new[] { "textRoundNum" },
        ["crossHairZoom"] = new[] { "scopeImage" },
        ["panel_waveComplete"] = new[] { "NoOfZombiesKilled", "waveComplete" },
        ["panel_LeaveConfirm"] = new[] { "leaveConfirmCoinText" },
        ["UIObjectiveCompletedScreen"] = new[] { "textGainedCoins_LevelCompleted", "textTimeRewardCoins_LevelCompleted",
            "textHeadshotRewardCoins_LevelCompleted", "textTotalCoinsObjectiveX_LevelCompleted", "screenShotImage" },
        ["UIObjectiveFailedScreen"] = new[] { "textGainedCoins_LevelFailed", "textTotalCoinsObjectiveX_LevelFailed" },
        ["wavemodeMissionCompletePanel"] = new[] { "wavemodeCoinText", "userExperience" },
    };

    /// <summary>
    /// Array and list lengths that Fill gives GUIManager's fields by name. The zero entries start
    /// those lists empty. images_Lock and objectives must stay at 18, because Build regroups them
    /// by six into the three UIObjective_Selection entries.
    /// </summary>
    static readonly Dictionary<string, int> GuiSizes = new Dictionary<string, int>
    {
        ["chapters"] = 5, ["UIMode_Selection"] = 3, ["UIObjective_Selection"] = 3, ["UILockPanel"] = 3, ["images_Lock"] = 18,
        ["objectives"] = 18, ["UIGunDisplayScreen_Obj"] = 4, ["UIGunDisplayScreen_SurvivalGuns"] = 2, ["magazineBullets"] = 10,
        ["list_Guns"] = 4, ["textWaveDesc"] = 3, ["scopes"] = 4, ["enemyMaterial"] = 1, ["ragdoll_Cowboy"] = 1,
        ["listCloneEnemy"] = 0, ["listCloneEnemy_Wave"] = 0, ["listCloneRagdoll_Wave"] = 0, ["listPlayer_Wave"] = 0,
    };

    /// <summary>Builds the main scene. Its managers persist (DontDestroyOnLoad on their roots), so
    /// loading it again while they live adds nothing: their new copies would destroy themselves.</summary>
    public static void Build()
    {
        // Prefabs come first because FillData and the code below look them up. BuildPrefabs
        // returns at once when the holder already exists, so a second Build costs nothing here.
        BuildPrefabs();
        // A living GameManager means the persistent objects from an earlier Build remain, so
        // nothing else is made.
        if (GameManager.instance != null) return;

        // Its transform is the parent of most managers below, so they stay on the same root as the
        // GameManager.
        GameObject game = Make("GameManager", null, typeof(GameManager));
        Transform managers = game.transform;
        DataManager data = Make<DataManager>("DataManager", null);
        // This needs the ObjectivePlayer, Enemy, WavePlayer and Zombie prefabs, which is why it
        // runs after BuildPrefabs.
        FillData(data);

        SoundManager sound = Make<SoundManager>("SoundManager", null);
        // Each entry gives the length of the array field with that name. The loop over numbers
        // below assumes the 11 given here, so the two must change together.
        Fill(sound, sound.transform, new Dictionary<string, int> { ["numbers"] = 11, ["enemyFire"] = 2, ["metalImpacts"] = 2,
            ["flybyImpacts"] = 2, ["bodyFleshImpacts"] = 2, ["airportClips"] = 2, ["headshot"] = 2, ["enterToSurvival"] = 2,
            ["missionFail"] = 2, ["missionComplete"] = 2 });
        // Each filled entry is replaced by a new Clip of the same name, passed 2f.
        for (int i = 0; i < sound.enemyFire.Length; i++) sound.enemyFire[i] = Clip(sound.enemyFire[i].name, 2f);
        // The bound 11 matches the numbers entry in the sizes above. A larger bound runs past the
        // array, and a smaller one leaves the later entries as Fill made them.
        for (int i = 0; i < 11; i++) sound.voiceClips.numbers[i] = Clip(sound.voiceClips.numbers[i].name, 0.8f);
        // The sources the sound manager plays as they are carry their clip, as in the scene.
        foreach (AudioSource source in new[] { sound.blastAudioSource, sound.alarmAudioSource, sound.helicopterAudioSource,
            sound.enemySniperAudioSource, sound.birdAudioSource, sound.airportAudioSource })
            source.clip = Clip(source.name, 2f);
        // The chained assignment turns on looping for all three sources at once.
        sound.alarmAudioSource.loop = sound.helicopterAudioSource.loop = sound.birdAudioSource.loop = true;
        // Only the music plays on awake, looping the menu's track.
        foreach (AudioSource source in sound.GetComponentsInChildren<AudioSource>(true)) source.playOnAwake = false;
        // The background source starts with the menu track.
        sound.bgAudioSource.clip = sound.menuScreenBackgroundClip;
        sound.bgAudioSource.loop = sound.bgAudioSource.playOnAwake = true;

        // These four and TempTimeManager hang under the GameManager root. The EventSystem stands
        // at the top level.
        Make("StoreManager", managers, typeof(StoreManager));
        Make("Purchaser", managers, typeof(Purchaser));
        Make("AdManager", managers, typeof(AdManager));
        Make("AssetDownloader", managers, typeof(AssetDownloader));
        Make("TempTimeManager", managers, typeof(TempTimeManager));
        Make("EventSystem", null, typeof(UnityEngine.EventSystems.EventSystem), typeof(EventSystem_Singleton));

        EnemyManager enemies = Make<EnemyManager>("EnemyManager", managers);
        // The array gets one entry per EnemyType value, each the same Ragdoll prefab. Any
        // EnemyType cast to an index therefore stays in range, and adding an enum value grows the
        // array to match.
        enemies.ragdolls = Enum.GetValues(typeof(EnemyType)).Cast<EnemyType>().Select(t => Prefab("Ragdoll")).ToArray();
        ImpactManager impacts = Make<ImpactManager>("ImpactManager", managers);
        // This is an empty array, not null. Every impact then has only the Impact prefab set as
        // the default.
        impacts.surfaceImpacts = new SurfaceImpact[0];
        impacts.defaultImpact = Prefab("Impact");

        WaveSpawner spawner = Make("ZombieSpawner", null, typeof(ZombieSpawner_Singleton), typeof(WaveSpawner)).GetComponent<WaveSpawner>();
        // There are three chapters with three spawn points each. Each chapter uses the same z
        // distances of 40, 60 and 80 (40 + 20 * i), and SpawnPoint_2_3, for example, is chapter
        // 2's point at z = 80.
        spawner.sPoints = new SpawnPoints[3];
        for (int c = 0; c < 3; c++)
        {
            spawner.sPoints[c] = new SpawnPoints { name = "Chapter" + (c + 1), points = new Transform[3] };
            for (int i = 0; i < 3; i++)
            {
                spawner.sPoints[c].points[i] = Make("SpawnPoint_" + (c + 1) + "_" + (i + 1), spawner.transform).transform;
                spawner.sPoints[c].points[i].position = new Vector3(0, 0, 40 + 20 * i);
            }
            // The target sits at z = 2, the same spot as the target_point_zombie_wave_1 that
            // BuildLevel places.
            spawner.sPoints[c].targetPoint = Make("TargetPoint_" + (c + 1), spawner.transform).transform;
            spawner.sPoints[c].targetPoint.position = new Vector3(0, 0, 2);
        }

        // The bullet's rigidbody is made kinematic and gravity-free, so physics does not move it.
        GameObject bullet = Make("BulletPlayer", null, typeof(BoxCollider), typeof(Rigidbody), typeof(BulletPlayer));
        bullet.GetComponent<Rigidbody>().isKinematic = true;
        bullet.GetComponent<Rigidbody>().useGravity = false;
        MeshRenderer bulletMesh = Make<MeshRenderer>("BulletMesh", bullet.transform);
        Make("BulletCameraTarget", bullet.transform);
        TrailRenderer trail = Make<TrailRenderer>("BulletTrail", bullet.transform);
        GameObject halo = Make("BulletHalo", bullet.transform);
        // The follow camera, the last-shot target and the UI camera are top-level objects.
        // GUIManager gets them below.
        GameObject follow = Make("BulletFollowCamera", null, typeof(Camera), typeof(BulletFollow));
        GameObject lastShoot = Make("TargetLastShoot", null, typeof(TargetLastShoot));
        GameObject uiCamera = Make("UICamera", null, typeof(Camera), typeof(UICamera_Singleton));

        GameObject ui = Make("UI", null, typeof(UI_Singleton));
        GUIManager gui = Make<GUIManager>("GUIManager", null);
        gui.UI = ui;
        gui.bulletPlayer = bullet; gui.bulletMesh = bulletMesh; gui.bulletTrail = trail; gui.bulletHalo = halo;
        gui.bulletFollowCamera = follow; gui.targetLastShoot = lastShoot; gui.UICam = uiCamera.GetComponent<Camera>();
        // With EnemyAreaLayer at 2, layerMask_2 is 4 (bit 2 only) and layerMask_1 is ~4, which
        // covers every layer except the enemies' alert zones.
        gui.layerMask_1 = ~(1 << EnemyAreaLayer);
        gui.layerMask_2 = 1 << EnemyAreaLayer;
        // The chained assignment hands the same BloodSplatter prefab to both GUIManager and the
        // bullet. The next line does the same with BloodSpot.
        gui.bloodSplatter = bullet.GetComponent<BulletPlayer>().bloodSplatter = Prefab("BloodSplatter");
        gui.bloodSpot = bullet.GetComponent<BulletPlayer>().bloodSpot = Prefab("BloodSpot");
        gui.gameManager = game.GetComponent<GameManager>();
        gui.dataManager = data;
        // The dictionary maps each created panel's name to its transform, and it is seeded with UI
        // so that UI's children have a parent.
        Dictionary<string, Transform> panels = new Dictionary<string, Transform> { ["UI"] = ui.transform };
        // GetFields returns public fields only, and every name in Layout must match one. Otherwise
        // First throws InvalidOperationException.
        var fields = typeof(GUIManager).GetFields();
        // A child is made only when its GUIManager field is a GameObject and it has not been made
        // yet. Fields of other types, such as Text, are skipped here and left to Fill. A key's own
        // panel must be made in an earlier entry, or the parent lookup throws
        // KeyNotFoundException.
        foreach (var panel in Layout)
            foreach (string child in panel.Value)
                if (fields.First(f => f.Name == child).FieldType == typeof(GameObject) && !panels.ContainsKey(child))
                {
                    // The new object goes under its Layout key and is stored in the same-named
                    // field. It is then recorded so that its own children can find it.
                    GameObject g = Make(child, panels[panel.Key]);
                    typeof(GUIManager).GetField(child).SetValue(gui, g);
                    panels[child] = g.transform;
                }
        // Components on the GameObject fields that the scripts look up.
        gui.sliderHP.AddComponent<Slider>();
        gui.buttonShoot_Obj.AddComponent<Button>();
        gui.tipPanel.AddComponent<TipPanel>();
        // The notification gets a 2-second timeToDisable.
        gui.panel_upgradeNotification.AddComponent<UpgradeNotification>().timeToDisable = 2f;
        gui.UIMinimap.AddComponent<MapCanvasController>();
        // The function picks a parent for each field Fill creates. images_Lock and objectives go
        // under UIHomeScreen. A name listed in Layout goes under that panel when the panel exists
        // as a GameObject. Anything else goes under GUIManager.
        Fill(gui, gui.transform, GuiSizes, name =>
            name == "images_Lock" || name == "objectives" ? panels["UIHomeScreen"] : panels.TryGetValue(Layout.FirstOrDefault(p => p.Value.Contains(name)).Key ?? "", out Transform t) ? t : gui.transform);
        // This regroups the 18 objectives six to a selection group (objective 8, i = 7, goes to
        // group 7 / 6 = 1). Each lock image goes under its own objective. Passing false to
        // SetParent keeps the local values.
        for (int i = 0; i < 18; i++)
        {
            gui.objectives[i].transform.SetParent(gui.UIObjective_Selection[i / 6].transform, false);
            gui.images_Lock[i].transform.SetParent(gui.objectives[i].transform, false);
        }
        // These arrays index the numbered button and text fields, so code can address gun i by
        // position.
        gui.button_Buy_Gun = new[] { gui.button_Buy_Gun_1, gui.button_Buy_Gun_2, gui.button_Buy_Gun_3, gui.button_Buy_Gun_4 };
        gui.button_Equip_Gun = new[] { gui.button_Equip_Gun_1, gui.button_Equip_Gun_2, gui.button_Equip_Gun_3, gui.button_Equip_Gun_4 };
        gui.text_Equipped_Gun = new[] { gui.text_Equipped_Gun_1, gui.text_Equipped_Gun_2, gui.text_Equipped_Gun_3, gui.text_Equipped_Gun_4 };
        gui.buySurvivalGunBtn = new[] { gui.buySurvivalBtn1, gui.buySurvivalBtn2 };
        gui.equipSurvivalGunBtn = new[] { gui.equipSurvivalGunBtn1, gui.equipSurvivalGunBtn2 };
        gui.equippedSurvivalGunText = new[] { gui.equippedSurvivalGunText1, gui.equippedSurvivalGunText2 };
        // Only the second gun's upgrade button starts disabled.
        gui.upgradeGun2Button.interactable = false;
        gui.mainSlider.maxValue = 50;
        // The two settings sliders share a range of 0.5 to 3.
        gui.objectiveModeSlider.minValue = gui.waveModeSlider.minValue = 0.5f;
        gui.objectiveModeSlider.maxValue = gui.waveModeSlider.maxValue = 3f;
        // The sliders' OnValueChanged, as the scene wires them.
        gui.objectiveModeSlider.onValueChanged.AddListener(v => gui.ActionSlider_ObjectiveMode(gui.objectiveModeSlider));
        gui.waveModeSlider.onValueChanged.AddListener(v => gui.ActionSlider_WaveMode(gui.waveModeSlider));
        // The headshot text gets a TextHeadshot component and the timer text a TimeBlink. The next
        // lines set their starting texts.
        gui.textHeadshot.gameObject.AddComponent<TextHeadshot>();
        gui.textTimer.gameObject.AddComponent<TimeBlink>();
        gui.textHeadshot.text = "Headshot";
        gui.textTimer.text = "0";
        TipPanel tips = gui.tipPanel.GetComponent<TipPanel>();
        // There are 18 tips and 18 bullet-upgrade entries, one per objective, matching the 18
        // objectives in FillData.
        Fill(tips, tips.transform, new Dictionary<string, int> { ["tips"] = 18, ["bulletUpgrade"] = 18 });
        Make("HelpScreen", ui.transform, typeof(HelpScreenDisplay)).SetActive(false);
        LifeManager lives = Make<LifeManager>("LifeManager", managers);
        // The lives text goes under the top panel, with UIPanel_Top looked up from the created
        // panels.
        lives.text_Lives = Make<Text>("text_Lives", panels["UIPanel_Top"]);
        AmmoPackBtnHighlight highlight = Make<AmmoPackBtnHighlight>("AmmoPackBtnHighlight", managers);
        // The highlight hangs under the gameplay ammo button and starts hidden.
        highlight.highlight = Make("AmmoPackHighlight", gui.ammoGameplayBtn.transform);
        highlight.highlight.SetActive(false);

        // The home screen is shown; the other panels wait hidden.
        foreach (string panel in Layout["UI"])
            if (panels.ContainsKey(panel)) panels[panel].gameObject.SetActive(panel == "UIPanel_Top" || panel == "UIPanel_Bottom" || panel == "UIHomeScreen");
        // Only the first chapter is shown, which matches the "01" chapter label set below.
        for (int i = 0; i < gui.chapters.Length; i++) gui.chapters[i].SetActive(i == 0);
        // There is no ContainsKey check here, so every UIShopScreen entry must have been made as a
        // GameObject. Only the gun pack screen and its panel start visible.
        foreach (string shop in Layout["UIShopScreen"]) panels[shop].gameObject.SetActive(shop == "UIGunPackScreen" || shop == "panel_ShopUIGun");
        foreach (Text equipped in gui.text_Equipped_Gun) equipped.text = "Equipped";
        gui.text_Chapter_Num.text = "01";
        foreach (GameObject g in gui.UIObjective_Selection) g.SetActive(false);
        // Both display groups start hidden: the four objective guns and the two survival guns.
        foreach (GameObject g in gui.UIGunDisplayScreen_Obj.Concat(gui.UIGunDisplayScreen_SurvivalGuns)) g.SetActive(false);
        foreach (GameObject g in new[] { gui.UIGunUpgradeScreen_1, gui.UIGunUpgradeScreen_2, gui.crossHairZoom, gui.buttonEagalVision_Obj,
            gui.tipPanel, gui.UIMinimap, gui.noBulletText, gui.covorBlownText, gui.textHeadshot.gameObject, gui.panel_waveComplete,
            gui.panel_LeaveConfirm, gui.UIPanelRound, gui.UIPanelGetReady, gui.UIPanelSuccess, gui.notEnoughLifePanel_Full })
            g.SetActive(false);
    }

    /// <summary>A level: the ground the shots and ragdolls land on, and the objects some levels
    /// hold (see README). Those to shoot stand in the line of fire, nearer than the soldiers.</summary>
    static void BuildLevel(string level)
    {
        // The floor is a 400 by 400 box, 1 thick, with its center at y = -0.5, so its top lies at
        // y = 0, where the other objects stand. The Ground tag marks it for shots and ragdolls.
        GameObject floor = Make("floor", null, typeof(BoxCollider));
        floor.GetComponent<BoxCollider>().size = new Vector3(400, 1, 400);
        floor.transform.position = new Vector3(0, -0.5f, 0);
        floor.tag = "Ground";
        // The wave target point sits at z = 2, the same spot as the spawner's target points.
        Make("target_point_zombie_wave_1", null).transform.position = new Vector3(0, 0, 2);
        if (level == "PortLevel3")
        {
            // A barrel just before the nearest soldier, and a civilian aside (a drag of 600 px to
            // the right turns the view onto him), out of the blast.
            Box(UnityEngine.Object.Instantiate(Prefab("Barrel")), new Vector3(0, 0, 36), new Vector3(0.8f, 1.4f, 0.8f));
            // The civilian carries the same EnemyInfo and DamageManager as the soldiers, plus
            // WrongEnemy. Its type is Rebelboy.
            GameObject civilian = Make("Civilian", null, typeof(EnemyInfo), typeof(DamageManager), typeof(WrongEnemy));
            civilian.GetComponent<EnemyInfo>().type = EnemyType.Rebelboy;
            // The body collider is tagged Body, the same tag as the soldiers' bodies.
            Box(Make("Body", civilian.transform), Vector3.zero, new Vector3(0.8f, 1.8f, 0.6f)).tag = "Body";
            // The pelvis bone is named as in the Ragdoll prefab.
            Make("Bip001 Pelvis", civilian.transform).transform.localPosition = new Vector3(0, 0.9f, 0);
            civilian.transform.position = new Vector3(7.6f, 0, 25);
        }
        if (level == "PortLevel4") BuildTruck();
        if (level == "PortLevel5")
        {
            // This builds PortLevel5's rocket launcher and helicopter. Each gets the
            // BarrelExplosion prefab as its explosion effect.
            GameObject launcher = Make("RocketLauncher", null, typeof(RocketManager));
            launcher.GetComponent<RocketManager>().explosionEffect = Prefab("BarrelExplosion");
            // The launcher's box stands 20 m out on the line of fire, tagged RocketLanchar. The
            // helicopter's box sits 30 m out, raised 1 m.
            Box(Make("Launcher", launcher.transform), new Vector3(0, 0, 20), new Vector3(1, 1.5f, 2)).tag = "RocketLanchar";
            GameObject helicopter = Box(Make("Helicopter", null, typeof(HelicopterBehaviour)), new Vector3(0, 1, 30), new Vector3(3, 4, 8));
            helicopter.tag = "Helicopter";
            helicopter.GetComponent<HelicopterBehaviour>().explosionEffect = Prefab("BarrelExplosion");
        }
    }

    /// <summary>A box collider standing on the ground at position, its bottom at the object's feet.</summary>
    static GameObject Box(GameObject g, Vector3 position, Vector3 size)
    {
        // An existing BoxCollider is reused, so calling Box on an object that already has one,
        // such as a Barrel copy, only resizes it.
        BoxCollider box = g.GetComponent<BoxCollider>() ?? g.AddComponent<BoxCollider>();
        box.size = size;
        // Half the height as the center puts the box's bottom at the object's origin. A size.y of
        // 1.4 gives a center of 0.7, so the box spans 0 to 1.4.
        box.center = new Vector3(0, size.y / 2, 0);
        // This sets the world position. For children made under a parent, the parent's own
        // position then counts instead.
        g.transform.position = position;
        return g;
    }

    /// <summary>The truck crosses the line of fire 25 m out, from left to right in 40 s, to the
    /// GameOverCollider; its driver sits in the cab, the barrels it carries blow up with it.</summary>
    static void BuildTruck()
    {
        // The truck's rigidbody is kinematic, so only TrackAI moves it.
        GameObject truck = Make("Truck", null, typeof(Rigidbody), typeof(TrackAI));
        truck.GetComponent<Rigidbody>().isKinematic = true;
        TrackAI track = truck.GetComponent<TrackAI>();
        // The cab's 3 m box spans y 0 to 3. It is tagged ExplosionTrack, and its renderer is the
        // one TrackAI swaps to truckDestroyMaterial.
        track.truck = Box(Make("TruckBody", truck.transform, typeof(MeshRenderer)), Vector3.zero, new Vector3(2.5f, 3, 6));
        track.truck.tag = "ExplosionTrack";
        track.truckMeshRenderer = new[] { track.truck.GetComponent<MeshRenderer>() };
        track.truckDestroyMaterial = new Material { name = "truckDestroyMaterial" };
        track.blast = Make("Blast", truck.transform);
        // One barrel rides at the back (local z = -2) and the driver at the front (local z = 2).
        track.barrels = new[] { Make<MetalBarrel>("Barrel", truck.transform) };
        track.barrels[0].transform.localPosition = new Vector3(0, 1.5f, -2);
        track.enemyObj = Make("Driver", truck.transform);
        track.enemyObj.transform.localPosition = new Vector3(0, 1, 2);
        Make("Bip001 Pelvis", track.enemyObj.transform).transform.localPosition = new Vector3(0, 0.5f, 0);
        // The ragdoll copy waits inactive under the truck.
        track.enemyRagdoll = UnityEngine.Object.Instantiate(Prefab("Ragdoll"), truck.transform);
        track.enemyRagdoll.SetActive(false);
        // The path points stand at (0, 0, 25) and (40, 0, 25), named TruckPoint_1 and TruckPoint_2
        // from the Select index.
        track.points = new[] { 0f, 40f }.Select((x, i) => { Transform t = Make("TruckPoint_" + (i + 1), null).transform; t.position = new Vector3(x, 0, 25); return t; }).ToArray();
        // The truck starts 40 m left of the first point. The trigger at x = 40 sits on the last
        // point.
        truck.transform.position = new Vector3(-40, 0, 25);
        Box(Make("GameOverCollider", null), new Vector3(40, 0, 25), new Vector3(4, 3, 4)).GetComponent<BoxCollider>().isTrigger = true;
    }

    /// <summary>
    /// Find matches a direct child of the holder by name. An unknown name yields null, and
    /// .gameObject then throws.
    /// </summary>
    public static GameObject Prefab(string name) => prefabs.Find(name).gameObject;

    /// <summary>The prefabs the levels instantiate; kept across loads, never woken (their holder is inactive).</summary>
    static void BuildPrefabs()
    {
        // Later calls return at once, so prefabs are made only once while the holder exists.
        if (prefabs != null) return;
        // The holder is deactivated before anything is added to it. DontDestroyOnLoad keeps it
        // through scene loads.
        prefabs = Make("Prefabs", null).transform;
        prefabs.gameObject.SetActive(false);
        UnityEngine.Object.DontDestroyOnLoad(prefabs.gameObject);

        GameObject ragdoll = Make("Ragdoll", prefabs);
        // The pelvis bone has a 0.4 m box and a rigidbody.
        GameObject pelvis = Make("Bip001 Pelvis", ragdoll.transform, typeof(BoxCollider), typeof(Rigidbody));
        pelvis.GetComponent<BoxCollider>().size = new Vector3(0.4f, 0.4f, 0.4f);
        Make("Impact", prefabs);
        // The inner Make creates Ragdoll_Zombie_1, and Root_M becomes its child. Root_M is the
        // bone that zombies 1 and 2 carry.
        Make("Root_M", Make("Ragdoll_Zombie_1", prefabs).transform, typeof(BoxCollider), typeof(Rigidbody));
        GameObject catRagdoll = Make("Ragdoll_Zombie_3", prefabs);
        Make("CATRigSpine1", catRagdoll.transform, typeof(BoxCollider), typeof(Rigidbody));
        Make("CATRigHub001", catRagdoll.transform, typeof(BoxCollider), typeof(Rigidbody));
        Make("BloodSplatter", prefabs);
        Make("BloodSpot", prefabs);
        // The barrel is tagged Pickup_Barrel.
        Make("Barrel", prefabs, typeof(BoxCollider), typeof(MetalBarrel)).tag = "Pickup_Barrel";
        // The explosion is made inside the holder, so Prefab("BarrelExplosion") finds it for the
        // rocket launcher and the helicopter.
        prefabs.Find("Barrel").GetComponent<MetalBarrel>().explosionEffect = Make("BarrelExplosion", prefabs);

        // The wave player must come after the ragdolls it references, and FillData needs the
        // zombies, the enemy and both players made here.
        BuildObjectivePlayer();
        BuildEnemy();
        BuildWavePlayer();
        for (int n = 1; n <= 3; n++) BuildZombie(n);
    }

    /// <summary>The wave player: its camera aims and fires, and its trigger (tagged Player) is what zombies reach.</summary>
    static void BuildWavePlayer()
    {
        GameObject player = Make("WavePlayer", prefabs);
        GameObject cam = Make("FPSCamera", player.transform, typeof(Camera), typeof(BoxCollider), typeof(Rigidbody),
            typeof(TouchInput_Wave), typeof(SurvivalGunManager), typeof(PlayerController), typeof(BleedBehavior));
        // The Player tag and the 4 by 4 by 6 trigger are on the camera object itself. Its
        // kinematic rigidbody lets the trigger report contacts.
        cam.tag = "Player";
        cam.transform.localPosition = new Vector3(0, 1.2f, 0);
        cam.GetComponent<BoxCollider>().isTrigger = true;
        cam.GetComponent<BoxCollider>().size = new Vector3(4, 4, 6);
        cam.GetComponent<Rigidbody>().isKinematic = true;
        TouchInput_Wave touch = cam.GetComponent<TouchInput_Wave>();
        touch.FPSCamera = cam.GetComponent<Camera>();
        // The wave view's aiming limits are 30 on each side and 20 up and down, half the objective
        // view's horizontal range.
        touch.minX = -30; touch.maxX = 30; touch.minY = -20; touch.maxY = 20;
        PlayerController pc = cam.GetComponent<PlayerController>();
        pc.cam = cam.GetComponent<Camera>();
        // Zombies 1 and 2 share one array that holds the same ragdoll.
        pc.ragdoll_Zombie_1 = pc.ragdoll_Zombie_2 = new[] { Prefab("Ragdoll_Zombie_1") };
        pc.ragdoll_Zombie_3 = Prefab("Ragdoll_Zombie_3");
        pc.blood = new[] { Prefab("BloodSplatter") };
        pc.bloodFall = Prefab("BloodSpot");
        SurvivalGunManager guns = cam.GetComponent<SurvivalGunManager>();
        // Three parallel arrays: index i pairs gun i with its Animator and MuzzleFlash. Their
        // length of 2 matches the two survival guns in FillData.
        guns.guns = new GameObject[2]; guns.animController = new Animator[2]; guns.muzzleFlash = new GameObject[2];
        for (int i = 0; i < 2; i++)
        {
            guns.guns[i] = Make("SurvivalGun_" + (i + 1), cam.transform, typeof(Animator));
            guns.animController[i] = guns.guns[i].GetComponent<Animator>();
            guns.muzzleFlash[i] = Make("MuzzleFlash", guns.guns[i].transform);
        }
    }

    /// <summary>Zombie type n: body and head colliders tagged for its type, a kinematic body so
    /// the player's trigger reaches its controller, and the bone its ragdoll is matched by.</summary>
    static void BuildZombie(int n)
    {
        GameObject zombie = Make("Zombie_" + n, prefabs, typeof(Rigidbody), typeof(Animator), typeof(NavMeshAgent),
            typeof(EnemyController_W), typeof(DamageManagerWave), typeof(Zombie_Event));
        // A kinematic rigidbody lets the zombie's colliders meet the player's trigger without
        // physics moving the zombie. The NavMeshAgent moves it at speed 5.
        zombie.GetComponent<Rigidbody>().isKinematic = true;
        zombie.GetComponent<NavMeshAgent>().speed = 5;
        GameObject body = Make("Body", zombie.transform, typeof(BoxCollider));
        body.tag = "Body_Zombie_" + n;
        // The body box is 1.6 tall, centered at y = 1, so it spans 0.2 to 1.8. The head sphere at
        // 2.1 with radius 0.3 spans 1.8 to 2.4, right above it.
        body.GetComponent<BoxCollider>().size = new Vector3(1.6f, 1.6f, 1f);
        body.transform.localPosition = new Vector3(0, 1f, 0);
        GameObject head = Make("Head", zombie.transform, typeof(SphereCollider));
        head.tag = "Head_Zombie_" + n;
        head.GetComponent<SphereCollider>().radius = 0.3f;
        head.transform.localPosition = new Vector3(0, 2.1f, 0);
        // Zombies 1 and 2 get Root_M, the bone in Ragdoll_Zombie_1. Zombie 3 gets CATRigSpine1, a
        // bone in Ragdoll_Zombie_3.
        Make(n < 3 ? "Root_M" : "CATRigSpine1", zombie.transform).transform.localPosition = new Vector3(0, 0.9f, 0);
    }

    /// <summary>The sniper at the origin, looking down +z; its collider (tagged Player) takes the enemies' fire.</summary>
    static void BuildObjectivePlayer()
    {
        GameObject player = Make("ObjectivePlayer", prefabs, typeof(BoxCollider), typeof(PlayerDamageObjective));
        player.tag = "Player";
        // The box is 4 tall, centered at y = 1, so it spans y -1 to 3.
        player.GetComponent<BoxCollider>().center = new Vector3(0, 1, 0);
        player.GetComponent<BoxCollider>().size = new Vector3(1, 4, 1);
        // The LookTo point sits 5 m up and 1 m behind the player.
        player.GetComponent<PlayerDamageObjective>().lookTo = Make("LookTo", player.transform).transform;
        player.GetComponent<PlayerDamageObjective>().lookTo.localPosition = new Vector3(0, 5, -1);
        GameObject cam = Make("FPSCamera", player.transform, typeof(Camera), typeof(TouchInput), typeof(BleedBehavior));
        cam.tag = "MainCamera";
        cam.transform.localPosition = new Vector3(0, 1.2f, 0);
        TouchInput touch = cam.GetComponent<TouchInput>();
        touch.parentObj = player.transform;
        // The objective view turns 60 on each side and 20 up and down.
        touch.minX = -60; touch.maxX = 60; touch.minY = -20; touch.maxY = 20;
        Make("GunView", cam.transform, typeof(Camera));
        GameObject sniper = Make("Sniper", cam.transform, typeof(Animator), typeof(AS_50_Event), typeof(SniperGunMuzzleFlash));
        // The table gives the state for each State value: 0 Idle, 1 Shoot, 2 Reload. Trigger also
        // leads to Idle.
        sniper.GetComponent<Animator>().controller = new Dictionary<string, string>
            { ["State=0"] = "Idle", ["State=1"] = "Shoot", ["State=2"] = "Reload", ["Trigger"] = "Idle" };
        sniper.GetComponent<SniperGunMuzzleFlash>().muzzleFlash = Make("MuzzleFlash", sniper.transform);
        // There are four gun models, one for each of the four snipers in FillData.
        foreach (string gun in new[] { "AS50_AS-369", "M200_J49", "M24_AV.90", "SVD_NSF" }) Make(gun, sniper.transform);
        // Zoom-in sits 0.2 m ahead of the camera and the bullet point 1 m ahead. Zoom-out and
        // GunPoint stay at the camera's origin.
        Make("ZoomIn_Point", cam.transform).transform.localPosition = new Vector3(0, 0, 0.2f);
        Make("ZoomOut_Point", cam.transform);
        Make("Bullet_Point", cam.transform).transform.localPosition = new Vector3(0, 0, 1);
        Make("GunPoint", cam.transform);
        Make("Death_Point", player.transform).transform.localPosition = new Vector3(0, 0.3f, -0.5f);
    }

    /// <summary>A soldier with body and head colliders; the root's collider (tagged Enemy, on its own
    /// layer) is the zone where a shot alerts the others.</summary>
    static void BuildEnemy()
    {
        GameObject root = Make("Enemy", prefabs, typeof(EnemyInfo), typeof(DamageManager), typeof(ShootCheck), typeof(BoxCollider));
        root.tag = "Enemy";
        // EnemyAreaLayer keeps this 10 by 6 by 10 zone out of layerMask_1 and inside layerMask_2.
        root.layer = EnemyAreaLayer;
        root.GetComponent<BoxCollider>().size = new Vector3(10, 6, 10);
        root.GetComponent<ShootCheck>().canShoot = true;
        GameObject soldier = Make("Soldier", root.transform, typeof(Animator), typeof(NavMeshAgent), typeof(EnemyController));
        EnemyController ec = soldier.GetComponent<EnemyController>();
        ec.muzzleFlash = Make("MuzzleFlash", soldier.transform);
        GameObject body = Make("Body", soldier.transform, typeof(BoxCollider));
        body.tag = "Body";
        // The body box spans y 0.2 to 1.8 and the head sphere 1.8 to 2.4, the same heights as the
        // zombies'.
        body.GetComponent<BoxCollider>().size = new Vector3(1.2f, 1.6f, 1f);
        body.transform.localPosition = new Vector3(0, 1f, 0);
        GameObject head = Make("Head", soldier.transform, typeof(SphereCollider));
        head.tag = "Head";
        head.GetComponent<SphereCollider>().radius = 0.3f;
        head.transform.localPosition = new Vector3(0, 2.1f, 0);
        Make("Bip001 Pelvis", soldier.transform).transform.localPosition = new Vector3(0, 0.9f, 0);
        Transform points = Make("WayPoints", root.transform).transform;
        // Each waypoint is placed in the root's local space, so it moves with each copy. A soldier
        // at z = 55 patrols from 52 to 58 and paces 53 to 57 when alerted.
        ec.patrol_WayPoints = new[] { new Vector3(0, 0, -3), new Vector3(0, 0, 3) }.Select((p, i) => { Transform t = Make("Patrol_" + (i + 1), points).transform; t.localPosition = p; return t; }).ToArray();
        ec.alert_WayPoints = new[] { new Vector3(0, 0, -2), new Vector3(0, 0, 2) }.Select((p, i) => { Transform t = Make("Alert_" + (i + 1), points).transform; t.localPosition = p; return t; }).ToArray();
    }

    /// <summary>The game's data, as the DataManager's inspector would hold it.</summary>
    static void FillData(DataManager data)
    {
        // Three chapter-cleared flags start at zero.
        data.isChapter_Cleared = new int[3];
        data.listObjective = new List<Objective>();
        for (int i = 0; i < 18; i++)
        {
            // Objective 1 has two soldiers and the rest have three. The at table holds three
            // spots, so enemyCount must not exceed 3.
            int enemyCount = i == 0 ? 2 : 3;
            Objective o = new Objective
            {
                name = "Objective " + (i + 1), timerCount = 90, totalEnemies = enemyCount, HP = 100, playerDamage = 10,
                gained_Coins = 500 + 100 * i, tipType = (TipType)i, canPlayerHit = i == 4, player = Prefab("ObjectivePlayer"), listEnemy = new List<GameObject>(),
            };
            // The soldiers stand in the line of fire, the nearest one idle, the others patrolling along it.
            Vector3[] at = { new Vector3(0, 0, 40), new Vector3(0, 0, 55), new Vector3(0, 0, 70) };
            for (int e = 0; e < enemyCount; e++)
            {
                // The copies go into the inactive holder, so they stay asleep until used.
                GameObject enemy = UnityEngine.Object.Instantiate(Prefab("Enemy"), prefabs);
                // The copy gets a new name, so Prefab("Enemy") still finds the original.
                enemy.name = "Enemy_" + (i + 1) + "_" + (e + 1);
                enemy.transform.localPosition = at[e];
                // Only the first soldier, at z = 40, starts idle.
                enemy.GetComponentInChildren<EnemyController>(true).isStart_Idle = e == 0;
                o.listEnemy.Add(enemy);
            }
            // Mission 6's enemy sniper, on a rise to the right, is one of its enemies: StartPlaying
            // instantiates him after the player he aims at.
            if (i == 5)
            {
                // The sniper sits 20 m right, 5 m up and 80 m out, and shoots after 30 s.
                GameObject sniper = Make("EnemySniper", prefabs, typeof(SniperEnemyController));
                Make("M24", sniper.transform);
                sniper.transform.position = new Vector3(20, 5, 80);
                sniper.GetComponent<SniperEnemyController>().shootTime = 30f;
                o.listEnemy.Add(sniper);
            }
            data.listObjective.Add(o);
        }
        data.listSniper = new List<Sniper>();
        // Sniper 2 costs 5000, and the others are free.
        int[] prices = { 0, 5000, 0, 0 };
        for (int s = 0; s < 4; s++)
        {
            Sniper sniper = new Sniper { name = "Sniper " + (s + 1), price_Sniper = prices[s], listStage = new List<Stage>() };
            // Each sniper has three stages, and stage 1 is free (price 1500 * 0). Sniper 4 at
            // stage 3 (s = 3, st = 2) holds a 12-round magazine (5 + 4 + 3), deals 230 damage (100
            // + 100 + 30), reloads in 2 s and carries 30 ammo. Those upgrades cost 3000 each.
            for (int st = 0; st < 3; st++)
                sniper.listStage.Add(new Stage
                {
                    magazineCapacity = 5 + 2 * st + s, price_magazineCapacity = 1500 * st, gunDamage = 100 + 50 * st + 10 * s, price_gunDamage = 1500 * st,
                    reloadTime = 1 + 0.5f * st, price_reloadTime = 1500 * st, ammoCapacity = 20 + 5 * st, priceAmmoCapacity = 1500 * st,
                });
            data.listSniper.Add(sniper);
        }
        // There are two survival guns, one for each slot that BuildWavePlayer makes.
        data.survivalGuns = new[] { new SurvivalGuns { name = "Rifle", damage = 1 }, new SurvivalGuns { name = "Machine gun", damage = 2 } };
        // The 1, 3 and 5 packs cost 500, 1200 and 1800 coins, for health and ammo alike.
        data.healthPacks = new[] { new HealthPacks { name = "1 pack", noOfPack = 1, coins = 500 }, new HealthPacks { name = "3 packs", noOfPack = 3, coins = 1200 }, new HealthPacks { name = "5 packs", noOfPack = 5, coins = 1800 } };
        data.ammoPacks = new[] { new AmmoPack { name = "1 pack", noOfPack = 1, coins = 500 }, new AmmoPack { name = "3 packs", noOfPack = 3, coins = 1200 }, new AmmoPack { name = "5 packs", noOfPack = 5, coins = 1800 } };
        data.energyPack = new[] { new EnergyPack { name = "5 lives", noOfEnergy = 5, coin = 400 }, new EnergyPack { name = "10 lives", noOfEnergy = 10, coin = 700 }, new EnergyPack { name = "20 lives", noOfEnergy = 20, coin = 1200 } };
        data.listZombieWave = new List<ZombieWave>();
        // The three waves are identical. Each has HP 100, all three zombie types, and rounds of 3,
        // 5 and 8 zombies.
        for (int w = 0; w < 3; w++)
            data.listZombieWave.Add(new ZombieWave
            {
                name = "Wave " + (w + 1), HP = 100, playerWave = Prefab("WavePlayer"),
                zombieType = new[] { Prefab("Zombie_1"), Prefab("Zombie_2"), Prefab("Zombie_3") },
                listRound = new List<Round> { new Round { totalZombies = 3 }, new Round { totalZombies = 5 }, new Round { totalZombies = 8 } },
            });
    }
}

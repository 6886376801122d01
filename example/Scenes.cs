// The scenes, built in code with the objects, scripts, field values and child names the scripts
// use. Art is a blank placeholder: sprites and clips carry only a name.
using SWS;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Each builder creates a scene as plain GameObjects and fills the scripts' public fields directly,
/// so nothing is found through serialized scene data.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        Engine.RegisterScene("MainMenu", 0, MainMenu);
        // Both gameplay scenes share one builder; the flag chooses ten Halloween levels or six
        // normal ones.
        Engine.RegisterScene("GamePlay Halloween", 1, () => GamePlay(true));
        Engine.RegisterScene("GamePlay", 2, () => GamePlay(false));
    }

    /// <summary>
    /// A null parent leaves the object at the root. The active flag is set here, so a node made
    /// inactive also hides every child added under it later.
    /// </summary>
    static GameObject Node(GameObject parent, string name, bool active = true)
    {
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.parent = parent.transform;
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// Returns the new component, not its object, so callers add .gameObject when they need the
    /// node itself.
    /// </summary>
    static T Add<T>(GameObject parent, string name, bool active = true) where T : Component, new()
    {
        return Node(parent, name, active).AddComponent<T>();
    }

    /// <summary>
    /// Walks a slash-separated path one child at a time, reusing a direct child of that name or
    /// creating an active one. Calling it again with a path that shares a prefix, such as
    /// Dialoug/Quality after Dialoug/Other Buttons, reuses the same Dialoug node.
    /// </summary>
    static GameObject Path(GameObject parent, string path)
    {
        foreach (string part in path.Split('/'))
        {
            // transform.Find with a single name only looks among direct children, so each step
            // goes one level deeper.
            parent = parent.transform.Find(part)?.gameObject ?? Node(parent, part);
        }
        return parent;
    }

    /// <summary>
    /// The sprite carries only its name; no image data is set.
    /// </summary>
    static Sprite Art(string name) { return new Sprite { name = name }; }

    static AudioClip Clip(string name) { return new AudioClip { name = name }; }

    // Level buttons: child 0 of each is its lock.
    static GameObject[] LevelButtons(GameObject screen, int count)
    {
        GameObject[] buttons = new GameObject[count];
        for (int i = 0; i < count; i++)
        {
            // Index i holds the button named Level i+1, so buttons[0] is Level 1, and its Lock
            // child is made first so it sits at child 0.
            buttons[i] = Node(screen, "Level " + (i + 1));
            Node(buttons[i], "Lock");
        }
        return buttons;
    }

    /// <summary>
    /// Serves both modes: the handler is a RobotSelectionHandler or its CharacterHalloweenSel
    /// subclass. Six characters match the six entries of xpMarks and robotKeys, which SwitchButtons
    /// indexes by the same number.
    /// </summary>
    static void CharacterScreen(RobotSelectionHandler handler, GameObject screen, Menus_Script_Handler menu)
    {
        handler.characters = new GameObject[6];
        for (int i = 0; i < 6; i++)
        {
            // All characters start hidden; SwitchButtons later shows only the one whose index
            // equals the chosen robot.
            handler.characters[i] = Node(screen, "Character " + i, false);
        }
        GameObject bg = Node(screen, "Bg");
        handler.lockedButton = Node(bg, "Locked");
        handler.selectButton = Node(bg, "Select");
        handler.unlockAllButton = Node(bg, "UnlockAll");
        Node(bg, "WatchVideo");
        handler.totalCoinsText = Add<Text>(bg, "Coins");
        // SelectCharacter calls playButton on this menu script.
        handler.menuScript = menu;
    }

    /// <summary>
    /// The story screen and its OK button start hidden, while the Text node inside stays active.
    /// </summary>
    static GameObject Story(GameObject canvas, string name, string text)
    {
        GameObject story = Node(canvas, name, false);
        LetterTyping typing = Node(story, "Text").AddComponent<LetterTyping>();
        // LetterTyping writes into a Text on its own object.
        typing.MyText = typing.gameObject.AddComponent<Text>();
        typing.GameStoryString = text;
        typing.Ok = Node(story, "OK", false);
        return story;
    }

    public static void MainMenu()
    {
        // The sound object is a root, so DontDestroyOnLoad in its Awake can keep it. When MainMenu
        // is built again, the new copy finds the kept instance and destroys itself.
        GameObject sound = Node(null, "SoundManager");
        SoundManager_Script sm = sound.AddComponent<SoundManager_Script>();
        sm.mmSound = Clip("menu music");
        sm.gpSound = Clip("gameplay music");
        sm.levelComplete = Clip("level complete");
        sm.levelFail = Clip("level fail");
        sm.click = Clip("click");
        // Three separate AudioSources let music, results and clicks play at once, since each
        // method swaps the clip of only its own source.
        sm.music = sound.AddComponent<AudioSource>();
        sm.effects = sound.AddComponent<AudioSource>();
        sm.clicks = sound.AddComponent<AudioSource>();
        sound.AddComponent<AudioListener>();

        GameObject canvas = Node(null, "Canvas");
        // The menu handler sits on its own root object, not under the Canvas.
        Menus_Script_Handler m = Node(null, "Menu").AddComponent<Menus_Script_Handler>();

        m.main_menu_screen = Node(canvas, "Main Menu");
        GameObject buttons = Path(m.main_menu_screen, "MM_Buttons");
        m.PlayButton = Node(buttons, "Play");
        Node(buttons, "Settings_Button");
        Node(buttons, "More Apps");
        m.RemoveAdsButton = Node(buttons, "Remove Ads");
        m.EnergyFiller = Add<Image>(m.main_menu_screen, "Energy");
        m.TotalCoinsText = Add<Text>(m.main_menu_screen, "Coins");
        // The coin counter gets a reference to the very Text it is attached to.
        m.TotalCoinsText.gameObject.AddComponent<TotalCoinshandler>().totalCoinsText = m.TotalCoinsText;
        // Both calls name Halloween Mode, so the second Path reuses the first node and the Lock
        // and Unlock Notice become siblings.
        m.LockImageMode = Node(Path(m.main_menu_screen, "Halloween Mode"), "Lock");
        m.ModeUnlockText = Node(Path(m.main_menu_screen, "Halloween Mode"), "Unlock Notice", false);
        m.loadingScreenObject = Node(canvas, "Loading", false);
        m.Env = Node(null, "Environment", false);

        m.level_selection = Node(canvas, "Level Selection", false);
        m.unlockAllButton = Node(m.level_selection, "Unlock All");
        m.rewardedAdsButton = Node(m.level_selection, "Watch Vid to Unlock");
        m.UnlockEveryThingDialogue = Node(m.level_selection, "Unlock Everything Dialogue");
        // Six normal level buttons and ten Halloween ones, the same counts GamePlay uses for its
        // levels.
        m.level = LevelButtons(Path(m.level_selection, "Levels"), 6);
        m.level_selectionHalloween = Node(canvas, "Level Selection Halloween", false);
        m.unlockAllButtonHalloween = Node(m.level_selectionHalloween, "Unlock All");
        m.rewardedAdsButtonHalloween = Node(m.level_selectionHalloween, "Watch Vid to Unlock");
        m.unlockalllevelsHalloweenDialogue = Node(m.level_selectionHalloween, "Unlock All Levels Dialogue");
        m.levelHalloween = LevelButtons(Path(m.level_selectionHalloween, "Levels"), 10);
        // Eleven entries: 0 at index 0, then 150 rising by 50 up to 600 at index 10.
        m.LevelCompleteReward = new int[] { 0, 150, 200, 250, 300, 350, 400, 450, 500, 550, 600 };

        m.aboutUs_Dialoug = Node(canvas, "About Us", false);
        m.aboutUs_text = "A shooter of missions on an unknown island, and a Halloween mode.";
        m.aboutUs_Text_UI = Add<Text>(m.aboutUs_Dialoug, "Text");
        m.aboutUsDialoug_InteractiveButtons = new GameObject[] { Node(m.aboutUs_Dialoug, "Facebook"), Node(m.aboutUs_Dialoug, "YouTube"), Node(m.aboutUs_Dialoug, "Twitter") };
        m.fb_Link = "https://example.com/facebook";
        m.youTube_Link = "https://example.com/youtube";
        m.gPlus_Link = "https://example.com/gplus";
        m.twitterLink = "https://example.com/twitter";
        m.currentPrivacyLink = "https://example.com/privacy";

        m.settings_Dialoug = Node(canvas, "Settings", false);
        // Creates Dialoug and Other Buttons. The Sounds Settings and Quality paths below reuse the
        // same Dialoug node.
        GameObject other = Path(m.settings_Dialoug, "Dialoug/Other Buttons");
        Node(other, "Rate Us");
        Node(other, "Remove_Ads");
        Node(other, "Privacy_Policy");
        Path(m.settings_Dialoug, "Dialoug/Sounds Settings").transform.localPosition = new Vector3(100, 0, 0);
        GameObject quality = Path(m.settings_Dialoug, "Dialoug/Quality");
        m.lowButton = Add<Image>(quality, "Low");
        m.mediumButton = Add<Image>(quality, "Medium");
        m.highButton = Add<Image>(quality, "High");
        // Each quality button has an on sprite and an off sprite; only their names are set.
        m.lowButton_ON = Art("low on");
        m.lowButton_OFF = Art("low off");
        m.mediumButton_ON = Art("medium on");
        m.mediumButton_OFF = Art("medium off");
        m.highButton_ON = Art("high on");
        m.highButton_OFF = Art("high off");

        m.EnergyFillerDialogue = Node(canvas, "Energy Dialogue", false);
        // The result is dropped; the call only builds the BG/Dialogue/WatchVideo chain.
        Path(m.EnergyFillerDialogue, "BG/Dialogue/WatchVideo");
        m.GetsomeCoins = Node(canvas, "Get Some Coins", false);
        m.EnergyFull = Node(canvas, "Energy Full", false);
        m.EnergyFilledPopup = Node(canvas, "Energy Filled", false);

        m.robotSelection = Node(canvas, "Robot Selection", false);
        // The unlock dialogue is active but sits under a hidden screen, so it shows only when the
        // screen itself is shown.
        m.unlockAllCharsDialogue = Node(m.robotSelection, "Unlock All Chars Dialogue");
        CharacterScreen(Node(null, "Robots").AddComponent<RobotSelectionHandler>(), m.robotSelection, m);
        m.robotSelectionHaloloween = Node(canvas, "Robot Selection Halloween", false);
        m.unlockAllCharsDialogueHalloween = Node(m.robotSelectionHaloloween, "Unlock All Chars Dialogue");
        // The Halloween subclass's Awake replaces the robot keys and the character key, while the
        // layout stays the same as the normal screen.
        CharacterScreen(Node(null, "Robots Halloween").AddComponent<CharacterHalloweenSel>(), m.robotSelectionHaloloween, m);

        m.GameStoryObject = Story(canvas, "Story", "Parachute onto the unknown lsland where the fight for survival begins. Explore the battleground using map, loot, survive, and shoot to defeat your rivals.");
        m.GameStoryObjectHorror = Story(canvas, "Story Halloween", "Its survival fight of evil forces with the mission to complete the skeleton of ancient devil for his resurrection!");

        // The store: its cards, the warning and the balances.
        StoreHandlerScript store = Node(canvas, "Store", false).AddComponent<StoreHandlerScript>();
        GameObject dialogue = Node(store.gameObject, "Dialogue");
        dialogue.AddComponent<ScrollRect>();
        GameObject cards = Node(dialogue, "Cards");
        // The trailing space in "Unlock Everything " is part of the name, and the Find below must
        // use the same string to find the card.
        foreach (string card in new[] { "1200", "Double damage", "God Mode", "Unlock All Levels", "Unlock All Levels Halloween", "Remove Ads", "Unlock All Chars", "Unlock All Chars Halloween", "Unlock Everything ", "2500", "3700", "5300", "6500", "Unlock All Weapons", "Double Health" })
        {
            // Every card gets a Button, so the store can read one back from any card with
            // GetComponent.
            Add<Button>(cards, card);
        }
        store.menuScript = m;
        store.priceOfHealth = 1000;
        store.priceOfGernades = 500;
        // Find returns the direct child of that exact name, here one of the cards made in the loop
        // above.
        store.DoubleHealthBtn = cards.transform.Find("Double Health").gameObject;
        store.unlockAllLevels = cards.transform.Find("Unlock All Levels").GetComponent<Button>();
        store.unlockAllWeapons = cards.transform.Find("Unlock All Weapons").GetComponent<Button>();
        store.unlockEverything = cards.transform.Find("Unlock Everything ").GetComponent<Button>();
        store.removeAds = cards.transform.Find("Remove Ads").GetComponent<Button>();
        store.TextDialogue = Node(store.gameObject, "Warning", false);
        store.WarningText = Add<Text>(store.TextDialogue, "Text");
        store.cashText = Add<Text>(store.gameObject, "Cash");
        store.gernadeText = Add<Text>(store.gameObject, "Grenades");

        InAppsPreferencesHandler inApps = Node(null, "InApps").AddComponent<InAppsPreferencesHandler>();
        // The in-app handler holds three of the same card objects the store uses, so both scripts
        // act on shared objects.
        inApps.StoreButtons = new GameObject[] { cards.transform.Find("God Mode").gameObject, cards.transform.Find("Double damage").gameObject, cards.transform.Find("Unlock All Levels").gameObject };

        // The weapon screen: six weapons on one stand, their names, price and buttons.
        WeaponSelectionScript weapons = Node(canvas, "Weapons", false).AddComponent<WeaponSelectionScript>();
        m.WeaponSelection = weapons.gameObject;
        weapons.menuScript = m;
        // The stand and the dialogue start hidden. Weapon i and Name i are made in the same pass,
        // so one index pairs each weapon with its name.
        GameObject stand = Node(weapons.gameObject, "Stand", false);
        weapons._dialogue = Node(weapons.gameObject, "Dialogue", false);
        weapons._weapons = new GameObject[6];
        weapons._weaponNames = new GameObject[6];
        for (int i = 0; i < 6; i++)
        {
            weapons._weapons[i] = Node(stand, "Weapon " + i, false);
            weapons._weaponNames[i] = Node(weapons._dialogue, "Name " + i, false);
        }
        weapons.PriceText = Add<Text>(weapons._dialogue, "Price");
        weapons.TotalCashText = Add<Text>(weapons._dialogue, "Cash");
        weapons._lockedImage = Node(weapons._dialogue, "Locked");
        weapons._buyImage = Node(weapons._dialogue, "Buy");
        weapons._selectImage = Node(weapons._dialogue, "Select");
        weapons._unlockAllWeapons = Node(weapons._dialogue, "Unlock All");
        weapons._notEnoughCoins = Node(weapons.gameObject, "Not Enough Coins", false);
        // The weapon screen reuses the menu's loading screen rather than building its own.
        weapons._loadingObject = m.loadingScreenObject;
        // The weapon screen opens the store through this shared object.
        weapons._storeDialogue = store.gameObject;
    }

    public static void GamePlay(bool halloween)
    {
        // This count sizes the objective arrays, the skeleton parts and the level table below.
        int levels = halloween ? 10 : 6;
        GameObject canvas = Node(null, "Canvas");
        Gameplay_Script_Handler g = Node(null, "GamePlay").AddComponent<Gameplay_Script_Handler>();
        g.HalloweenMode = halloween;

        g.objectiveTexts = new string[levels];
        g.objectiveTextsPart2 = new string[levels];
        g.ImagePart1 = new Sprite[levels];
        g.ImagePart2 = new Sprite[levels];
        // Entry i carries the texts and images of level i+1, so level 1 uses index 0.
        for (int i = 0; i < levels; i++)
        {
            g.objectiveTexts[i] = "Objective " + (i + 1);
            g.objectiveTextsPart2[i] = "Objective " + (i + 1) + " details";
            g.ImagePart1[i] = Art("objective image " + (i + 1));
            g.ImagePart2[i] = Art("objective icon " + (i + 1));
        }
        // Both modes get the same five fail texts.
        g.FailTexts = new string[] { "Mission failed", "You were defeated", "Try again", "Out of time", "The enemy won" };

        g.objective_dailoug = Node(canvas, "Objectives", false);
        g.objectives = Add<Text>(g.objective_dailoug, "Text");
        g.objectivesPart2 = Add<Text>(g.objective_dailoug, "Text 2");
        g.imageobj = Add<Image>(g.objective_dailoug, "Image");
        g.imageobj2 = Add<Image>(g.objective_dailoug, "Image 2");

        GameObject hud = Node(canvas, "HUD");
        GameObject controls = Node(hud, "Controls");
        g.gp_1 = Node(controls, "Move");
        g.gp_2 = Node(controls, "Fire");
        g.gp_3 = Node(controls, "Weapons");
        // The change button is a child of the Weapons control, so it hides whenever gp_3 is
        // hidden.
        g.WeaponChangeButton = Node(g.gp_3, "Change");
        g.TargetsKilled = Add<Text>(hud, "Kills");
        g.MiniMap = Node(hud, "MiniMap", false);
        g.CrossHair = Node(hud, "CrossHair");
        g.GPEnergyBar = Add<Image>(hud, "Energy");
        g.PickupCounter = Node(hud, "Pickups", false);
        g.PickupCounter.AddComponent<Animation>();
        // The count text gets no field; it sits at PickupCounter/Panel/Count.
        Add<Text>(Node(g.PickupCounter, "Panel"), "Count");
        g.GetAmmosButton1 = Node(hud, "Ammo 1", false);
        g.GetAmmosButton2 = Node(hud, "Ammo 2", false);
        // This one HUD text is handed to every level's timer, so all the levels write to the same
        // text.
        Text timerText = Add<Text>(hud, "Timer");

        g.loadingScreenObject = Node(canvas, "Loading", false);
        g.pause_dailoug = Node(canvas, "Pause", false);
        g.PauseTextBox = Add<Text>(g.pause_dailoug, "Text");
        g.PauseTextPart2 = Add<Text>(g.pause_dailoug, "Text 2");
        g.ImageObjPause = Add<Image>(g.pause_dailoug, "Image");

        g.level_fail = Node(canvas, "Level Fail", false);
        g.FailTextBox = Add<Text>(g.level_fail, "Text");
        g.LevelFailEnergyBar = Add<Image>(g.level_fail, "Energy");
        g.InappLevelFail = Node(g.level_fail, "LevelFailInapps (1)", false);
        // Both buttons go under the same BG node, because the second Path call reuses it.
        g.GodMode = Add<Button>(Path(g.InappLevelFail, "BG"), "GodMode").gameObject;
        g.DoubleDamage = Add<Button>(Path(g.InappLevelFail, "BG"), "DoubleDamage").gameObject;

        g.level_complete = Node(canvas, "Level Complete", false);
        GameObject completed = Node(g.level_complete, "completed bg");
        Node(completed, "Double Reward");
        g.Xptext = Add<Text>(completed, "XP");
        g.XpNewText = Add<Text>(completed, "New XP");
        g.LevelCompleteEnergyBar = Add<Image>(completed, "Energy");

        g.LevelTaskDialogue = Node(canvas, "Task", false);
        Add<Text>(g.LevelTaskDialogue, "Text");
        g.GoToHomeDialogue = Node(canvas, "Go Home", false);
        g.rate_us_dialoug = Node(canvas, "Rate Us", false);

        if (halloween)
        {
            // Only Halloween builds the skeleton, with one hidden part per level, each animated
            // and with an animated Glow child.
            SkeletonImageHandler skeleton = Node(hud, "Skeleton").AddComponent<SkeletonImageHandler>();
            skeleton.SkeletonParts = new GameObject[levels];
            for (int i = 0; i < levels; i++)
            {
                skeleton.SkeletonParts[i] = Node(skeleton.gameObject, "Part " + (i + 1), false);
                skeleton.SkeletonParts[i].AddComponent<Animation>();
                Node(skeleton.SkeletonParts[i], "Glow").AddComponent<Animation>();
            }
        }

        // Slot 0 is unused: levels are numbered from 1.
        g.totalLevels = new GameObject[levels + 1];
        for (int n = 1; n <= levels; n++)
        {
            // last is true only for the highest level: level 6 in normal mode, level 10 in
            // Halloween.
            g.totalLevels[n] = Level(n, halloween, n == levels, timerText);
        }
    }

    /// <summary>
    /// Builds one level as an inactive root with its spawn point, player, weapons, enemies, pickup
    /// and timer.
    /// </summary>
    static GameObject Level(int n, bool halloween, bool last, Text timerText)
    {
        LevelModel level = Node(null, "Level " + n, false).AddComponent<LevelModel>();
        level.playerPos = Node(level.gameObject, "PlayerPos");
        level.playerPos.transform.localPosition = new Vector3(0, 1, -10);
        level.playerPos.transform.eulerAngles = new Vector3(0, 90, 0);
        level.initialHealth = 100;
        level.Environment = Node(level.gameObject, "Environment", false);

        level.MainFPS = Node(level.gameObject, "MainFPS", false);
        level.player = Add<FPSPlayer>(level.MainFPS, "Player");
        // The player is tagged Player.
        level.player.tag = "Player";
        level.player.gameObject.AddComponent<BoxCollider>();
        level.player.levelLoadFadeObj = Node(level.player.gameObject, "Fade");
        level.player.levelLoadFadeObj.AddComponent<LevelLoadFade>();
        PlayerWeapons pw = Add<PlayerWeapons>(level.player.gameObject, "Weapons");
        level.player.weaponObj = pw.gameObject;
        // The weapon holder points back to its player, and the player's weaponObj points to the
        // holder.
        pw.FPSPlayerComponent = level.player;
        pw.weaponOrder = new GameObject[8];
        for (int i = 0; i < 8; i++)
        {
            // Slot 0 holds the grenades, slot 1 the knife, which is always carried.
            WeaponBehavior weapon = Add<WeaponBehavior>(pw.gameObject, "Weapon " + i);
            // Example: i=0 gets 3 ammo and is carried, i=1 gets 30 and is carried, and i=2 to 7
            // get 30 and start not carried.
            weapon.ammo = i == 0 ? 3 : 30;
            weapon.haveWeapon = i <= 1;
            pw.weaponOrder[i] = weapon.gameObject;
        }
        GernadeCountHandler grenades = Add<GernadeCountHandler>(level.player.gameObject, "Grenades");
        grenades.gameObject.AddComponent<Text>();
        // The counter reads the slot-0 weapon, the same slot GernadesIndex names below.
        grenades.Ref = pw.weaponOrder[0].GetComponent<WeaponBehavior>();

        LevelModel.Weapons[] first = { LevelModel.Weapons.M1911, LevelModel.Weapons.M1911, LevelModel.Weapons.Shotgun, LevelModel.Weapons.MP5, LevelModel.Weapons.Sniper, LevelModel.Weapons.M4 };
        // Normal level n takes first[n-1], so levels 1 and 2 start with the M1911 and level 6 with
        // the M4. The ternary never indexes the six-entry table in Halloween, where n reaches 10.
        level.FirstWeapon = halloween ? LevelModel.Weapons.AK47 : first[n - 1];
        // Only normal level 5 is a sniper level and only level 6 has the machine gun; both indexes
        // lie within the eight weapon slots.
        level.isSniperlevel = !halloween && n == 5;
        level.SniperIndex = 7;
        level.haveMachiingun = !halloween && n == 6;
        level.MGIndex = 6;
        level.GernadesIndex = 0;

        level.charachters = new GameObject[6];
        for (int i = 0; i < 6; i++)
        {
            // Path reuses one Characters node, so all six characters end up as its children.
            level.charachters[i] = Node(Path(level.gameObject, "Characters"), "Character " + i);
        }

        level.Enemies = Node(level.gameObject, "Enemies", false);
        level.TotalNoEnemies = 3;
        // Three enemies named Enemy 1 to Enemy 3, placed at z 1 to 3, each with one waypoint and a
        // trigger collider.
        for (int i = 1; i <= level.TotalNoEnemies; i++)
        {
            GameObject enemy = Node(level.Enemies, "Enemy " + i);
            enemy.transform.localPosition = new Vector3(2, 0, i);
            enemy.AddComponent<AI>();
            enemy.AddComponent<navMove>().waypoints = new Vector3[] { new Vector3(2, 0, 20) };
            enemy.AddComponent<UnityEngine.AI.NavMeshAgent>();
            enemy.AddComponent<Rigidbody>();
            enemy.AddComponent<BoxCollider>().isTrigger = true;
        }

        // The item shown once every enemy is down: bones, the map or the case.
        string pickupName = halloween ? "BoneCollector" : n == 3 ? "map" : "case";
        // The pickup starts hidden and carries a trigger collider and a map marker.
        MapAndBriefCaseHandler pickup = Add<MapAndBriefCaseHandler>(level.gameObject, pickupName, false);
        pickup.gameObject.AddComponent<MapMarker>();
        pickup.gameObject.AddComponent<BoxCollider>().isTrigger = true;
        pickup.gameObject.AddComponent<MeshRenderer>();
        pickup.ArrowBrief = Node(level.gameObject, "Arrow Brief");
        pickup.ArrowMap = Node(level.gameObject, "Arrow Map");
        level.PickupItemAfterKillingEnemies = pickup.gameObject;
        level.CutsceneSkeleton = Node(level.gameObject, "Skeleton Cutscene", false);

        // Each level has its own timer, all wired to the shared HUD text passed in.
        TimeScript timer = Add<TimeScript>(level.gameObject, "Timer");
        timer.TimerText = timerText;
        timer.TimerObj = timerText.gameObject;
        timer.TimerVal = 300;
        timer.mm_ss = true;

        // Only normal level 2 gets the eight props, which share one Props parent and one pickup
        // AudioSource.
        if (!halloween && n == 2)
        {
            AudioSource pickupSound = Add<AudioSource>(level.gameObject, "Pickup Sound");
            pickupSound.clip = Clip("pickup");
            for (int i = 1; i <= 8; i++)
            {
                Level2Props prop = Add<Level2Props>(Path(level.gameObject, "Props"), "Prop " + i);
                prop.gameObject.AddComponent<MapMarker>();
                prop.gameObject.AddComponent<BoxCollider>().isTrigger = true;
                // The props get the object holding the pickup AudioSource, not the
                // SoundManager_Script.
                prop.SoundManager = pickupSound.gameObject;
            }
        }

        // The last normal level opens with a parachute drop: a plane on a spline, then the landing.
        if (!halloween && last)
        {
            level.hasCutScene = true;
            level.cutSceneObj = Node(level.gameObject, "Cut Scene", false);
            splineMove plane = Add<splineMove>(level.cutSceneObj, "Plane");
            // The plane flies from one point to another 40 units away along z, both at a height of
            // 50.
            plane.waypoints = new Vector3[] { new Vector3(0, 50, 0), new Vector3(0, 50, 40) };
            plane.gameObject.AddComponent<CameraInputDemo>();
            level.LandSceneObj = Node(level.gameObject, "Land Scene");
            EventCollisionTrigger ground = Add<EventCollisionTrigger>(level.LandSceneObj, "Ground");
            ground.gameObject.AddComponent<BoxCollider>().isTrigger = true;
            ground.myEvent = new UnityEvent();
            // The landing trigger's event calls the level's OnReachedGround.
            ground.myEvent.AddListener(level.OnReachedGround);
        }
        return level.gameObject;
    }
}

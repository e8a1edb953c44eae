// The host's part of the engine: builds each scene of the game the way Unity would load it
// (shared/SCENES.md). Art is blank: a sprite is only a size. Buttons are bound to the handlers
// a Unity scene would bind them to.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using CyteNo.Identity;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Scenes
{
    // The development credentials the identity server stand-in is started with.
    public static string ApiKey = "dev-api-key", ApiSecret = "dev-api-secret", CryptoKey = "dev-crypto-key";

    // The animation events the scenes' clips send: the lightning's flash calls the thunder.
    public static readonly string[] AnimationEvents = { "playThunderSoundEffect" };

    /// <summary>
    /// Scene names are registered from this array and music track names are built from it.
    /// LevelSelection and LevelInfo assume exactly five levels named "level" + number.
    /// </summary>
    public static readonly string[] Levels = { "level1", "level2", "level3", "level4", "level5" };

    /// <summary>
    /// Loaded into SoundManager in this order. "thunder" must stay here for the level 5 lightning,
    /// which names it.
    /// </summary>
    static readonly string[] Sounds = { "chomp", "bad", "coin", "coins", "bomb", "confetti", "poison", "whoosh", "yay", "creak",
        "stapler", "woodpecker", "car", "dust_bunny", "marble", "mouse", "spider", "top", "wire_long", "wire_short", "thunder" };

    // name, description, target, secret
    static readonly (string, string, float, bool)[] AchievementTable = {
        ("Everyone gets a ribbon", "Play the game once", 1, false), ("Change of pace", "Play on Normal, Hard and Insane", 1, false),
        ("Confidence booster", "Drink an energy drink", 1, false), ("Caffeine addiction", "Drink 15 energy drinks in one run", 1, false),
        ("Explosive Personality", "Eat 12 bombs in one run", 1, false), ("Saw dust for days", "Eat 300 saw dust in one run", 1, false),
        ("Pocket change", "Eat 2 coins in the Office", 1, false), ("Millionaire", "Eat 7 coins on the Floorboards", 1, false),
        ("I believe you have my stapler?", "Let 10 staples go by", 1, false), ("Just right", "Die with exactly 20 wood blocks eaten", 1, true),
        ("Organized ordinance", "Die with exactly 6 bombs eaten", 1, true), ("Half minute", "Last 30 seconds", 1, false),
        ("Harder than you think", "Last 90 seconds", 1, false), ("Are you still there?", "Eat nothing for 20 seconds", 1, false),
        ("The One", "Eat nothing for 80 seconds", 1, true), ("Two minutes to win it", "Last 2 minutes on Normal", 1, false),
        ("Clock watcher", "Last 90 seconds on Hard", 1, false), ("Warning: experts only", "Last 50 seconds on Insane", 1, false),
        ("Winning streak", "Last 30 seconds in three runs in a row", 3, false), ("One minute wonder", "Die at exactly one minute", 1, true),
        ("Without skipping a beat", "2,000 points without missing a wood block", 1, false), ("Garbage disposal", "20,000 points without missing a wood block", 1, false),
        ("That much poison can't be good for you", "Fall to -5,000 points", 1, true), ("Either very impressive or really embarrasing", "Fall to -20,000 points", 1, true),
        ("Getting better", "Reach 10,000 points", 1, false), ("Impressive, but don't let it go to your head", "Reach 50,000 points", 1, false),
        ("Pacifist", "30,000 points without a bomb", 1, false), ("Survivalist", "80,000 points without a bomb", 1, false),
        ("Only wood blocks for me", "1,000 points from wood blocks only", 1, false), ("Minimalist", "15,000 points from wood blocks only", 1, false),
        ("Nothing but saw dust", "3,000 points from saw dust only", 1, false), ("Saw dust with a side of saw dust", "6,000 points from saw dust only", 1, false),
        ("Gold rush", "6,000 points from coins only", 1, false), ("Who let the bombs out?", "1,000 points from bombs only in the Office", 1, false),
        ("All you need is bombs", "3,000 points from bombs only in the Toy Room", 1, false), ("Liquid diet", "3,000 points from energy drinks only on the Tree", 1, false),
        ("You call that a nightmare?", "100,000 points in the Nightmare", 1, false), ("Simple but hard", "80,000 points on Normal", 1, false),
        ("Points collector", "60,000 points on Hard", 1, false), ("Make it rain... points", "40,000 points on Insane", 1, false),
        ("Jack of all trades", "10,000 points with touch and with tilt controls", 2, false), ("Hard fought run", "100,000 points after 10 poisons", 1, false),
        ("No room for error", "Die at 25,000 points or more in three runs in a row", 3, false), ("Good timing", "Die at exactly 50,000 points", 1, true),
        ("Frogs make it look easy", "Get hit by a car", 1, false), ("Ramming speed", "Die during an energy boost", 1, false),
        ("And I'm taking you with me", "Die while poisoned", 1, false), ("Tell my mom I love her", "Blow up enemies during an energy boost", 1, false),
        ("Tour of Duty", "Die to 10 different enemies", 10, false),
    };

    public static void Register()
    {
        Engine.RegisterScene("splash", Splash);
        Engine.RegisterScene("mainMenu", MainMenu);
        Engine.RegisterScene("levelSelection", LevelSelection);
        Engine.RegisterScene("levelInfo", LevelInfo);
        for (int i = 0; i < Levels.Length; i++)
        {
            // Copied into a local declared inside the loop so each lambda keeps its own number. A
            // C# for variable is shared across iterations, so capturing i would make every level
            // scene call Level(6) once the loop ends.
            int level = i + 1;
            Engine.RegisterScene(Levels[i], () => Level(level));
        }
        Engine.RegisterScene("gameOver", GameOver);
        Engine.RegisterScene("achievements", AchievementsScene);
        Engine.RegisterScene("credits", Credits);
        Engine.RegisterScene("win", Win);
    }

    // ---- helpers ----

    static GameObject Obj(string name, GameObject parent = null, bool active = true, string tag = "Untagged")
    {
        var go = new GameObject(name) { tag = tag };
        if (parent != null) go.transform.SetParent(parent.transform);
        // Deactivated only after parenting, so an inactive object still keeps its place in the
        // hierarchy.
        if (!active) go.SetActive(false);
        return go;
    }

    static T Add<T>(GameObject go, Action<T> init = null) where T : Component
    {
        var c = go.AddComponent<T>();
        init?.Invoke(c);
        return c;
    }

    static Text Label(string name, string text, GameObject parent, bool active = true)
    {
        return Add<Text>(Obj(name, parent, active), t => t.text = text);
    }

    static GameObject Button(string name, string label, GameObject parent, UnityAction onClick, bool active = true)
    {
        var go = Obj(name, parent, active);
        Add<Image>(go);
        Add<Button>(go).onClick.AddListener(onClick);
        Label("Text", label, go);
        return go;
    }

    static Slider SliderObject(string name, float min, float max, GameObject parent)
    {
        var go = Obj(name, parent);
        var fill = Obj("Fill", Obj("Fill Area", go));
        Add<Image>(fill);
        return Add<Slider>(go, s => { s.minValue = min; s.maxValue = max; });
    }

    static void Set(object target, string field, object value)
    {
        // Reaches public and non-public instance fields by name. If no such field exists, GetField
        // returns null and the call throws NullReferenceException, so every name passed in must
        // match a field on the target's type.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
    }

    /// <summary>A blank sprite object: SpriteRenderer of the given size, and a trigger box when asked.</summary>
    static GameObject Sprite(string name, float width, float height, GameObject parent = null, string tag = "Untagged", bool collider = false)
    {
        var go = Obj(name, parent, true, tag);
        Add<SpriteRenderer>(go, r => r.sprite = new Sprite(name, width, height));
        // The trigger box matches the sprite's width and height.
        if (collider) Add<Collider2D>(go, c => c.size = new Vector2(width, height));
        return go;
    }

    /// <summary>A prefab kept out of the scene, with a first child (effects rotate it) and the given scripts.</summary>
    static GameObject Prefab(string name, string tag, float size, params Type[] scripts)
    {
        // Only Item, Enemy and Player prefabs get a trigger box. Gauge and Untagged prefabs, such
        // as the indicators and effects, have none.
        var go = Sprite(name, size, size, null, tag, tag == "Item" || tag == "Enemy" || tag == "Player");
        // Created before any script or other child, so "Art" is always child 0. The White Cape
        // added later to the termite comes after it.
        Obj("Art", go);
        foreach (var type in scripts)
        {
            // The Animator is added just before EnemyTermite or Coin, so it is already on the
            // object when that script is added.
            if (type == typeof(EnemyTermite) || type == typeof(Coin)) go.AddComponent<Animator>();
            go.AddComponent(type);
        }
        return Engine.Prefab(go);
    }

    static GameObject Effect(string name, params Type[] scripts) { return Prefab(name, "Untagged", 0.5f, scripts); }

    static void Common()
    {
        var music = Obj("MusicManager");
        Add<AudioSource>(music);
        var names = new List<string> { "mainMenu", "gameOver" };
        // 5 levels times 3 difficulties gives 15 names, e.g. "level3-Hard", after the two menu
        // tracks.
        foreach (var level in Levels) foreach (var difficulty in new[] { "Normal", "Hard", "Insane" }) names.Add(level + "-" + difficulty);
        // The index is counted from the list built above: 0 mainMenu, 1 gameOver, 2–4 level1
        // Normal/Hard/Insane, 5 level2-Normal. So "win" lands between level2-Normal and
        // level2-Hard, and the list grows from 17 to 18 names. Changing Levels or the difficulty
        // order moves which neighbours it sits between.
        names.Insert(6, "win");
        // Each track's clip has the same name as the track.
        Add<MusicManager>(music, m => m.tracks = names.Select(n => new MusicManager.NamedTrack { name = n, track = new AudioClip(n) }).ToArray());
        var effects = Obj("Sound Effects Audio Source");
        Add<AudioSource>(effects);
        Add<FeedbackSoundEffect>(effects);
    }

    static SoundManager SoundsOn(GameObject go)
    {
        return Add<SoundManager>(go, s => s.sounds = Sounds.Select(n => new AudioClip(n)).ToArray());
    }

    static GameObject SceneLoaderObject()
    {
        var go = Obj("SceneLoader");
        var loader = Add<SceneLoader>(go);
        // The loading text and overlay both start inactive.
        Set(loader, "loadingText", Label("Loading Text", "Loading...", go, false));
        var overlay = Obj("Loading Overlay", go, false);
        Set(loader, "loadingOverlay", Add<Image>(overlay));
        return go;
    }

    static AchievementController Achievements(GameObject go)
    {
        // An AchievementController already on the object is reused. AchievementsScene adds one
        // with its list and panel first, so this does not add a second.
        var controller = go.GetComponent<AchievementController>() ?? Add<AchievementController>(go);
        controller.earnedSound = new AudioClip("achievement");
        Add<AchievementManager>(go, m => m.Achievements = AchievementTable.Select((a, i) => new Achievement {
            Name = a.Item1, Description = a.Item2, Target = a.Item3, Secret = a.Item4, SortOrder = i,
            LockedImage = new Sprite("locked", 1, 1), UnlockedImage = new Sprite("unlocked", 1, 1) }).ToList());
        return controller;
    }

    static GameObject FlashPanelPrefab()
    {
        var go = Obj("Flash Panel");
        var panel = Add<FlashPanel>(go);
        panel.background = Add<Image>(go);
        panel.currentMessage = Label("Message", "", go);
        return Engine.Prefab(go);
    }

    static OptionsCanvas OptionsCanvasObject(GameObject parent = null)
    {
        // The options canvas starts inactive.
        var canvas = Obj("Options Canvas", parent, false);
        var options = canvas.AddComponent<OptionsCanvas>();
        options.ControlSchemeLabel = Label("Control Scheme Label", "Control scheme", canvas).gameObject;
        options.ControlSchemeButton = Button("Control Scheme Button", "Touch Controls", canvas, options.ChangeControlScheme);
        // Sensitivity ranges from 1 to 12, and both volumes from 0 to 1.
        SliderObject("Control Sensitivity Slider", 1, 12, canvas);
        SliderObject("Music Volume Slider", 0, 1, canvas);
        SliderObject("Sound Effects Volume Slider", 0, 1, canvas);
        Button("Close Options Button", "Close", canvas, options.CloseOptions);
        return options;
    }

    // ---- scenes ----

    static void Splash()
    {
        Common();
        Add<SplashManager>(Obj("Splash"));
        Label("Splash Text", "Termite", Obj("Canvas"));
    }

    static void MainMenu()
    {
        Common();
        var menuObject = Obj("Main Menu");
        var manager = Add<MainMenuManager>(menuObject);
        var menu = Add<DisplayMainMenu>(menuObject);
        var store = Add<StoreManager>(Obj("Store"));
        Add<PlayerController>(Obj("PlayerController"));
        var canvas = Obj("Canvas");
        Button("StartButton", "Start game", canvas, menu.StartGame);
        // The control scheme is set before StartGame runs.
        Button("StartTouchButton", "Start (touch)", canvas, () => { menu.SetTouchControls(); menu.StartGame(); });
        Button("StartTiltButton", "Start (tilt)", canvas, () => { menu.SetTiltControls(); menu.StartGame(); });
        Button("LeaderboardButton", "Leaderboards", canvas, menu.ShowLeaderboard);
        Button("AchievementsButton", "Achievements", canvas, menu.ShowAchievements);
        Button("CreditsButton", "Credits", canvas, menu.ShowCredits);
        Button("OptionsButton", "Options", canvas, menu.ShowOptions);

        var options = OptionsCanvasObject();
        manager.optionsCanvasObject = options.gameObject;
        options.restorePurchasesButton = Button("Restore Purchases Button", "Restore purchases", options.gameObject, store.RestorePurchases);
        Button("Remove Ads Button", "Remove ads", options.gameObject, store.BuyRemoveAds);
        var form = Add<DisplayNameForm>(options.gameObject);
        form.displayNameInput = Add<InputField>(Obj("Display Name Input", options.gameObject));
        Button("Random Name Button", "Random", options.gameObject, form.RandomName);
        Button("Save Name Button", "Save", options.gameObject, form.SaveName);

        var volume = Obj("Volume Buttons", canvas);
        Add<AudioSource>(volume);
        Add<DisplayVolumeButtons>(volume, v => { v.mute = new Texture2D(); v.full = new Texture2D(); });

        var flash = Obj("Flash Panel", canvas);
        // The background Image sits on the same object as the FlashPanel. Background and message
        // start disabled here, while the level's FlashPanelPrefab leaves both enabled.
        var panel = Add<FlashPanel>(flash, p => p.background = Add<Image>(flash, i => i.enabled = false));
        panel.currentMessage = Label("Message", "", flash);
        panel.currentMessage.enabled = false;
        Add<AuthenticationController>(Obj("AuthenticationController"), a => {
            a.GameApiKey = ApiKey; a.GameApiSecret = ApiSecret; a.CryptoKey = CryptoKey; a.flashPanel = panel; });
    }

    static void LevelSelection()
    {
        Common();
        var go = Obj("Level Selection");
        var display = Add<DisplayLevelSelectionOptions>(go);
        var unlock = Add<ShowUnlockScreen>(go);
        Add<LevelSelectionManager>(go);
        var store = Add<StoreManager>(go);
        Achievements(Obj("AchievementController"));
        display.sceneLoader = SceneLoaderObject().GetComponent<SceneLoader>();

        var difficulty = display.difficultyCanvasObject = Obj("Difficulty Canvas");
        foreach (var name in new[] { "Normal", "Hard", "Insane" }) Button(name + " Button", name, difficulty, () => display.ChooseDifficulty(name));
        Button("Main Menu Button", "Main menu", difficulty, display.GoToMainMenu);

        var levels = display.levelCanvasObject = Obj("Level Canvas");
        // Slot 0 stays null because level 1 is never bought. The loop below skips level 1 before
        // reading buy[i - 1], so level i maps to slot i - 1.
        UnityAction[] buy = { null, store.BuyLevel2, store.BuyLevel3, store.BuyLevel4, store.BuyLevel5 };
        for (int i = 1; i <= 5; i++)
        {
            // Declared inside the loop body so each button's lambda captures its own level name
            // rather than the shared loop counter.
            string level = "level" + i;
            // Only level 1's play and help buttons start active. The rest are created inactive.
            var play = Button(level + " Play Button", "Play level " + i, levels, () => display.ChooseLevel(level), i == 1);
            var help = Button(level + " Help Button", "Help level " + i, levels, () => display.ChooseHelp(level), i == 1);
            // Resolves by reflection to fields such as "level3HelpButton" on
            // DisplayLevelSelectionOptions. The field names there and the "level" + i pattern must
            // stay in step.
            Set(display, level + "HelpButton", help);
            if (i == 1) continue;
            Set(display, level + "PlayButton", play);
            // The %d and %s placeholders are left in the label text as written.
            Set(display, level + "BuyButton", Button(level + " Buy Button", "Unlock level " + i + ": %d more achievements, or buy for %s", levels, buy[i - 1]));
        }
        display.allLevelsBuyButton = Button("All Levels Buy Button", "Unlock all levels", levels, store.BuyAllLevels);
        Button("Back Button", "Back", levels, display.GoToDifficultyOptions);

        // One inactive object serves both components' unlockedLevelCanvasObject fields.
        var unlocked = display.unlockedLevelCanvasObject = unlock.unlockedLevelCanvasObject = Obj("Unlocked Level Canvas", null, false);
        unlock.unlockedLevelText = Label("Unlocked Level Text", "", unlocked);
        Button("OK Button", "OK", unlocked, display.CloseUnlockScreen);
    }

    static void LevelInfo()
    {
        Common();
        var go = Obj("Level Info");
        var info = Add<LoadLevelInfo>(go);
        var start = Add<StartLevel>(go);
        var canvas = Obj("Canvas");
        // Index 0 is level 1. All panels start inactive.
        info.goodPanels = Enumerable.Range(1, 5).Select(i => Label("Level " + i + " Good Panel", "Level " + i + ": eat wood, saw dust, coins, bombs and energy drinks", canvas, false).gameObject).ToArray();
        info.badPanels = Enumerable.Range(1, 5).Select(i => Label("Level " + i + " Bad Panel", "Level " + i + ": avoid the enemies and poison", canvas, false).gameObject).ToArray();
        Button("Start Button", "Start", canvas, start.startLevel);
        SceneLoaderObject();
    }

    // Each level's spawners: (spawner, prefab name, tag, scripts on the prefab)
    static readonly Type[] Falling = { typeof(MoveObjectDownward), typeof(DestroyMissedObject), typeof(TintPoisonedObjects) };
    static (Type, string, string, Type[])[] LevelSpawners(int level)
    {
        var items = new List<(Type, string, string, Type[])> {
            (typeof(CreateWoodBlocks), "WoodBlock", "Item", Falling),
            (typeof(CreateSawDust), "Sawdust", "Item", Falling),
            (typeof(CreatePoison), "Poison", "Item", Falling),
        };
        // Extra scripts come first and the falling scripts after, and Prefab adds them in that
        // order. For example, With(typeof(Coin)) gives Coin, MoveObjectDownward,
        // DestroyMissedObject, TintPoisonedObjects.
        Type[] With(params Type[] extra) { return extra.Concat(Falling).ToArray(); }
        // Termite prefabs carry none of the Falling scripts. EnemyTermite in this list makes
        // Prefab add an Animator.
        Type[] Termite = { typeof(EnemyTermite), typeof(MoveEnemyTermite), typeof(DestroyEnemyTermites), typeof(EnemyTermiteHitObject) };
        // A level number outside 1–5 gets only the three common spawners, but Tutorials has no
        // entry for it and Level would throw.
        switch (level)
        {
            case 1:
                items.Add((typeof(CreateEnergys), "EnergyDrink", "Item", Falling));
                items.Add((typeof(CreateKnots), "Knot", "Enemy", Falling));
                items.Add((typeof(CreateBranches), "Branch", "Enemy", With(typeof(TreeBranchHitObject))));
                items.Add((typeof(CreateWoodPeckers), "Woodpecker", "Enemy", With(typeof(WoodPeckerHitObject))));
                items.Add((typeof(CreateEasyEnemyTermites), "EasyEnemyTermite", "Enemy", Termite));
                break;
            case 2:
                items.Add((typeof(CreateCoins), "Coin", "Item", With(typeof(Coin))));
                items.Add((typeof(CreateBombs), "Bomb", "Item", Falling));
                items.Add((typeof(CreatePens), "Pen", "Enemy", Falling));
                items.Add((typeof(CreatePaperClips), "PaperClip", "Enemy", Falling));
                items.Add((typeof(CreateThumbtacks), "Thumbtack", "Enemy", Falling));
                items.Add((typeof(CreateErasers), "Eraser", "Enemy", Falling));
                items.Add((typeof(CreateWires), "Long Wires", "Enemy", With(typeof(PlayWireSoundEffects))));
                items.Add((typeof(CreateMediumEnemyTermites), "MediumEnemyTermite", "Enemy", Termite));
                break;
            case 3:
                items.Add((typeof(CreateBombs), "Bomb", "Item", Falling));
                // Marble uses its own mover and destroyer in place of the Falling scripts.
                items.Add((typeof(CreateMarbles), "Marble", "Enemy", new[] { typeof(Marble), typeof(MoveMarble), typeof(DestroyMissedObject), typeof(PlayMarbleSoundEffects) }));
                items.Add((typeof(CreateTops), "Top", "Enemy", With(typeof(MoveTop), typeof(PlayTopSoundEffects))));
                items.Add((typeof(CreateCars), "Car", "Enemy", With(typeof(Car), typeof(MoveCar), typeof(PlayCarSoundEffects))));
                items.Add((typeof(CreateMediumEnemyTermites), "MediumEnemyTermite", "Enemy", Termite));
                break;
            case 4:
                items.Add((typeof(CreateCoins), "Coin", "Item", With(typeof(Coin))));
                items.Add((typeof(CreateNails), "Nail", "Enemy", Falling));
                items.Add((typeof(CreateScrews), "Screw", "Enemy", Falling));
                items.Add((typeof(CreateGum), "Gum", "Enemy", Falling));
                items.Add((typeof(CreateMice), "Mouse", "Enemy", new[] { typeof(Mouse), typeof(MoveMouse), typeof(DestroyMissedObject), typeof(PlayMouseSoundEffects) }));
                items.Add((typeof(CreateDustBunnies), "DustBunny", "Enemy", With(typeof(MoveDustBunny), typeof(PlayDustBunnySoundEffects))));
                items.Add((typeof(CreateSpiders), "Spider", "Enemy", With(typeof(MoveSpider), typeof(PlaySpiderSoundEffects))));
                items.Add((typeof(CreateHardEnemyTermites), "HardEnemyTermite", "Enemy", Termite));
                break;
            case 5:
                items.Add((typeof(CreateEnergys), "EnergyDrink", "Item", Falling));
                // Staples get no TintPoisonedObjects, unlike the other falling objects.
                items.Add((typeof(CreateStaples), "Staple", "Enemy", new[] { typeof(MoveStaple), typeof(DestroyMissedObject) }));
                items.Add((typeof(CreateSpiders), "Spider", "Enemy", With(typeof(MoveSpider), typeof(PlaySpiderSoundEffects))));
                items.Add((typeof(CreateKnots), "Knot", "Enemy", Falling));
                items.Add((typeof(CreateHardEnemyTermites), "HardEnemyTermite", "Enemy", Termite));
                break;
        }
        return items.ToArray();
    }

    // Background objects that pass behind the play area: (spawner, prefab name, mover)
    static (Type, string, Type)[] LevelBackgroundObjects(int level)
    {
        switch (level)
        {
            case 1: return new[] { (typeof(CreateAirplane1), "Airplane1", typeof(MoveAirplane1)), (typeof(CreateAirplane2), "Airplane2", typeof(MoveAirplane2)),
                (typeof(CreateGeese), "Geese", typeof(MoveAirplane2)), (typeof(CreateBackgroundTermite), "BackgroundTermite", typeof(MoveBackgroundTermite)) };
            case 2: return new[] { (typeof(CreatePaperAirplane), "PaperAirplane", typeof(MovePaperAirplane)) };
            case 3: return new[] { (typeof(CreateRocket), "Rocket", typeof(MoveRocket)) };
            // Levels 4 and 5 have no background objects.
            default: return new (Type, string, Type)[0];
        }
    }

    /// <summary>
    /// Keys must cover every entry of Levels, and every name must be a key of TutorialTexts and a
    /// prefab name from LevelSpawners.
    /// </summary>
    static readonly Dictionary<int, string[]> Tutorials = new Dictionary<int, string[]> {
        { 1, new[] { "WoodBlock", "EnergyDrink", "Knot", "Woodpecker" } }, { 2, new[] { "WoodBlock" } }, { 3, new[] { "WoodBlock" } },
        { 4, new[] { "WoodBlock", "DustBunny", "Spider" } }, { 5, new[] { "WoodBlock", "EnergyDrink", "Spider", "Knot" } },
    };

    static readonly Dictionary<string, string> TutorialTexts = new Dictionary<string, string> {
        { "WoodBlock", "Eat the wood blocks for points!" }, { "EnergyDrink", "Energy drinks boost your points five times!" },
        { "Knot", "Avoid the knots!" }, { "Woodpecker", "Watch out for woodpeckers!" }, { "DustBunny", "Dust bunnies get in your way!" },
        { "Spider", "Spiders chase you!" },
    };

    static void Level(int level)
    {
        Common();
        var camera = Obj("Camera", null, true, "MainCamera");
        camera.transform.position = new Vector3(0, 0, -10);
        // An orthographic size of 5 shows 10 units of height, the same as one background piece.
        Add<Camera>(camera, c => c.orthographicSize = 5);
        Add<ExplosionShakeCamera>(camera);
        Add<MouseShakeCamera>(camera);

        // Background pieces, scrolling up past the camera; level 1 has the tree in the middle.
        for (int i = 0; i < 3; i++)
        {
            var piece = Obj("Background" + (i == 1 ? "2" : i == 0 ? "1" : "3"), null, true, "Background");
            // Pieces sit at y = -9, 0 and 9 and are 10 units tall, so they span -14..-4, -5..5 and
            // 4..14. Each overlaps the next by 1 unit. z = 5 keeps them behind the play objects at
            // z = 0 and the foreground at z = 1.
            piece.transform.position = new Vector3(0, (i - 1) * 9, 5);
            Sprite("Art", level == 1 ? 10 : 18, 10, piece);
            // Background moves at half the global speed. The foreground below keeps the
            // component's default.
            Add<MoveObjectDownward>(piece, m => m.percentGlobalSpeed = 0.5f);
            Add<MoveBackgroundUp>(piece);
            if (i == 1 && level == 1) { Add<Tree>(piece); Add<WindSway>(piece); }
        }
        // Levels 4 and 5 only: two pieces at y = 0 and 9 with z = 1, in front of the background.
        if (level >= 4)
            for (int i = 0; i < 2; i++)
            {
                var piece = Obj("Foreground" + (i + 1), null, true, "Foreground");
                piece.transform.position = new Vector3(0, i * 9, 1);
                Sprite("Art", 18, 10, piece);
                Add<MoveObjectDownward>(piece);
                Add<MoveForegroundUp>(piece);
            }
        if (level == 5)
        {
            // The name must match an entry of Sounds.
            Add<PlayThunderSoundEffect>(Obj("Lightning"), t => { t.thunderSoundEffectName = "thunder"; t.thunderSoundEffectVolume = 1; });
        }

        var stats = Obj("Stats Canvas");
        Label("Points Text", "Score: 0", stats);
        Label("Time Text", "Time: 0.00", stats);
        SliderObject("Cape Progress Bar", 0, 1, stats);
        Add<DisplayStats>(stats);
        Add<FlashPanelController>(Obj("Flash Panel Manager"), f => f.flashPanelPrefab = FlashPanelPrefab());

        var achievements = Obj("AchievementController");
        Achievements(achievements);
        Add<PlayAchievements>(achievements);
        Add<ItemAchievements>(achievements);
        Add<TimeAchievements>(achievements);
        Add<PointAchievements>(achievements);

        // Shared by HitObject's gameOverExplosion and BlowUpEnemies.
        var explosion = Effect("Explosion", typeof(Explosion), typeof(DestroyExplosion), typeof(CreateExplosionMark));
        var termite = Prefab("Termite", "Player", 0.6f, typeof(Termite), typeof(HitObject), typeof(ManageCapes), typeof(Animator),
            typeof(DesktopUserInput), typeof(MobileUserInput), typeof(MoveTermite));
        // Added after Prefab made "Art", so the cape is child 1.
        Sprite("White Cape", 0.6f, 0.6f, termite);
        var hit = termite.GetComponent<HitObject>();
        // Every public GameObject field of HitObject gets its own effect prefab named after the
        // field. The exception is gameOverExplosion, which reuses the same explosion prefab
        // BlowUpEnemies gets. A new GameObject field on HitObject is filled here without further
        // code.
        foreach (var f in typeof(HitObject).GetFields().Where(f => f.FieldType == typeof(GameObject)))
            f.SetValue(hit, f.Name == "gameOverExplosion" ? explosion : Effect(f.Name));
        hit.gameOverClip = new AudioClip("gameOver");
        var capes = termite.GetComponent<ManageCapes>();
        foreach (var f in typeof(ManageCapes).GetFields().Where(f => f.FieldType == typeof(GameObject))) f.SetValue(capes, Effect(f.Name));

        var pause = Obj("Pause Canvas", null, false);
        var pauseCanvas = Add<PauseCanvas>(pause);
        Button("Resume Button", "Resume", pause, pauseCanvas.UnpauseGame);
        Button("Options Button", "Options", pause, pauseCanvas.OpenOptions);
        Button("Restart Button", "Restart", pause, pauseCanvas.RestartLevel);
        Button("Main Menu Button", "Main menu", pause, pauseCanvas.GoToMainMenu);
        var options = OptionsCanvasObject();
        // Here the field gets an object with no Image, Button or handler, while the main menu
        // wires it to StoreManager.RestorePurchases.
        options.restorePurchasesButton = Obj("Restore Purchases Button", options.gameObject);

        var manager = Obj("GameManager");
        Add<GameManager>(manager, g => {
            g.termite = termite; g.pauseCanvasObject = pause; g.optionsCanvasObject = options.gameObject; g.verticalOrientation = true;
            g.explosionMarkPrefab = Effect("ExplosionMark");
        });
        SoundsOn(manager);
        Add<BlowUpEnemies>(manager, b => { b.explosionPrefab = explosion; b.confettiPrefab = Effect("Confetti", typeof(ParticleSystem)); });
        // Tagged "Gauge", so the indicator gets no collider.
        Add<PoisonTermite>(manager, p => p.poisonIndicatorObject = Prefab("PoisonIndicator", "Gauge", 1, typeof(FollowCamera)));
        Add<GiveEnergyBoost>(manager, g => {
            g.energyIndicatorObject = Prefab("EnergyIndicator", "Gauge", 1, typeof(FollowCamera)); g.pointMultiplierEffect = Effect("PointMultiplier"); });
        Add<IncreaseDifficulty>(manager);
        Add<IncreaseTotalTime>(manager);
        Add<IncreaseMaxEnemyTermiteAmount>(manager);
        Add<OpenPauseMenu>(manager);
        if (level == 5) Add<DarkenLevel>(manager);
        foreach (var (spawner, name, tag, scripts) in LevelSpawners(level))
        {
            // Long Wires are 1.5 units; every other spawned prefab is 0.5.
            var prefab = Prefab(name, tag, name == "Long Wires" ? 1.5f : 0.5f, scripts);
            if (scripts.Contains(typeof(EnemyTermiteHitObject))) prefab.GetComponent<EnemyTermiteHitObject>().pointEffectNegative5000 = Effect("PointEffectNegative5000");
            var component = manager.AddComponent(spawner);
            // Every public GameObject field whose name ends in "Prefab" gets this same prefab. A
            // spawner with two such fields gets it in both.
            foreach (var f in spawner.GetFields().Where(f => f.FieldType == typeof(GameObject) && f.Name.EndsWith("Prefab"))) f.SetValue(component, prefab);
        }
        foreach (var (spawner, name, mover) in LevelBackgroundObjects(level))
        {
            var prefab = Prefab(name, "Untagged", 1, typeof(TreeBackgroundObject), mover, typeof(DestroyTreeBackgroundObject));
            var component = manager.AddComponent(spawner);
            // No name filter here: every public GameObject field of the background spawner gets
            // the prefab.
            foreach (var f in spawner.GetFields().Where(f => f.FieldType == typeof(GameObject))) f.SetValue(component, prefab);
        }
        Add<InteractiveTutorial>(manager, t => {
            t.font = new Font(); t.button = new Texture2D(); t.buttonDown = new Texture2D();
            // Unity names an instance after its prefab plus "(Clone)", so each Tutorials entry
            // must equal a prefab name given to Prefab, e.g. "WoodBlock" becomes
            // "WoodBlock(Clone)". Both dictionary lookups throw KeyNotFoundException for a level
            // or name without an entry.
            t.tutorials = Tutorials[level].Select(n => new Tutorial { Name = n + "(Clone)", Description = TutorialTexts[n] }).ToArray();
        });
    }

    static void GameOver()
    {
        Common();
        var canvas = Obj("Canvas");
        var go = Obj("Leaderboard");
        var leaderboard = Add<LeaderboardController>(go);
        var screen = Add<GameOverManager>(go);
        screen.scoreText = Label("Score Text", "", canvas);
        screen.timeText = Label("Time Text", "", canvas);
        screen.rankText = Label("Rank Text", "", canvas);
        var list = leaderboard.ScoreList = Obj("ScoreList", canvas);
        // Builds the path ScoreList/Viewport/Content under the canvas.
        Obj("Content", Obj("Viewport", list));
        var pages = Add<ScoreListPanel>(list);
        // Both page buttons start inactive.
        pages.previousButton = Button("Previous Page Button", "Previous page", canvas, pages.ShowPreviousPage, false);
        pages.nextButton = Button("Next Page Button", "Next page", canvas, pages.ShowNextPage, false);
        leaderboard.ErrorMessage = Label("ErrorMessage", "Can't reach the leaderboards right now.", canvas, false).gameObject;
        leaderboard.NoScoresMessage = Label("NoScoresMessage", "No scores yet.", canvas, false).gameObject;
        var panel = Obj("ScorePanel");
        Add<Image>(panel);
        Add<Image>(Obj("Rank Image", panel));
        foreach (var name in new[] { "Rank", "Player Name", "Value", "Timestamp" }) Label(name, "", panel);
        Add<ScorePanel>(panel, p => {
            p.firstPlace = new Sprite("first", 1, 1); p.secondPlace = new Sprite("second", 1, 1); p.thirdPlace = new Sprite("third", 1, 1);
            p.playerColor = new Color(1, 0.9f, 0.4f); });
        leaderboard.ScorePanel = Engine.Prefab(panel);

        var achievements = Obj("AchievementController");
        var manager = Achievements(achievements).GetComponent<AchievementManager>();
        // Added disabled only so its ShowAchievements handler can be bound. A disabled component
        // receives no Update-style messages, but its methods can still be called.
        var menu = Add<DisplayMainMenu>(achievements, m => m.enabled = false);
        NavigationButtons(manager, canvas);
        Button("Achievements Button", "Achievements", canvas, menu.ShowAchievements);
    }

    /// <summary>The buttons AchievementManager handles on the game-over and achievements screens.</summary>
    static void NavigationButtons(AchievementManager manager, GameObject canvas)
    {
        Button("Restart Button", "Restart", canvas, manager.RestartLevel);
        Button("Select Level Button", "Select level", canvas, manager.ShowLevelSelection);
        Button("Main Menu Button", "Main menu", canvas, manager.MainMenu);
    }

    static void AchievementsScene()
    {
        Common();
        var canvas = Obj("Canvas");
        Label("Progress", "", Obj("Progress Panel", canvas));
        var go = Obj("AchievementController");
        var list = Obj("AchievementList", canvas);
        Obj("Content", Obj("Viewport", list));
        var panel = Obj("AchievementPanel");
        Add<AchievementPanel>(panel, p => {
            p.background = Add<Image>(panel); p.achievementName = Label("Name", "", panel); p.description = Label("Description", "", panel);
            p.progress = Label("Progress", "", panel); p.image = Add<Image>(Obj("Image", panel));
            p.unlockedColor = new Color(0.6f, 1, 0.6f); p.lockedColor = new Color(0.6f, 0.6f, 0.6f); });
        Add<AchievementController>(go, c => { c.AchievementList = list; c.AchievementPanel = Engine.Prefab(panel); });
        // Must follow the AddComponent above so the existing controller keeps its list and panel.
        var manager = Achievements(go).GetComponent<AchievementManager>();
        Button("Back Button", "Back", canvas, manager.ShowGameOverScreen);
        NavigationButtons(manager, canvas);
    }

    static void Credits()
    {
        Common();
        var canvas = Obj("Canvas");
        var content = Obj("Scroll Content", canvas);
        var panel = Obj("Credit Panel");
        Label("Name", "", panel);
        Label("Description", "", panel);
        var creditPanel = Add<CreditPanel>(panel);
        Button("Button", "Open", panel, creditPanel.OpenUrl);
        var category = Obj("Credit Category");
        Label("Text", "", category);
        Add<CreditsManager>(Obj("Credits"), c => {
            c.scrollContentArea = content; c.creditPanel = Engine.Prefab(panel); c.creditCategory = Engine.Prefab(category);
            c.credits = new[] {
                new CreditsManager.Credit { name = "Game design and code", description = "The game's developers", url = "", type = CreditsManager.CreditType.Internal },
                new CreditsManager.Credit { name = "Music", description = "Menu and level tracks", imageIcon = new Sprite("music", 1, 1), url = "https://example.com/music", type = CreditsManager.CreditType.Music },
                new CreditsManager.Credit { name = "Sound effects", description = "Chomps, bombs and creaks", imageIcon = new Sprite("sounds", 1, 1), url = "https://example.com/sounds", type = CreditsManager.CreditType.SoundEffects },
            };
        });
        // content's parent is the Canvas, so ScrollAchievements goes on the Canvas object.
        Add<ScrollAchievements>(content.gameObject.transform.parent.gameObject);
        var back = Add<DisplayCredits>(Obj("Display Credits"));
        Button("Back Button", "Back", canvas, back.ShowMainMenu);
    }

    static void Win()
    {
        Common();
        var go = Obj("Win");
        SoundsOn(go);
        var win = Add<WinManager>(go);
        Button("Back Button", "Back", Obj("Canvas"), win.GoBack);
    }
}

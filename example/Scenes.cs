// The build list: each scene is built in code, as the editor's scene files would hold it. Art is
// blank: sprites and clips are empty placeholders that only carry a name.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Tilemaps;
using UnityEngine.UI;

/// <summary>
/// Each scene is a method that builds its objects in code. Register maps build indices to those
/// methods, and a level scene shares the Stage, Heroine and Make helpers below.
/// </summary>
public static class Scenes
{
    // Level maps, top row first. S start, g lawn, J juice, R rock, B branch, W switch,
    // P sprinkler, G and H the gnome's two points; every letter but '.' is ground.
    private static readonly string[] Small = { "SgJgR", "ggggg" };
    /// <summary>
    /// Rows run top first, so in Garden the row "GgHgPg" is y 0. The gnome there walks between
    /// cells (0,0) and (2,0), and the two P cells sit at (4,1) and (4,0).
    /// </summary>
    private static readonly string[] Garden = { "SgBgWg", "ggggPg", "GgHgPg" };
    private static readonly string[] Wide = { "Sggggggggggggggggggg", "gggggggggRgggggggggg", "gggggggggggggggggJgg" };
    private static readonly string[] TestMap = { "SgggR" };

    /// <summary>
    /// Indices 0 to 2 are the fixed screens, 3 to 12 are the ten levels, 13 is the story, 14 the
    /// credits (the menu's Credits button loads 14) and 15 the test stage.
    /// </summary>
    public static void Register()
    {
        Engine.BuildList[0] = Splash;
        Engine.BuildList[1] = Menu;
        Engine.BuildList[2] = LevelSelection;
        // There are ten maps for the ten level indices, reused in turn: Small is levels 1, 4, 7, 9
        // and 10.
        string[][] maps = { Small, Garden, Wide, Small, Garden, Wide, Small, Garden, Small, Small };
        for (int i = 0; i < maps.Length; i++)
        {
            // The map is copied into a variable declared inside the loop so each lambda captures
            // its own map. Capturing maps[i] would read the shared i, which is 10 after the loop
            // and out of range.
            string[] map = maps[i];
            Engine.BuildList[i + 3] = () => Level(map);
        }
        Engine.BuildList[13] = Story;
        Engine.BuildList[14] = Credits;
        Engine.BuildList[15] = TestStage;
    }

    private static void Splash()
    {
        Make("Splash", null).AddComponent<SSS_Controller>();
    }

    private static void Menu()
    {
        GameObject managerObject = Make("LevelManager", null, 0, 0, "LevelManager");
        LevelManager level = managerObject.AddComponent<LevelManager>();
        // LevelNum is 10, the number of level maps Register adds.
        level.LevelNum = 10;
        GameObject canvas = Make("Canvas", managerObject);
        canvas.AddComponent<CanvasGroup>();
        level.Canvasgroup = canvas;
        level.NewGameButton = MakeButton("New Game", canvas, level.GoToLevelSelectionLevel);
        level.OptionButton = MakeButton("Options", canvas, level.OnOptionButtonClick);
        level.ExitGameButton = MakeButton("Exit", canvas, level.ExitGame);
        // The Credits button loads build index 14, the Credits scene.
        level.CreditButton = MakeButton("Credits", canvas, () => level.LoadLevelbyIndex(14));
        level.ResetButton = MakeButton("Reset", canvas, level.OnResetDataButtonClick);
        level.HomeButton = MakeButton("Home", canvas, level.GoBackToFirstLevel);
        level.NextButton = MakeButton("Next", canvas, level.LoadNextLevel);
        level.moneyText = MakeText("Money", canvas, "$: 0");
        level.OptionPanel = Make("Option Panel", canvas);
        // The slider's new value is dropped; the handlers are called with no argument.
        level.MusicSlider = MakeSlider("Music", level.OptionPanel, value => level.AdjustMusicSlider());
        level.SFXSlider = MakeSlider("SFX", level.OptionPanel, value => level.AdjustSFXSlider());
        level.ColorBlindToggle = MakeToggle("Colour Blind", level.OptionPanel, on => level.AdjustColorBlindToggle());
        MakeButton("Close", level.OptionPanel, level.OnCloseButtonClick);
        // Both panels start inactive, so show and Find skip them until a button activates them.
        level.OptionPanel.SetActive(false);
        level.ConfirmationPanel = Make("Confirmation", canvas);
        MakeButton("Reset", level.ConfirmationPanel, level.OnResetButtonClick);
        MakeButton("Cancel", level.ConfirmationPanel, level.OnCancelButtonClick);
        level.ConfirmationPanel.SetActive(false);
        GameObject music = Make("Music", null);
        // The menu's music is marked playing at once, and the player is given the menu's own Music
        // slider.
        music.AddComponent<AudioSource>().Play();
        music.AddComponent<BGMusicPlayer>().BGMVolumeSlider = level.MusicSlider;
    }

    private static void LevelSelection()
    {
        GameObject cameraObject = MakeCamera(0, 0);
        // The view is 16 wide; the drag area is twice that.
        cameraObject.AddComponent<DragCamera>().DragArea = new Bounds(new Vector3(8, 0, 0), new Vector3(32, 10, 0));
        GameObject managerObject = Make("Level Selection", null);
        LevelSelectionManager manager = managerObject.AddComponent<LevelSelectionManager>();
        // The three arrays run in parallel: index i holds the button, rank panel and lock of level
        // i+1.
        manager.LevelButtons = new GameObject[9];
        manager.rankPanels = new GameObject[9];
        manager.levelLocks = new GameObject[9];
        for (int i = 0; i < 9; i++)
        {
            manager.LevelButtons[i] = Make("Level " + (i + 1), managerObject);
            manager.LevelButtons[i].AddComponent<Button>();
            manager.rankPanels[i] = Make("Rank " + (i + 1), managerObject);
            // Each rank panel gets three children all named "Star".
            manager.rankPanels[i].AddComponent<starNum>().stars = Children("Star", manager.rankPanels[i], 3);
            manager.levelLocks[i] = Make("Lock " + (i + 1), managerObject);
        }
    }

    private static void Story()
    {
        GameObject story = Make("Story", null);
        // The slides are children of Story and are listed in this order.
        story.AddComponent<StoryController>().storyList = new[] { Make("Slide 1", story), Make("Slide 2", story), Make("Slide 3", story) };
    }

    private static void Credits()
    {
        GameObject credits = Make("Credits", null);
        // The holder starts 5 units below the credits root.
        GameObject holder = Make("Credit Holder", credits, 0, -5);
        MakeText("Credit Text", holder, "Credits");
        credits.AddComponent<CreditsScroll_Controller>().CreditHolder = holder;
    }

    // The stage of a level: tilemaps filled from the map, Stage_Controller with its prefabs, and
    // the things that stand on single cells.
    private static Stage_Controller Stage(string[] map, GameObject prefabs, GameObject particle)
    {
        // Templates go under Prefabs, which Level and TestStage make inactive first, so they never
        // appear live. The lawn's On and Off symbols also start hidden.
        GameObject lawn = Make("Lawn", prefabs, 0, 0, "Lawn");
        lawn.AddComponent<BoxCollider2D>();
        Lawn_Controller lawnController = lawn.AddComponent<Lawn_Controller>();
        lawnController.OnSymbol = Make("On Symbol", lawn);
        lawnController.OffSymbol = Make("Off Symbol", lawn);
        lawnController.OnSymbol.SetActive(false);
        lawnController.OffSymbol.SetActive(false);
        GameObject border = Make("Border", prefabs, 0, 0, "Obstacle");
        border.AddComponent<BoxCollider2D>();
        GameObject rock = Make("Rock", prefabs, 0, 0, "Obstacle");
        rock.AddComponent<BoxCollider2D>();

        GameObject grid = Make("Grid", null);
        Stage_Controller stage = grid.AddComponent<Stage_Controller>();
        stage.GroundTilemap = Make("Ground", grid).AddComponent<Tilemap>();
        stage.LawnTilemap = Make("Lawn", grid).AddComponent<Tilemap>();
        stage.ItemTilemap = Make("Item", grid).AddComponent<Tilemap>();
        stage.ObstacleTilemap = Make("Obstacle", grid).AddComponent<Tilemap>();
        stage.BorderTilemap = Make("Border", grid).AddComponent<Tilemap>();
        stage.GroundTile = new TileBase { name = "Ground" };
        stage.LawnTile = new TileBase { name = "Lawn" };
        // Each list holds one entry, so rock and juice each sit at index 0 on both the tile side
        // and the prefab side.
        stage.BorderTile = new[] { new TileBase { name = "Border" } };
        stage.ObstacleTileList = new[] { new TileBase { name = "Rock" } };
        stage.ItemTileList = new[] { new TileBase { name = "Juice" } };
        stage.ObstaclePrefabList = new[] { rock };
        stage.ItemPrefabList = new[] { Juice(prefabs, 0, 0, particle) };
        stage.BorderPrefab = border;
        stage.LawnPrefab = lawn;
        stage.Lawns = Make("Lawns", grid).transform;
        stage.Items = Make("Items", grid).transform;
        stage.Obstacles = Make("Obstacles", grid).transform;
        stage.Borders = Make("Borders", grid).transform;
        // The area starts at cell (0,0) and spans width by height: Garden gives (6, 3, 1).
        stage.StageArea = new BoundsInt(new Vector3Int(0, 0, 0), new Vector3Int(map[0].Length, map.Length, 1));
        // The start point stays at (0,0) unless the map has an S; with several S cells, the last
        // one scanned wins.
        stage.StartPoint = Make("Start Point", null);

        List<GameObject> sprinklers = new List<GameObject>();
        Switch_Controller valve = null;
        Transform[] gnomePath = new Transform[2];
        for (int row = 0; row < map.Length; row++)
        {
            for (int x = 0; x < map[row].Length; x++)
            {
                char c = map[row][x];
                // This flips rows so the top row gets the highest y: in a three-row map, row 0 is
                // y 2.
                int y = map.Length - 1 - row;
                Vector3Int cell = new Vector3Int(x, y, 0);
                // Objects stand at cell centres, so cell (2,0) puts them at (2.5, 0.5).
                float cx = x + 0.5f;
                float cy = y + 0.5f;
                // Every map cell gets ground, since none of the maps use '.'.
                if (c != '.')
                {
                    stage.GroundTilemap.SetTile(cell, stage.GroundTile);
                }
                // S and R cells get no lawn tile; every other letter does.
                if ("gJBWPGH".IndexOf(c) >= 0)
                {
                    stage.LawnTilemap.SetTile(cell, stage.LawnTile);
                }
                if (c == 'S')
                {
                    stage.StartPoint.transform.position = new Vector3(cx, cy, 0);
                }
                else if (c == 'R')
                {
                    stage.ObstacleTilemap.SetTile(cell, stage.ObstacleTileList[0]);
                }
                else if (c == 'J')
                {
                    stage.ItemTilemap.SetTile(cell, stage.ItemTileList[0]);
                }
                else if (c == 'B')
                {
                    // The branch, switch, sprinkler and gnome objects are roots placed in world
                    // space, not children of Grid.
                    GameObject branch = Make("Branch", null, cx, cy);
                    branch.AddComponent<SpriteRenderer>();
                    branch.AddComponent<BoxCollider2D>();
                    branch.AddComponent<Branch_Object>().BranchParticle = particle;
                }
                else if (c == 'W')
                {
                    GameObject switchObject = Make("Switch", null, cx, cy, "Switch");
                    switchObject.AddComponent<Animator>();
                    switchObject.AddComponent<BoxCollider2D>();
                    // Only one switch is kept; if a map had two W cells, the later one would win.
                    valve = switchObject.AddComponent<Switch_Controller>();
                }
                else if (c == 'P')
                {
                    GameObject sprinkler = Make("Sprinkler", null, cx, cy, "Obstacle");
                    sprinkler.AddComponent<Animator>();
                    sprinkler.AddComponent<BoxCollider2D>();
                    sprinkler.AddComponent<Sprinklers>();
                    sprinklers.Add(sprinkler);
                }
                else if (c == 'G' || c == 'H')
                {
                    // G fills slot 0 and H fills slot 1. The gnome gets this same array, so an H
                    // found later in the scan still fills the gnome's path.
                    gnomePath[c == 'G' ? 0 : 1] = Make("Gnome Point", null, cx, cy).transform;
                }
                // This check is separate from the chain above, so a G cell records a path point
                // and also makes the gnome. Only G makes one.
                if (c == 'G')
                {
                    GameObject gnome = Make("Gnome", null, cx, cy, "Gnome");
                    gnome.AddComponent<SpriteRenderer>();
                    gnome.AddComponent<Animator>();
                    // The collider is half a cell wide.
                    gnome.AddComponent<BoxCollider2D>().size = new Vector2(0.5f, 0.5f);
                    Gnome_Controller walker = gnome.AddComponent<Gnome_Controller>();
                    walker.sprites = new[] { new Sprite { name = "Down" }, new Sprite { name = "Up" }, new Sprite { name = "Side" } };
                    walker.pathLocations = gnomePath;
                    // speed is a private serialized field, so it is set through reflection.
                    Serialize(walker, "speed", 1f);
                }
            }
        }
        // Only a map with a W links its sprinklers: in Garden the switch gets both. Sprinklers in
        // a map without W stay unlinked.
        if (valve != null)
        {
            valve.switchBlocks = sprinklers.ToArray();
        }
        return stage;
    }

    private static void Level(string[] map)
    {
        GameObject prefabs = Make("Prefabs", null);
        // The holder is made inactive before anything is added, so every template under it is
        // inactive in the hierarchy from the start.
        prefabs.SetActive(false);
        GameObject particle = Particle(prefabs);
        Stage_Controller stage = Stage(map, prefabs, particle);
        Make("Obstacle List", null).AddComponent<AddObstacles_Controller>();
        Make("Timer", null).AddComponent<LevelTimerController>().levelCompletionTime = 60;

        // The camera is centred on the map: Wide (20 by 3) gives (10, 1.5).
        GameObject cameraObject = MakeCamera(map[0].Length / 2f, map.Length / 2f);
        ScrollingCamera scroll = cameraObject.AddComponent<ScrollingCamera>();
        // The camera follows only maps wider than 13 cells, which here means Wide at 20. Small (5)
        // and Garden (6) fit without following.
        scroll.WillFollow = map[0].Length > 13;
        // A serialized list is never null in a scene.
        scroll.turningPointList = new List<Vector3>();
        // Both hints are camera children, so their offsets are relative to the camera.
        GameObject swipeHint = Make("Swipe To Start", cameraObject, -0.7f, -3);
        swipeHint.AddComponent<SpriteRenderer>();
        swipeHint.AddComponent<UIController_SwipetoStart>();
        GameObject tapHint = Make("Tap", cameraObject, 1.93f, -3);
        tapHint.AddComponent<SpriteRenderer>();

        // Heroine places Lydia at the start point, so Stage must have run first.
        MainCharacter_Controller main = Heroine<MainCharacter_Controller>(stage);
        GameObject lydia = main.gameObject;
        main.lydiaAnimate = lydia.AddComponent<Animator>();
        main.startRight = true;
        main.SwipeToStart = swipeHint;
        main.UITap = tapHint.AddComponent<UIController_Tap>();
        main.JuiceTime = 5;
        main.StageTile = stage.LawnTilemap;
        main.StartPoint = stage.StartPoint;
        main.LawnTile = stage.LawnTile;
        main.stageController = stage;
        main.StageSize = stage.gameObject;
        main.UpArrow = Make("Up Arrow", lydia, 0, 0.6f);
        main.DownArrow = Make("Down Arrow", lydia, 0, -0.6f);
        main.LeftArrow = Make("Left Arrow", lydia, -0.6f, 0);
        main.RightArrow = Make("Right Arrow", lydia, 0.6f, 0);
        lydia.AddComponent<AudioSource>();
        LydiaSFXController lydiaSFX = lydia.AddComponent<LydiaSFXController>();
        // These private fields are filled the way the inspector would. A misspelt field name
        // throws here.
        Serialize(lydiaSFX, "lydiaController", main);
        Serialize(lydiaSFX, "rockClip", Clip("Crash"));
        Serialize(lydiaSFX, "juiceClip", Clip("Juice"));
        Serialize(lydiaSFX, "valveSqueakClip", Clip("Valve"));
        Serialize(lydiaSFX, "firstDizzyTapClip", Clip("Dizzy"));
        Serialize(lydiaSFX, "mowerRestartTone", Clip("Restart Tone"));
        Serialize(lydiaSFX, "branchCrashClip", Clip("Branch Crash"));
        GameObject sweat = Make("Sweat", lydia);
        sweat.AddComponent<Animator>();
        sweat.AddComponent<SweatHandler>();

        GameObject touchObject = Make("Touch Input", null);
        TouchInputManager_Component touch = touchObject.AddComponent<TouchInputManager_Component>();
        touch.TrailPoint = Make("Trail Point", touchObject);
        Make("Trail", touch.TrailPoint).AddComponent<TrailRenderer>();
        // The tap particles and the trail particles share one particle template.
        touch.TapParticles = particle;
        touch.Particles = particle;

        GameObject canvas = Make("Canvas", null);
        GameObject music = Make("Music", null);
        music.AddComponent<AudioSource>().Play();
        BGMusicPlayer musicPlayer = music.AddComponent<BGMusicPlayer>();
        GameObject sceneSFX = Make("Scene SFX", null);
        sceneSFX.AddComponent<AudioSource>();
        SceneSFXController sceneSounds = sceneSFX.AddComponent<SceneSFXController>();
        sceneSounds.levelLostClip = Clip("Lose");
        sceneSounds.levelWonClip = Clip("Win");
        GameObject mower = Make("Mower", null);
        mower.AddComponent<AudioSource>();
        Serialize(mower.AddComponent<MowerAudioController>(), "mowerClip", Clip("Mower"));
        AllSFXController allSFX = Make("SFX", null).AddComponent<AllSFXController>();

        // The time slider has no listener and starts at 1.
        main.TimeSlider = MakeSlider("Time", canvas, null);
        main.StarPanel = Make("Stun Stars", canvas);
        main.Stars = Children("Star", main.StarPanel, 3);
        main.StarPanel.SetActive(false);

        GameObject rewardObject = Make("Reward", canvas);
        RewardSystem reward = rewardObject.AddComponent<RewardSystem>();
        // The hard tier is 30 against the timer's 60.
        reward.HardTime = 30;
        RewardTierManager meter = Make("Reward Meter", canvas).AddComponent<RewardTierManager>();
        GameObject meterObject = meter.gameObject;
        // The full mark sits 3 above the meter and the empty mark 3 below it.
        meter.FullMark = Make("Full Mark", meterObject, 0, 3);
        meter.EmptyMark = Make("Empty Mark", meterObject, 0, -3);
        meter.HardSymbol = Make("Hard Symbol", meterObject);
        meter.MediumSymbol = Make("Medium Symbol", meterObject);
        meter.EasySymbol = Make("Easy Symbol", meterObject);
        meter.HardStar = Make("Hard Star", meterObject);
        meter.MediumStar = Make("Medium Star", meterObject);
        meter.EasyStar = Make("Easy Star", meterObject);

        main.WinPanel = Make("Win Panel", canvas);
        reward.winText = MakeText("Win Text", main.WinPanel, "").GetComponent<Text>();
        MakeButton("Next", main.WinPanel, main.NextLevel);
        // The win panel gets Next plus the three shared buttons; the lose panel gets only the
        // shared three.
        EndButtons(main, main.WinPanel);
        main.WinPanel.SetActive(false);
        main.LosePanel = Make("Lose Panel", canvas);
        EndButtons(main, main.LosePanel);
        main.LosePanel.SetActive(false);

        GameObject pauseMenu = Make("Pause Menu", canvas);
        PauseMenu_Controller pause = pauseMenu.AddComponent<PauseMenu_Controller>();
        pause.main = main;
        // The Pause button sits on the canvas, not in the pause menu, so it stays reachable while
        // the menu is hidden.
        main.PauseButton = MakeButton("Pause", canvas, pause.OnPauseButtonClick);
        GameObject optionPanel = Make("Options Panel", pauseMenu);
        pause.OptionPanel = optionPanel;
        pause.PauseMenuButtons = new[]
        {
            MakeButton("Resume", pauseMenu, pause.OnResumeButtonClick).GetComponent<Button>(),
            MakeButton("Restart", pauseMenu, pause.OnRestartButtonClick).GetComponent<Button>(),
            MakeButton("Options", pauseMenu, pause.ActiveOptionPanel).GetComponent<Button>(),
            MakeButton("Exit", pauseMenu, pause.OnExitButtonClick).GetComponent<Button>(),
            MakeButton("Level selection", pauseMenu, pause.OnLevelSelectionClick).GetComponent<Button>(),
        };
        OptionMenu_Controller options = optionPanel.AddComponent<OptionMenu_Controller>();
        options.Pause = pause;
        MakeButton("Close", optionPanel, options.ClosePanel);
        // The slider values are dropped; each handler is called with no argument.
        musicPlayer.BGMVolumeSlider = MakeSlider("Music", optionPanel, value => musicPlayer.AdjustVolume());
        allSFX.sfxAudioSlider = MakeSlider("SFX", optionPanel, value => allSFX.AdjustSFXVolume());
        pause.colorBlindToggle = MakeToggle("Colour Blind", optionPanel, on => pause.OnColorBlindToggleAdjusted());
        // The option panel lives inside the pause menu, so it is hidden twice over until both are
        // activated.
        optionPanel.SetActive(false);
        pauseMenu.SetActive(false);

        GameObject speedObject = Make("Speed", canvas);
        SpeedAdjust speed = speedObject.AddComponent<SpeedAdjust>();
        speed.MainCharacter = main;
        speed.SpeedText = MakeText("Speed Text", speedObject, "").GetComponent<Text>();
        // Speed changes in steps of 0.5.
        MakeButton("+", speedObject, () => speed.SpeedIncrease(0.5f));
        MakeButton("-", speedObject, () => speed.SpeedDecrease(0.5f));
    }

    // The stage for MainCharacter_Controller_Test: its juice stands among the stage's items.
    private static void TestStage()
    {
        GameObject prefabs = Make("Prefabs", null);
        prefabs.SetActive(false);
        GameObject particle = Particle(prefabs);
        Stage_Controller stage = Stage(TestMap, prefabs, particle);
        Make("Timer", null).AddComponent<LevelTimerController>().levelCompletionTime = 60;
        GameObject area = Make("Stage Area", null);
        // The bound covers cells x 0 to 3 of the one-row map, leaving out the rock cell at x 4.
        area.AddComponent<StageArea_Component>().StageAreaBound = new BoundsInt(new Vector3Int(0, 0, 0), new Vector3Int(4, 1, 1));

        MainCharacter_Controller_Test main = Heroine<MainCharacter_Controller_Test>(stage);
        GameObject lydia = main.gameObject;
        main.JuiceTime = 5;
        main.StageTile = stage.LawnTilemap;
        main.StartPoint = stage.StartPoint;
        main.LawnTile = stage.LawnTile;
        main.stageController = stage;
        main.StageSize = area;
        // The juice sits at cell (2,0) under Items and is handed over directly. The obstacle list
        // stays empty even though the rock is on the obstacle tilemap.
        main.ItemList = new[] { Juice(stage.Items.gameObject, 2.5f, 0.5f, particle) };
        main.ObstacleList = new GameObject[0];
        main.UpArrow = Make("Up Arrow", lydia, 0, 0.6f);
        main.DownArrow = Make("Down Arrow", lydia, 0, -0.6f);
        main.LeftArrow = Make("Left Arrow", lydia, -0.6f, 0);
        main.RightArrow = Make("Right Arrow", lydia, 0.6f, 0);

        GameObject canvas = Make("Canvas", null);
        main.TimeSlider = MakeSlider("Time", canvas, null);
        main.StarPanel = Make("Stun Stars", canvas);
        main.Stars = Children("Star", main.StarPanel, 3);
        main.StarPanel.SetActive(false);
        main.WinPanel = Make("Win Panel", canvas);
        MakeButton("Restart", main.WinPanel, main.Restart);
        main.WinPanel.SetActive(false);
        main.LosePanel = Make("Lose Panel", canvas);
        MakeButton("Restart", main.LosePanel, main.Restart);
        main.LosePanel.SetActive(false);
    }

    private static T Heroine<T>(Stage_Controller stage) where T : MonoBehaviour, new()
    {
        GameObject lydia = Make("Lydia", null, 0, 0, "Player");
        // Make has already set a local position of (0,0), so the start position is copied
        // afterwards.
        lydia.transform.position = stage.StartPoint.transform.position;
        // Smaller than a cell, so she meets one row or column at a time.
        lydia.AddComponent<BoxCollider2D>().size = new Vector2(0.5f, 0.5f);
        return lydia.AddComponent<T>();
    }

    private static void EndButtons(MainCharacter_Controller main, GameObject panel)
    {
        MakeButton("Home", panel, main.BackToHome);
        MakeButton("Level selection", panel, main.GotoLevelSelection);
        MakeButton("Restart", panel, main.Restart);
    }

    private static GameObject Particle(GameObject prefabs)
    {
        GameObject particle = Make("Particle", prefabs, 0, 0, "Particles");
        particle.AddComponent<DestroyItselfAffter_Component>().ExistingTime = 0.5f;
        return particle;
    }

    // A juice: the root is what gets hidden, the child carries the trigger.
    private static GameObject Juice(GameObject parent, float x, float y, GameObject particle)
    {
        // The root is placed at x, y under the given parent, and the tagged child sits at the
        // root's origin.
        GameObject juice = Make("Juice", parent, x, y);
        GameObject drink = Make("Drink", juice, 0, 0, "Juice");
        drink.AddComponent<BoxCollider2D>();
        drink.AddComponent<InstantiateOnDeath>().prefab = particle;
        return juice;
    }

    private static GameObject MakeCamera(float x, float y)
    {
        GameObject cameraObject = Make("Main Camera", null, x, y, "MainCamera");
        // Make only takes x and y, so the camera is pulled back to z -10 afterwards.
        cameraObject.transform.position = new Vector3(x, y, -10);
        cameraObject.AddComponent<Camera>();
        return cameraObject;
    }

    private static GameObject Make(string name, GameObject parent, float x = 0, float y = 0, string tag = "Untagged")
    {
        GameObject go = new GameObject(name);
        go.tag = tag;
        if (parent != null)
        {
            go.transform.SetParent(parent.transform);
        }
        // The position is set after parenting, so x and y are relative to the parent, or world
        // coordinates for a root.
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    private static GameObject[] Children(string name, GameObject parent, int count)
    {
        GameObject[] children = new GameObject[count];
        for (int i = 0; i < count; i++)
        {
            // All the children share one name, so Find by that name reaches only the first usable
            // one.
            children[i] = Make(name, parent);
        }
        return children;
    }

    private static GameObject MakeButton(string name, GameObject parent, UnityAction onClick)
    {
        GameObject go = Make(name, parent);
        go.AddComponent<Button>().onClick.AddListener(onClick);
        return go;
    }

    private static GameObject MakeText(string name, GameObject parent, string text)
    {
        GameObject go = Make(name, parent);
        go.AddComponent<Text>().text = text;
        return go;
    }

    // Controls start at the values a scene holds: sliders at 1, toggles off.
    private static Slider MakeSlider(string name, GameObject parent, UnityAction<float> onChanged)
    {
        Slider slider = Make(name, parent).AddComponent<Slider>();
        // The value is set before the listener is added, so starting at 1 does not call onChanged.
        slider.value = 1;
        if (onChanged != null)
        {
            slider.onValueChanged.AddListener(onChanged);
        }
        return slider;
    }

    private static Toggle MakeToggle(string name, GameObject parent, UnityAction<bool> onChanged)
    {
        Toggle toggle = Make(name, parent).AddComponent<Toggle>();
        toggle.onValueChanged.AddListener(onChanged);
        return toggle;
    }

    private static AudioClip Clip(string name)
    {
        return new AudioClip { name = name };
    }

    // Sets a private [SerializeField] field, as the inspector does.
    private static void Serialize(object target, string field, object value)
    {
        // GetField with these flags finds only instance fields not marked public, declared on the
        // runtime type. A wrong name gives null, and SetValue on it throws.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }
}

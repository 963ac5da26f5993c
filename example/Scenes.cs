// The host's scenes, built in code: each object with the components and inspector values that the
// game's scripts expect. Triggers stand on layer 9, so that the ball doesn't bounce on them.
using System;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    // Registers the scenes with the engine in build order.
    public static void Register()
    {
        // Index 0 is the menu, which Engine.Start loads; levels 1 to 20 then get build indices 1
        // to 20, and Endless gets 21.
        Engine.Scenes.Add(("Menu", Menu));
        for (int level = 1; level <= 20; level++)
        {
            // The level number goes only into the scene name; every numbered level is built by the
            // same code.
            Engine.Scenes.Add(("Level" + level, () => Level(false)));
        }
        Engine.Scenes.Add(("Endless", () => Level(true)));
    }

    static void Menu()
    {
        var gameManager = Make("GameManager").AddComponent<GameManager>();
        gameManager.gameObject.AddComponent<AudioSource>();
        Make("AdMobManager").AddComponent<AdMobManager>().gameObject.AddComponent<DontDestroy>();
        Make("BounceEffect").AddComponent<AudioSource>().gameObject.AddComponent<DontDestroy>();

        var canvas = Make("Canvas");
        var menu = canvas.AddComponent<MainMenuButtons>();
        var levels = canvas.AddComponent<GameCanvas>();
        canvas.AddComponent<DontDestroy>();

        menu.Menu = Make("Menu", canvas);
        Button("Start", menu.Menu, menu.StartGame);
        Button("ShopButton", menu.Menu, menu.GoToShopT);
        Button("SettingsButton", menu.Menu, menu.GoToSettingsT);
        Button("LevelSelectButton", menu.Menu, menu.GoToLevelSelectT);
        Button("EndlessButton", menu.Menu, menu.Endless);

        // Each panel is stored in two fields at once, one on the GameManager and one on the menu
        // script.
        gameManager.Shop = menu.GoToShop = Panel("Shop", canvas, menu);
        menu.ShopContent = Make("ShopContent", menu.GoToShop);
        // Hidden from the start, so Find and FindObjectsOfType don't see it until it is activated.
        menu.ShopContent.SetActive(false);
        gameManager.Settings = menu.GoToSettings = Panel("Settings", canvas, menu);
        menu.MusicON = Button("MusicON", menu.GoToSettings, menu.MusicOffBtn);
        menu.MusicOFF = Button("MusicOFF", menu.GoToSettings, menu.MusicONBtn);
        // Only MusicON is shown at first; both buttons stand on the Settings panel, which is
        // itself hidden.
        menu.MusicOFF.SetActive(false);
        Button("ResetButton", menu.GoToSettings, menu.ResetAll);
        gameManager.LevelSelect = menu.GoToLevelSelect = Panel("LevelSelect", canvas, menu);
        for (int level = 1; level <= 20; level++)
        {
            // A null listener adds no call, so these buttons do nothing on a host click unless
            // other code adds a listener.
            var button = Button("Level" + level, menu.GoToLevelSelect, null);
            var levelButton = button.AddComponent<LevelButton>();
            levelButton.GoToLvl = level;
            levelButton.text = button.AddComponent<Text>();
            // Each level button gets a Lock child whose LockLevel equals the button's level; the
            // host lists the active ones.
            Make("Lock", button).AddComponent<LevelLock>().LockLevel = level;
        }

        gameManager.Score = menu.Score = Label("Score", canvas, "0");
        gameManager.ScoreText = menu.Score.GetComponent<Text>();
        gameManager.HighScore = menu.HighScore = Label("HighScore", canvas, "0");
        menu.HighScore.AddComponent<HighScoreText>();
        levels.CurrentLevel = Label("CurrentLevel", canvas, "").GetComponent<Text>();
        levels.NextLevel = Label("NextLevel", canvas, "").GetComponent<Text>();
        menu.EndlessTxt = Label("EndlessTxt", canvas, "Endless");
        menu.EndlessTxt.SetActive(false);
        menu.Slider = Make("Slider", canvas);
        menu.Slider.AddComponent<Slider>();
        gameManager.GameOverUI = Make("GameOver", canvas);
        gameManager.GameOverUI.SetActive(false);
    }

    // A level, or with endless the Endless scene: no portal and no distance meter, a hazard instead.
    static void Level(bool endless)
    {
        // Each level has its own GameManager object, without an AudioSource.
        Make("GameManager").AddComponent<GameManager>();

        // The ObjectDestroyer starts 8 above the ball; its box is a trigger, so it stands on layer
        // 9.
        var destroyer = Make("ObjectDestroyer", y: 8);
        Box(destroyer, 6, 1, true);
        var chase = destroyer.AddComponent<DestroyerObject>();
        chase.speed = 6;
        chase.stoppingDistance = 3;

        // The ball starts at the origin and, with a non-kinematic Rigidbody, falls under
        // Physics.Step, gaining 9.81 × 0.02 ≈ 0.196 of downward speed each frame.
        var ball = Make("Ball");
        ball.tag = "Player";
        Box(ball, 0.5f, 0.5f, false);
        ball.AddComponent<Rigidbody>();
        ball.AddComponent<Ball>().jumpHeight = 5;
        if (!endless)
        {
            ball.AddComponent<DistanceMeter>().point = destroyer.transform;
        }

        var helix = Make("Helix");
        helix.AddComponent<ColoeChanger>().Material = new Material { name = "HelixColour" };
        // A piece box is 2 wide and 0.5 high, so the ball, 0.5 high, first overlaps the piece at
        // -3.5 when its centre goes below -3.0; the piece at x 3 stays clear of a ball at x 0, as
        // 3 is more than 1 + 0.25.
        foreach (float y in new[] { -3.5f, -7.05f, -8.75f })
        {
            Piece("Piece", helix, 0, y).tag = "h_piece";
        }
        Piece("Piece", helix, 3, -5).tag = "h_piece";

        var spawner = Make("Spawner", y: -10);
        Box(spawner, 4, 0.5f, true);
        // The SpawnPoint's position is a world position, so it sits at y -13.55 whatever the
        // spawner's height.
        spawner.AddComponent<ObstacleSpawner>().SpawnPoint = Make("SpawnPoint", spawner, y: -13.55f);
        // The Obstacle is not a child of the spawner, so destroying the spawner leaves it in
        // place.
        spawner.AddComponent<DeSpawner>().obstacle = Make("Obstacle", x: 4, y: -9);

        var prefabs = Make("Prefabs");
        prefabs.AddComponent<PrefabStorage>().obstaclePatterns = new[] { Pattern("PatternRight", prefabs, 3), Pattern("PatternLeft", prefabs, -3) };
        Make("ScoreSystem").AddComponent<ScoreSystem>();

        // The end box sits 20 below the start: a Dead-tagged hazard in Endless, a NextLevelPortal
        // in the numbered levels.
        var end = Make(endless ? "Hazard" : "Portal", y: -20);
        Box(end, 4, 0.5f, true);
        if (endless)
        {
            end.tag = "Dead";
        }
        else
        {
            end.AddComponent<NextLevelPortal>();
        }
    }

    // A pattern kept inactive: a piece under the ball and one beside it.
    static GameObject Pattern(string name, GameObject prefabs, float side)
    {
        // Under Prefabs, both pieces sit at height 0, one at x 0 and one at x side, which is 3 or
        // -3.
        var pattern = Make(name, prefabs);
        Piece("PatternPiece", pattern, 0, 0).AddComponent<ObjectDestroyer>();
        Piece("PatternPiece", pattern, side, 0).AddComponent<ObjectDestroyer>();
        // Inactive, so it gets no Awake, messages or physics and can't be found; Instantiate makes
        // the clone active.
        pattern.SetActive(false);
        return pattern;
    }

    static GameObject Piece(string name, GameObject parent, float x, float y)
    {
        var piece = Make(name, parent, x, y);
        Box(piece, 2, 0.5f, false);
        // Kinematic, so Physics.Step doesn't move it, yet its Rigidbody still lets its box pair
        // with others in the overlap checks.
        piece.AddComponent<Rigidbody>().isKinematic = true;
        piece.AddComponent<Renderer>();
        piece.AddComponent<collapsibleHelix>();
        return piece;
    }

    static void Box(GameObject owner, float width, float height, bool trigger)
    {
        var box = owner.AddComponent<Collider>();
        // Depth equals width, so a piece box is 2 × 0.5 × 2.
        box.size = new Vector3(width, height, width);
        box.isTrigger = trigger;
        // Triggers go on layer 9 and all else on 0; casts select by 1 << layer, so a mask without
        // bit 9 (value 512) passes through triggers.
        owner.layer = trigger ? 9 : 0;
    }

    static GameObject Button(string name, GameObject parent, Action onClick)
    {
        var button = Make(name, parent);
        button.AddComponent<Button>().onClick.AddListener(onClick);
        return button;
    }

    static GameObject Panel(string name, GameObject canvas, MainMenuButtons menu)
    {
        var panel = Make(name, canvas);
        // Every panel gets a Back button calling BackToMain and starts hidden.
        Button("Back", panel, menu.BackToMain);
        panel.SetActive(false);
        return panel;
    }

    static GameObject Label(string name, GameObject parent, string text)
    {
        var label = Make(name, parent);
        label.AddComponent<Text>().text = text;
        return label;
    }

    static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0)
    {
        var made = new GameObject(name);
        // With no parent the object stays at the root, and it is then removed on a scene load
        // unless marked kept.
        made.transform.parent = parent?.transform;
        // Positions are world positions, so x and y are not offset by the parent's position.
        made.transform.position = new Vector3(x, y, 0);
        return made;
    }
}

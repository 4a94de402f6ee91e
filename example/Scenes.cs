// The host's part of the Unity player: what the game's scene and prefab files would hold. Each scene's builder
// creates only what its script reads (its public fields, and the colliders it hits by name).
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// One font object shared by every text that text() creates.
    /// </summary>
    private static readonly TextMeshProFont defaultFont = new TextMeshProFont("default");
    /// <summary>
    /// The order sets the language window's layout, with the first five codes on the top row. Code
    /// "sp" is stored in MenuScene's field "es".
    /// </summary>
    public static readonly string[] languages = { "gb", "pl", "sp", "ru", "it", "tl", "de", "fr", "tr", "po" };

    public static void register()
    {
        // These are the numbers that SceneAnimator.loadLevel receives elsewhere: 2 for the game
        // and 0 for the menu. Prefabs are registered here too, so start needs only this one call.
        Engine.registerScene(0, menu);
        Engine.registerScene(1, map);
        Engine.registerScene(2, game);
        Engine.registerScene(3, settings);
        Prefabs.register();
    }

    /// <summary>
    /// Builds a named object at a position relative to parent. A width above 0 adds a sprite of
    /// that size named like the object. collider or trigger adds a box collider of the same size,
    /// which is a trigger when trigger is set.
    /// </summary>
    public static GameObject make(string name, Transform parent = null, float x = 0, float y = 0, float z = 0,
        float width = 0, float height = 0, bool collider = false, bool trigger = false)
    {
        GameObject o = new GameObject(name);
        // The parent is set first so the position below is local to it, or world when parent is
        // null.
        o.transform.parent = parent;
        o.transform.localPosition = new Vector3(x, y, z);
        if (width > 0) o.AddComponent<SpriteRenderer>().sprite = new Sprite(name, width, height);
        if (collider || trigger)
        {
            BoxCollider2D box = o.AddComponent<BoxCollider2D>();
            box.size = new Vector2(width, height);
            box.isTrigger = trigger;
        }
        return o;
    }

    /// <summary>
    /// A button is a sprite with a solid box of the same size. Here z comes last, after the size,
    /// unlike in make.
    /// </summary>
    public static GameObject button(string name, Transform parent, float x, float y, float width = 1, float height = 1, float z = 0) =>
        make(name, parent, x, y, z, width, height, true);

    public static TextMeshPro text(string name, Transform parent, float x, float y, GameObject on = null)
    {
        // Adds the text to a new child 0.1 toward the camera. When on is given, it adds the text
        // to that object itself and ignores name, parent, x and y; the map's level buttons use
        // this so one object holds both the text and the clickable collider.
        TextMeshPro t = (on ?? make(name, parent, x, y, -0.1f)).AddComponent<TextMeshPro>();
        t.font = defaultFont;
        return t;
    }

    public static AudioSource audio(GameObject o, string clip, bool loop = false)
    {
        // Each source gets its own clip object, named by clip.
        AudioSource source = o.AddComponent<AudioSource>();
        source.clip = new AudioClip(clip);
        source.loop = loop;
        return source;
    }

    private static SpriteRenderer sprite(GameObject o) => o.GetComponent<SpriteRenderer>();

    private static GameObject camera()
    {
        GameObject o = make("Main Camera", null, 0, 0, -10);
        // Orthographic size is half the view height, so 3.6 shows 7.2 units, the height of the
        // menu background.
        o.AddComponent<Camera>().orthographicSize = 3.6f;
        return o;
    }

    private static void menu()
    {
        camera();
        // The manager object holds the click sound, the looping menu music and IAPManager.
        GameObject managerObject = new GameObject("gameManager");
        GameManager manager = managerObject.AddComponent<GameManager>();
        manager.clickSound = audio(managerObject, "click");
        manager.menuMusic = audio(managerObject, "menuMusic", true);
        managerObject.AddComponent<IAPManager>();

        MenuScene menu = new GameObject("menuScene").AddComponent<MenuScene>();
        // The backgrounds and the sun sit at z 4 and 5, behind the z 0 buttons.
        menu.bg1 = sprite(make("bg1", null, 0, 0, 5, 12.8f, 7.2f));
        menu.bg2 = sprite(make("bg2", null, 0, -3, 4, 12.8f, 1.2f));
        menu.sunTransform = make("sun", null, -5, 2.6f, 4, 1.5f, 1.5f).transform;
        GameObject play = button("play", null, 0, -0.5f, 3, 1.5f);
        menu.playButton1 = sprite(play);
        menu.playButtonCollider = play.GetComponent<BoxCollider2D>();
        button("diego", null, -5.6f, -2.9f);
        button("ad", null, -4.4f, -2.9f);

        menu.settingsBar = make("settingsBar", null, 0, 0, 1, 1.2f, 5.5f);
        Transform bar = menu.settingsBar.transform;
        // Five buttons are stacked one unit apart on the settings bar, from y 2 down to y -2.
        GameObject flag = button("flag", bar, 0, 2);
        menu.flagSpriteRenderer = sprite(flag);
        menu.animFlag = flag.AddComponent<Animator>();
        menu.musicRenderer = sprite(button("music", bar, 0, 1));
        menu.soundRenderer = sprite(button("sound", bar, 0, 0));
        menu.animInfo = button("credit", bar, 0, -1).AddComponent<Animator>();
        menu.animSettings = button("settings", bar, 0, -2).AddComponent<Animator>();
        // The ON sprites are the ones make gave the music and sound buttons; the OFF sprites are
        // separate objects.
        menu.musicON = menu.musicRenderer.sprite;
        menu.musicOFF = new Sprite("musicOFF");
        menu.soundON = menu.soundRenderer.sprite;
        menu.soundOFF = new Sprite("soundOFF");
        // Sets one flag sprite per language by reflection, so MenuScene needs a public field for
        // each code, with "es" standing for "sp".
        foreach (string code in languages)
            typeof(MenuScene).GetField(code == "sp" ? "es" : code).SetValue(menu, new Sprite("flag_" + code));

        menu.creditsWindow = make("creditsWindow", null, 0, 0, -2, 8, 5);
        Transform credits = menu.creditsWindow.transform;
        menu.infoText = text("infoText", credits, 0, 1);
        // The rate, restore and privacy buttons all carry the "button" tag.
        button("rate", credits, -2.5f, -1.8f, 1.6f, 0.8f).tag = "button";
        menu.restoreButton = button("restore", credits, 2.5f, -1.8f, 1.6f, 0.8f);
        menu.privacyButton = button("privacy", credits, 1.2f, -1.8f, 1.6f, 0.8f);
        menu.restoreButton.tag = menu.privacyButton.tag = "button";

        menu.languagesWindow = make("languagesWindow", null, 0, 0, -3, 11, 5);
        menu.selectLanguageText = text("selectLanguageText", menu.languagesWindow.transform, 0, 2);
        // i % 5 picks the column at x -4, -2, 0, 2 or 4. The first five codes take row 0.5 and the
        // rest take -1.2, so "fr" at i 7 lands at (0, -1.2).
        for (int i = 0; i < languages.Length; i++)
            button(languages[i], menu.languagesWindow.transform, -4 + 2 * (i % 5), i < 5 ? 0.5f : -1.2f, 1.2f, 0.8f);

        // The credits, languages and exit windows sit at z -2, -3 and -4, each nearer the camera
        // than the last.
        menu.exitWindow = make("exitWindow", null, 0, 0, -4, 8, 4);
        menu.exitWindowScript = menu.exitWindow.AddComponent<ExitWindow>();
        menu.exitWindowScript.exitText = text("exitText", menu.exitWindow.transform, 0, 0.8f);
        button("exit", menu.exitWindow.transform, -1.5f, -1);
        button("continue", menu.exitWindow.transform, 1.5f, -1);
    }

    private static void map()
    {
        GameObject cam = camera();
        Transform view = cam.transform;
        // MapScene lives on the camera, and the back and more buttons below are made as camera
        // children, so they move with the view.
        MapScene map = cam.AddComponent<MapScene>();
        map.worldsLayer = new GameObject("worldsLayer");
        string[] worlds = { "mountains", "docks", "city", "snowland", "forest", "hard", "bonus", "premium" };
        for (int i = 0; i < worlds.Length; i++)
        {
            // Worlds step 2.4 right and alternate between y 1.5 and y -2. Each gets
            // WorldTextButton and a text one unit below, both stored by reflection, and "hard"
            // fills the fields hardcore and hardcoreText.
            GameObject world = button(worlds[i], map.worldsLayer.transform, -4 + 2.4f * i, i % 2 == 0 ? 1.5f : -2, 2, 1.5f);
            string field = worlds[i] == "hard" ? "hardcore" : worlds[i];
            typeof(MapScene).GetField(field).SetValue(map, world.AddComponent<WorldTextButton>());
            typeof(MapScene).GetField(field + "Text").SetValue(map, text(field + "Text", world.transform, 0, -1));
        }
        map.backButton = button("back", view, 0, 3, 1, 1, 5);
        map.moreLevels = button("more", view, -5.5f, 3, 1, 1, 5);

        // The level window is a 12 by 7 camera child at z 6 and starts inactive.
        GameObject window = make("levelSelectionWindow", view, 0, 0, 6, 12, 7);
        window.SetActive(false);
        LevelSelectionWindow levels = map.levelSelectionWindow = window.AddComponent<LevelSelectionWindow>();
        levels.levelButtons = new TextMeshPro[24];
        // i % 6 picks x from -5 to 5 in steps of 2, and i / 6 picks the row, from y 1.8 down in
        // steps of 1.2. Button "level8" at i 7 sits at (-3, 0.6), and its text goes on the button
        // itself.
        for (int i = 0; i < 24; i++)
            levels.levelButtons[i] = text(null, null, 0, 0, button("level" + (i + 1), window.transform, -5 + 2 * (i % 6), 1.8f - 1.2f * (i / 6), 1, 1, -0.1f));
        button("close", window.transform, 4, 3, 1, 1, -0.1f);
        levels.openSprite = new Sprite("levelOpen");
        levels.lockedSprite = new Sprite("levelLocked");

        // The map and the level window share one popup, which starts inactive.
        // LevelSelectionWindow ignores taps while the popup is active.
        map.popup = levels.popup = make("popup", view, 0, 0, 4, 8, 3);
        map.bonusInfoText = text("bonusInfoText", map.popup.transform, 0, 0);
        map.popup.SetActive(false);
    }

    private static void game()
    {
        GameObject cam = camera();
        GameObject audioObject = new GameObject("audio");
        GlobalGameAudioManager audioManager = audioObject.AddComponent<GlobalGameAudioManager>();
        audioManager.gameMusic = audio(audioObject, "gameMusic", true);
        // Each field gets its own source whose clip is the field name without "AudioSource", so
        // winAudioSource plays "win".
        foreach (string field in new[] { "objectiveAudioSource", "winAudioSource", "failAudioSource", "timerAudioSource", "failureAudioSource", "wooshAudioSource" })
            typeof(GlobalGameAudioManager).GetField(field).SetValue(audioManager, audio(audioObject, field.Replace("AudioSource", "")));

        GameObject menuObject = make("menuWindow", null, 0, 0, -6, 7, 4);
        MenuWindow menuWindow = menuObject.AddComponent<MenuWindow>();
        menuWindow.back = button("back", menuObject.transform, 2.1f, -0.35f, 1, 1, -0.1f);
        menuWindow.backRenderer = sprite(menuWindow.back);
        menuWindow.restart = button("restart", menuObject.transform, 0, -0.35f, 1, 1, -0.1f);
        menuWindow.exit = button("exit", menuObject.transform, -2.1f, -0.35f, 1, 1, -0.1f);
        menuWindow.share = button("share", menuObject.transform, 0, -1.5f, 1, 1, -0.1f);
        // share and skip occupy the same spot below the buttons, and both start inactive.
        menuWindow.share.SetActive(false);
        menuWindow.skip = button("skip", menuObject.transform, 0, -1.5f, 3, 0.8f, -0.1f);
        menuWindow.skipText = text("skipText", menuWindow.skip.transform, 0, 0);
        menuWindow.skip.SetActive(false);
        menuWindow.text = text("pauseText", menuObject.transform, 0, 1.1f);
        menuWindow.nextSprite = new Sprite("next");

        GameObject tip = make("tipWindow", null, 0, 0, 0, 8, 5);
        // The tip window and the progress clock start at zero scale, so show() leaves them out
        // until they grow.
        tip.transform.localScale = Vector3.zero;
        TipWindow tipWindow = tip.AddComponent<TipWindow>();
        tipWindow.tipRenderer = sprite(make("tipImage", tip.transform, 0, 0.3f, -0.1f, 6, 3.5f));
        tipWindow.audioManager = audioManager;
        button("tipClose", tip.transform, 3.6f, 2.1f, 0.8f, 0.8f, -0.1f);

        GameObject objectivesObject = make("objectivesWindow", null, 0, 0, 0, 8, 2.5f);
        ObjectivesWindow objectivesWindow = objectivesObject.AddComponent<ObjectivesWindow>();
        objectivesWindow.text = text("objectivesText", objectivesObject.transform, 0, 0);
        objectivesWindow.tipWindow = tipWindow;

        // The clock is a camera child at local (0, 1.8, 3), with an Image and a countdown text on
        // it.
        GameObject clock = make("progressClock", cam.transform, 0, 1.8f, 3, 2, 2);
        clock.transform.localScale = Vector3.zero;
        ProgressClock progressClock = clock.AddComponent<ProgressClock>();
        progressClock.image = clock.AddComponent<Image>();
        progressClock.timerText = text("countdownText", clock.transform, 0, 0);

        // The target sensor is a 1.5 square trigger at z 1.
        VehicleTargetSensor targetSensor = make("targetSensor", null, 0, 0, 1, 1.5f, 1.5f, trigger: true).AddComponent<VehicleTargetSensor>();
        VehicleTargetPointer targetPointer = new GameObject("targetPointer").AddComponent<VehicleTargetPointer>();
        targetPointer.arrow = make("arrow", targetPointer.transform, 0, 0, -7, 0.8f, 0.8f);

        Transform gui = make("guiLayer", cam.transform, 0, 0, 2).transform;
        GameScene scene = new GameObject("gameScene").AddComponent<GameScene>();
        // controls must run before the next lines, which parent the arrow buttons and the pad
        // stick to containers that it stores on scene.
        controls(gui, scene);
        scene.leftButton = make("leftButton", scene.leftRightContainer.transform, -0.75f, 0, -0.1f, 1.2f, 1.2f);
        scene.rightButton = make("rightButton", scene.leftRightContainer.transform, 0.75f, 0, -0.1f, 1.2f, 1.2f);
        scene.upButton = make("upButton", scene.upDownContainer.transform, 0, 0.75f, -0.1f, 1.2f, 1.2f);
        scene.downButton = make("downButton", scene.upDownContainer.transform, 0, -0.75f, -0.1f, 1.2f, 1.2f);
        scene.padStick = make("padStick", scene.padBase.transform, 0, 0, -0.1f, 0.8f, 0.8f);
        // catchNotPressed is the sprite that make gave the catch button.
        scene.catchSpriteRenderer = sprite(scene.catchButton);
        scene.catchNotPressed = scene.catchSpriteRenderer.sprite;
        scene.catchPressed = new Sprite("catchPressed");
        scene.guiLayer = gui.gameObject;
        scene.menuWindow = menuObject;
        scene.pauseText = menuWindow.text;
        scene.objectivesText = objectivesWindow.text;
        scene.countdownText = progressClock.timerText;
        scene.globalGameAudioManager = audioManager;
        scene.progressClock = progressClock;
        scene.tipWindow = tipWindow;
        scene.objectivesWindow = objectivesWindow;
        scene.targetSensor = targetSensor;
        scene.targetPointer = targetPointer;
    }

    // The game's eight controls on the gui layer, in the scene script's fields of the same names.
    private static void controls(Transform gui, MonoBehaviour scene)
    {
        (string field, string name, float y, float width, float height)[] controls =
        {
            ("padBase", "padbase", -2.2f, 2, 2), ("leftRightContainer", "leftRightController", -2.6f, 3, 1.4f),
            ("upDownContainer", "upDownController", -0.3f, 1.4f, 3), ("catchButton", "catchButton", -0.2f, 1.2f, 1.2f),
            ("pauseButton", "pauseButton", 3, 0.8f, 0.8f), ("helpButton", "helpButton", 3, 0.8f, 0.8f),
            ("switchButton", "switchButton", 3, 0.8f, 0.8f), ("destroyButton", "destroyButton", 3, 0.8f, 0.8f)
        };
        // Each control is a button at x 0, stored by reflection on scene's own type, so any script
        // with these public GameObject fields can use it. The object names, such as "padbase" for
        // padBase, are what SettingsScene matches on a press.
        foreach (var c in controls)
            scene.GetType().GetField(c.field).SetValue(scene, button(c.name, gui, 0, c.y, c.width, c.height));
    }

    /// <summary>
    /// Reuses the game's control layout under a gui layer that is a camera child. It adds back,
    /// smaller and bigger as camera children, and SettingsScene's touch handler matches their names
    /// on release.
    /// </summary>
    private static void settings()
    {
        GameObject cam = camera();
        SettingsScene settings = new GameObject("settingsScene").AddComponent<SettingsScene>();
        controls(make("guiLayer", cam.transform, 0, 0, 2).transform, settings);
        button("back", cam.transform, 5.6f, 3, 1, 1, 5);
        button("smaller", cam.transform, -0.8f, 0, 1, 1, 5);
        button("bigger", cam.transform, 0.8f, 0, 1, 1, 5);
    }
}

// The game's six scenes in build order, laid out in code with just the objects that the scripts
// look up or are handed; buttons are wired as the scenes' inspectors wire them.
using System;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

static class Scenes
{
    /// <summary>
    /// The array index is the build index: Start(0) lays out Splash, and LoadScene by name searches
    /// these names. The two missions differ only in wave count, 2 and 3.
    /// </summary>
    public static readonly (string name, Action layout)[] All =
    {
        ("Splash", Splash),
        ("MainMenu", MainMenu),
        ("GunSelection", GunShop),
        ("LevelSelection", LevelSelection),
        ("Mission1", () => Mission(2)),
        ("Mission2", () => Mission(3)),
    };

    /// <summary>
    /// Every new GameObject joins Engine.Objects in its constructor, so a call here is all it takes
    /// to put the object in the current scene.
    /// </summary>
    static GameObject Add(string name, GameObject parent = null, bool active = true)
    {
        GameObject gameObject = new GameObject(name);
        // A null parent converts to false, which leaves the object at the root.
        if (parent)
        {
            // Adds the transform to the parent's children, which Show walks and activeInHierarchy
            // climbs.
            gameObject.transform.SetParent(parent.transform, false);
        }
        // An inactive object hides its whole subtree from GameObject.Find and from the frame loop
        // until something activates it.
        gameObject.SetActive(active);
        return gameObject;
    }

    static Text Label(string name, GameObject parent) => Add(name, parent).AddComponent<Text>();

    /// <summary>
    /// Without onClick the button has no listener, so clicking it from the host does nothing unless
    /// a script adds one; the mission HUD's buttons are made this way and handed to GameManager.
    /// </summary>
    static Button Tap(string name, GameObject parent, Action onClick = null)
    {
        Button button = Add(name, parent).AddComponent<Button>();
        if (onClick != null)
        {
            button.onClick.AddListener(onClick);
        }
        return button;
    }

    // A scene's script on an object of its own, with the AudioSource that its clicks play on.
    static T Script<T>(string name) where T : MonoBehaviour, new()
    {
        GameObject gameObject = Add(name);
        // The AudioSource goes on first, so it is already there when the script is first sent
        // Awake on the next frame.
        gameObject.AddComponent<AudioSource>();
        return gameObject.AddComponent<T>();
    }

    /// <summary>
    /// This is a property, so each read makes a new clip; every clip is named click.
    /// </summary>
    static AudioClip Click => new AudioClip { name = "click" };

    /// <summary>
    /// A blank sprite that carries only its name, which is what Show prints.
    /// </summary>
    static Sprite Art(string name) => new Sprite { name = name };

    static void Splash()
    {
        GameObject title = Add("Title");
        // Starting empty, the title is listed with " fill 0" by show.
        title.AddComponent<Image>().fillAmount = 0;
        title.AddComponent<Splash>();
    }

    static void MainMenu()
    {
        MainMenuScene menu = Script<MainMenuScene>("MainMenu");
        menu.click = Click;
        // Each button calls the menu's method directly; these object names are what the host's
        // click command uses.
        Tap("Play", menu.gameObject, menu.Playbutton);
        Tap("RateUs", menu.gameObject, menu.Button_Rateus);
        Tap("MoreApps", menu.gameObject, menu.MoreAppsLink);
        Tap("Quit", menu.gameObject, menu.Onyesclick);
    }

    static void GunShop()
    {
        // A bare Canvas with nothing under it.
        Add("Canvas").AddComponent<Canvas>();
        GunSelection shop = Script<GunSelection>("GunShop");
        shop.buttonClick = Click;
        shop.Cars = new GameObject[4];
        for (int i = 0; i < shop.Cars.Length; i++)
        {
            // A fresh copy on each pass: otherwise every lambda would capture i itself and every
            // button would call SelectGunInside(4).
            int gun = i;
            // Only Gun0 starts active, so show lists just that gun.
            shop.Cars[i] = Add("Gun" + i, shop.gameObject, i == 0);
            Tap("GunButton" + i, shop.gameObject, () => shop.SelectGunInside(gun));
        }
        shop.Specs = new GameObject[3];
        for (int i = 0; i < shop.Specs.Length; i++)
        {
            // These are Stat1 to Stat3, and each is an Image that starts empty.
            shop.Specs[i] = Add("Stat" + (i + 1), shop.gameObject);
            shop.Specs[i].AddComponent<Image>().fillAmount = 0;
        }
        shop.carselectiontext = Label("Price", shop.gameObject);
        shop.totalcashyouhave = Label("Coins", shop.gameObject);
        // The shop keeps the buttons' transforms, not the Button components.
        shop.buybutton = Tap("Buy", shop.gameObject, shop.BuyButton).transform;
        shop.select = Tap("Select", shop.gameObject, shop.SelectButton).transform;
        shop.back = Tap("Back", shop.gameObject, shop.BackButton).transform;
    }

    static void LevelSelection()
    {
        LevelSelectionScript levels = Script<LevelSelectionScript>("LevelSelection");
        levels.Click = Click;
        levels.leftPanal = Add("LeftPanel", levels.gameObject);
        levels.rightPanal = Add("RightPanel", levels.gameObject);
        // The right panel starts 1280 units to the right, so show prints it with "anchored (1280,
        // 0, 0)".
        levels.rightPanal.GetComponent<RectTransform>().anchoredPosition = new Vector3(1280, 0, 0);
        levels.locks = new Transform[20];
        for (int i = 0; i < levels.locks.Length; i++)
        {
            int level = i;
            // Levels 0 to 9 go on the left panel and 10 to 19 on the right; level keeps each
            // button's own index, as gun does above.
            Button button = Tap("Level" + i, i < 10 ? levels.leftPanal : levels.rightPanal, () => levels.CheckLevelIslocked(level));
            // Every lock starts hidden under its button, so show omits it until a script activates
            // it.
            levels.locks[i] = Add("Lock" + i, button.gameObject, false).transform;
        }
        levels.levelTarget = Label("Target", levels.gameObject);
        levels.score = Label("Coins", levels.gameObject);
        levels.Loading = Add("Loading", levels.gameObject, false);
        Tap("Left", levels.gameObject, levels.Left_click);
        Tap("Right", levels.gameObject, levels.Right_click);
        Tap("Play", levels.gameObject, levels.Play);
        Tap("Back", levels.gameObject, levels.Back);
    }

    // A mission with the given number of waves of two terrorists: the first of each walks the
    // waypoints, the second stands idle.
    static void Mission(int waveCount)
    {
        GameObject hud = Add("HUD");
        GameObject manager = Add("EnemyManager");
        GameManager game = manager.AddComponent<GameManager>();
        game.text_kill = Label("Kills", hud);
        Label("TimerText", hud);
        game.Pause_button = Tap("Pause", hud);
        Add("EffectsPanal", hud);
        game.waveIndicator = Add("WaveBanner", hud);
        // The banner waits off to the left, at anchored x -900.
        game.waveIndicator.GetComponent<RectTransform>().anchoredPosition = new Vector3(-900, 0, 0);
        Label("WaveText", game.waveIndicator);

        // The dialogs are roots rather than HUD children, and they start inactive, so their
        // buttons can't be clicked until they are shown.
        game.game_pause_dialog = Add("PauseDialog", null, false);
        game.Resume_button = Tap("Resume", game.game_pause_dialog);
        game.Restart_gamepause = Tap("PauseRestart", game.game_pause_dialog);
        game.Mainmenu_pause = Tap("PauseMainMenu", game.game_pause_dialog);

        GameObject over = game.game_over_dialog = Add("GameOverDialog", null, false);
        game.game_over_dialog_image = Add("Result", over);
        game.game_over_dialog_image.AddComponent<Image>().sprite = Art("levelComplete");
        // NewLevelUnlocked sits inside Notice; neither object is handed to GameManager.
        Add("NewLevelUnlocked", Add("Notice", over));
        game.Next_button = Tap("Next", Add("NextPanel", over));
        game.Restart_gameOver = Tap("Restart", over);
        game.Mainmenu_gameover = Tap("MainMenu", over);
        game.game_overTimer = Label("Time", over);
        game.game_overHeadShot = Label("HeadShots", over);
        game.game_overTotolKill = Label("TotalKills", over);
        game.game_overReward = Label("Reward", over);

        // The popup is an inactive root with an Image and a one-second clip named popup, which
        // Animation.Play records as playing.
        game.effectImage = Add("PopUp", null, false);
        game.effectImage.AddComponent<Image>();
        game.effectImage.AddComponent<Animation>().clip = new AnimationClip { name = "popup", length = 1 };
        game.headshotImg = Art("headshot");
        game.threecoinsImage = Art("threecoins");
        game.sixcoinsImage = Art("sixcoins");
        game.ninecoinsImage = Art("ninecoins");
        game.levelFailedImage = Art("levelFailed");
        game.button_clicksound = Click;

        Transform[] waypoints = new Transform[3];
        for (int i = 0; i < waypoints.Length; i++)
        {
            waypoints[i] = Add("Waypoint" + (i + 1)).transform;
            // Waypoints are placed at (0, 0, 10), (10, 0, 10) and (10, 0, 0): x is 0 only for the
            // first, and z is 0 only for the last.
            waypoints[i].position = new Vector3(i == 0 ? 0 : 10, 0, i == 2 ? 0 : 10);
        }
        Enemy enemies = manager.AddComponent<Enemy>();
        // There is one wave object per wave; Enemy.Awake totals their children, so Mission(2)
        // counts 4 enemies.
        enemies.waves = new GameObject[waveCount];
        // The count runs across waves, so names never repeat: Mission(3) gives Terrorist1 to
        // Terrorist6, two to a wave.
        int number = 0;
        for (int wave = 0; wave < waveCount; wave++)
        {
            // Waves start inactive; Enemy.StartAction activates the current one.
            enemies.waves[wave] = Add("Wave" + (wave + 1), null, false);
            for (int i = 0; i < 2; i++)
            {
                GameObject terrorist = Add("Terrorist" + ++number, enemies.waves[wave]);
                // The agent steps straight toward its destination each frame.
                terrorist.AddComponent<NavMeshAgent>();
                terrorist.AddComponent<Animation>();
                Petroling patrol = terrorist.AddComponent<Petroling>();
                // The idle terrorist gets an empty array rather than null, and a speed of 0.
                patrol.petrolpoints = i == 0 ? waypoints : new Transform[0];
                patrol.moveSpeed = i == 0 ? 4 : 0;
            }
        }

        GameObject player = Add("Player");
        player.AddComponent<FPSPlayer>();
        HealthManager health = player.AddComponent<HealthManager>();
        health.healththreshold = 50;
        // Two spots for health boxes, at (-5, 0, 5) and (5, 0, -5).
        health.boxPositions = new[] { Add("HealthBox1").transform, Add("HealthBox2").transform };
        health.boxPositions[0].position = new Vector3(-5, 0, 5);
        health.boxPositions[1].position = new Vector3(5, 0, -5);
        // The pickup is a hidden template. Copies made by Instantiate come out active and named
        // "HealthPickup(Clone)", which is the name the host's pickup command needs.
        health.healthAid = Add("HealthPickup", null, false);
        health.healthAid.AddComponent<HealthPickup>();
        Rotate turn = health.healthAid.AddComponent<Rotate>();
        // Spins about the y axis.
        turn.rotationaxis = new Vector3(0, 1, 0);
        turn.speed = 2;
    }
}

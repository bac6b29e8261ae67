// The three scenes that the game's scripts name, built in code as their scene files would hold
// them (../shared/scenes.md): serialized fields are set by name, as Unity's serializer would, and
// UnityEvents are joined with AddListener, as the inspector would.
using System.Reflection;
using CameraController;
using DefaultNamespace.Enemyes;
using DefaultNamespace.Game;
using DefaultNamespace.Objects;
using DefaultNamespace.ScenesScripts;
using DefaultNamespace.UIInterface;
using TMPro;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Events;
using UnityEngine.Playables;
using UnityEngine.UI;

public static class Scenes
{
    public static void MainMenu()
    {
        var cameraObject = Go("Main Camera", 0, 1, -10, tag: "MainCamera");
        var body = Go("Menu Body", 0, 0, -8);
        Add<BoxCollider>(body, "size", Vector3.one * 0.5f);
        Add<UserButton>(cameraObject, "camera", Add<Camera>(cameraObject), "body", body);
        string[] names = { "Start", "Options", "Exit" };
        var lights = new MainMenuLightButton[3];
        for (int i = 0; i < 3; i++)
        {
            var button = Go(names[i], 3 * i - 3, 1, 0);
            Add<BoxCollider>(button);
            Add<Light>(Go(names[i] + " Light", parent: button));
            lights[i] = Add<MainMenuLightButton>(button, "colorEnter", new Color(1, 0.8f, 0.4f), "colorPress", new Color(1, 0.3f, 0.2f),
                "ignoreUnityMethods", true);
        }
        var levelButton = Go("Level Button", 0, -2, 0);
        Add<BoxCollider>(levelButton);
        Add<LevelButton>(levelButton);

        var windowsObject = Go("Menu Windows");
        var mainPanel = Go("Main Panel");
        var optionsPanel = Go("Options Panel", active: false);
        var aboutPanel = Go("About Panel", active: false);
        var windows = Add<MainMenuWindows>(windowsObject, "MainMenu", mainPanel, "Options", optionsPanel, "About", aboutPanel,
            "mmlbStart", lights[0], "mmlbOptions", lights[1], "mmlbExit", lights[2]);
        var level = Add<MainMenuChangeLevel>(windowsObject);
        var site = Add<MainMenuOpenURL>(windowsObject, "url", "https://example.com/ghost-game");
        Add<PlayableDirector>(Go("Intro"), "duration", 2.0).stopped += d => windows.SetInteractableButton();
        windows.buttonAbout = Button("About", mainPanel, windows.OpenAboutMenu);
        Button("Level", mainPanel, level.ChangeScene);
        Button("Quit", mainPanel, windows.ExitGame);
        Volume(optionsPanel);
        Button("Options Back", optionsPanel, windows.OpenMainMenu);
        var about = Add<MMAbout>(aboutPanel, "FirtsPage", Go("About Page 1", parent: aboutPanel),
            "SecondPage", Go("About Page 2", parent: aboutPanel, active: false));
        Button("Next Page", aboutPanel, about.ToSecondPage);
        Button("Previous Page", aboutPanel, about.ToFirstPage);
        Button("Site", aboutPanel, site.openURL);
        Button("About Back", aboutPanel, windows.OpenMainMenu);

        var timeline = Add<PlayableDirector>(Go("Start Timeline"), "duration", 3.0);
        var startGame = Add<MMStartGame>(Go("Start Game"), "directorTimeline", timeline);
        timeline.stopped += d => startGame.ChangeLevel();
        var music = Go("Music");
        Add<AudioSource>(music);
        var volumeDown = Add<MMASoftVolumeDown>(music);
        var slider = Go("Slider");
        Add<MainMenuSlider>(slider, "beginSlider", Go("Begin", -2, -3, 0, slider).transform,
            "endSlider", Go("End", 2, -3, 0, slider).transform, "mainCamera", cameraObject.GetComponent<Camera>());
        Add<MainMenu_Cursor>(Go("Menu Cursor"));

        var fake = Go("Fake Player", 0, -20, 0);
        Add<SphereCollider>(fake, "isTrigger", true, "radius", 2f);
        Add<Animator>(fake);
        var bullet = Go("Bullet");
        Add<Rigidbody2D>(bullet);
        Engine.Objects.Remove(bullet);
        var spawnCamera = Go("Spawn Camera", 0, 1, -10);
        var figure = Add<MainMenuFakePlayer>(fake, "Shoot_Point", Go("Shoot Point", 0, 1, 0, fake).transform, "Bullet", bullet,
            "GunShotSFX", Add<AudioSource>(fake), "cameraForSpawn", Add<Camera>(spawnCamera, "orthographic", true, "orthographicSize", 5f));

        lights[0].OnPressButton.AddListener(startGame.PressButtonStart);
        lights[0].OnPressButton.AddListener(volumeDown.StartVolumeDown);
        lights[0].OnPressButton.AddListener(figure.StopShooting);
        lights[1].OnPressButton.AddListener(windows.OpenOptions);
        lights[2].OnPressButton.AddListener(level.QuitGame);
    }

    public static void EnemyTest()
    {
        var (player, camera, body) = PlayerRig();
        var controller = player.GetComponent<CharacterController>();
        var playerAudio = Add<AudioSource>(player);
        var hpSlider = Add<Slider>(Go("HP Slider"), "maxValue", 100f);
        hpSlider.SetValueWithoutNotify(100);
        var hpText = Add<TMP_Text>(Go("HP Text"), "text", "100");

        var inventory = Go("Inventory", tag: "Inventor");
        string[] items = { "Key", "Amulet", "Candle" };
        var counts = new TMP_Text[3];
        var icons = new Image[3];
        for (int i = 0; i < 3; i++)
        {
            counts[i] = Add<TMP_Text>(Go(items[i] + " Count", parent: inventory), "enabled", false);
            icons[i] = Add<Image>(Go(items[i] + " Icon", parent: inventory), "enabled", false);
        }
        Add<InventorController>(inventory, "_texts", counts, "_imagesOfObjects", icons);
        var hint = Go("Hint Text", tag: "TextController");
        var textOnOff = Add<TextOnOff>(hint, "_text", Add<TMP_Text>(hint, "color", new Color(1, 1, 1, 0)), "_duration", 0.5f);
        var blackPanel = Add<Image>(Go("Black Panel"), "color", new Color(0, 0, 0, 0));
        var musicObject = Go("Music");
        var music = Add<AudioSource>(musicObject, "volume", 0f);
        Add<MusicManager>(musicObject, "_duration", 2f, "_mainMusic", music);
        var gameManager = Add<GameManager>(Go("Game Manager"), "_blackPanel", blackPanel, "_mainMusic", music, "_playerCollider", controller);

        Add<PlayerCollision>(player, "_gameManager", gameManager, "_slider", hpSlider, "_hpText", hpText, "_playerHillDelay", 1f,
            "_damageDelay", 1f, "_audioSource", playerAudio, "_pickClip", new AudioClip { name = "hurt" });
        Add<PlayerInteract>(player, "_textOnOff", textOnOff, "_audioSource", playerAudio, "_takeClip", new AudioClip { name = "take" });
        Add<BodyMode>(player, "body", body);
        var zone = Go("Attack Zone", 0, 0, 1, body);
        Add<BoxCollider>(zone, "isTrigger", true, "size", Vector3.one * 2);
        Add<PlayerAtack>(zone, "_damage", 50, "_particleSystemSlash", Add<ParticleSystem>(zone), "_playerTransform", player.transform,
            "_audioSource", Add<AudioSource>(zone), "_audioClip", new AudioClip { name = "hit" },
            "_audioSlash", new AudioClip { name = "slash" }, "_readyDelay", 0.5f);
        Add<CursorState>(Go("Cursor"));

        var pauseMenu = Go("Pause Menu");
        var pause = Go("Pause", parent: pauseMenu);
        var pauseMain = Go("Pause Main", parent: pause);
        var pauseOptions = Go("Pause Options", parent: pause);
        var menu = Add<PauseMenu>(pauseMenu, "pauseGroup", pause, "mainGroup", pauseMain, "optionsGroup", pauseOptions);
        Button("Resume", pauseMain, menu.DisablePauseMenu);
        Button("Options", pauseMain, menu.OpenOptions);
        Button("Main Menu", pauseMain, menu.GoToMainMenu);
        Volume(pauseOptions);
        Button("Options Back", pauseOptions, menu.CloseOptions);

        var first = Add<FirstTutorial>(Go("First Tutorial"), "CGhostHelper", Add<CanvasGroup>(Go("Ghost Helper")),
            "CFrameHelper", Add<CanvasGroup>(Go("Frame Helper")));
        Add<Trigger>(TriggerBox("Tutorial Start", 0, 1, 0)).OnPlayerEnter.AddListener(first.StartUppear);
        Add<Trigger>(TriggerBox("Tutorial End", 0, 1, 3)).OnPlayerEnter.AddListener(first.StartHiding);
        var second = Add<SecondTutorial>(Go("Second Tutorial"), "CGhostHelper", Add<CanvasGroup>(Go("Door Helper")));

        Add<Key>(TriggerBox("Key", 0, 1, 5), "_objectIndex", 0);
        var doorObject = TriggerBox("Door", 0, 1, 8);
        var door = Add<Door>(doorObject, "_doorAnimation", Add<Animator>(doorObject), "_doorCollider", Add<BoxCollider>(doorObject),
            "_doorTrig", doorObject.GetComponent<BoxCollider>());
        door.OnUseMe.AddListener(second.StartUppear);
        door.OnSuccess.AddListener(second.StartHiding);
        var tissue = Go("Tissue", 0, 2, 13);
        Add<BoxCollider>(tissue);
        var leverObject = TriggerBox("Lever", 0, 1, 11);
        Add<Lever>(leverObject, "_animator", Add<Animator>(leverObject), "_tissue", Add<Tissue>(tissue, "_speed", 2f, "_minPos", -3f),
            "_leverTrigger", leverObject.GetComponent<BoxCollider>());
        Add<SwetchkaSecondBeh>(TriggerBox("Amulet", 0, 1, 15), "_objectIndex", 1);
        var barrier = TriggerBox("Barrier", 0, 1, 18);
        Add<Swetchkas>(barrier, "_trCol", barrier.GetComponent<BoxCollider>(), "_Collider", Add<BoxCollider>(barrier),
            "_swetchka", Go("Barrier Candles", parent: barrier), "_EffectObj", Go("Barrier Effect", parent: barrier));
        Add<SwetchkaSecondBeh>(TriggerBox("Candle", 0, 1, 20), "_objectIndex", 2);

        var secret = Go("Secret Player", 20, 1, 20, active: false);
        Add<CharacterController>(secret);
        Walker(secret, camera, Go("Secret Body", parent: secret));
        Add<PlayerInteract>(secret, "_textOnOff", textOnOff, "_audioSource", Add<AudioSource>(secret), "_takeClip", new AudioClip { name = "take" });
        Add<MirrorObj>(TriggerBox("Portal Mirror", 0, 1, 23), "_player", player, "_sicretPlayer", secret, "_itIsPortalTo", true,
            "_gameManager", gameManager);
        Add<MirrorObj>(TriggerBox("Return Mirror", 17, 1, 20), "_player", player, "_sicretPlayer", secret, "_gameManager", gameManager);
        Add<MirrorObj>(TriggerBox("Final Mirror", 20, 1, 24), "_player", player, "_sicretPlayer", secret, "_isItFinalDoor", true,
            "_gameManager", gameManager);

        var enemyObject = Go("Enemy", -10, 1, 0, active: false);
        Add<SceneManagment>(TriggerBox("Enemy Gate", -3, 1, 0), "_gameObject", enemyObject);
        var canvas = Go("Enemy Canvas");
        var enemyHp = Add<Slider>(Go("Enemy HP", parent: canvas), "maxValue", 100f);
        enemyHp.SetValueWithoutNotify(100);
        Add<BoxCollider>(enemyObject, "size", new Vector3(1, 2, 1));
        Add<SphereCollider>(enemyObject, "isTrigger", true, "radius", 5f);
        var enemy = Add<Enemy>(enemyObject, "_rigidbody", Add<Rigidbody>(enemyObject), "_meshAgent", Add<NavMeshAgent>(enemyObject, "speed", 2f),
            "_transformCanvas", canvas, "_slider", enemyHp, "_offset", 3f);
        enemy.OnVelocityChanged.AddListener(Add<AnimationFantasma>(enemyObject, "animator", Add<Animator>(enemyObject)).SetSpeed);

        var mask = Go("Mask");
        Add<MeshRenderer>(mask);
        Add<MaskObject>(mask);
    }

    public static void Cemetry()
    {
        var (player, _, _) = PlayerRig();
        var blackPlane = Add<Image>(Go("Black Plane"), "color", new Color(0, 0, 0, 0));
        var music = Add<AudioSource>(Go("Music"), "isPlaying", true);
        var gate = Add<Animator>(Go("Gate"));
        var endingCamera = Go("Ending Camera", active: false);
        Add<Camera>(endingCamera);
        Add<EndingBeh>(TriggerBox("Ending", 0, 1, 4), "_blackPlane", blackPlane, "_player", player, "_camera", endingCamera,
            "_animator", gate, "_mainMusic", music);
        Add<CursorState>(Go("Cursor"));
    }

    /// <summary>The Floor, the Player with its Body, and the Camera Pivot that follows it with the Main Camera.</summary>
    static (GameObject player, Camera camera, GameObject body) PlayerRig()
    {
        Add<BoxCollider>(Go("Floor", 0, -0.5f, 0), "size", new Vector3(100, 1, 100));
        var player = Go("Player", 0, 1, 0, tag: "Player");
        Add<CharacterController>(player);
        var pivot = Go("Camera Pivot");
        var camera = Add<Camera>(Go("Main Camera", 0, 2, -6, pivot, "MainCamera"));
        Add<RotateCenterCamera>(pivot, "pointForRotate", pivot, "mouseControl", true);
        Add<ClonePositionEveryFrame>(pivot, "objectTarget", player);
        var body = Go("Body", parent: player);
        var fantasma = Add<AnimationFantasma>(body, "animator", Add<Animator>(body));
        Walker(player, camera, body).OnVelocityChanged.AddListener(fantasma.SetSpeed);
        return (player, camera, body);
    }

    static PlayerMovement Walker(GameObject player, Camera camera, GameObject body) =>
        Add<PlayerMovement>(player, "speedVH", 3f, "standartHeight", 2f, "gravityValue", -9.81f, "jumpHeight", 1f,
            "gravityJumpVelocity", -2f, "playerCamera", camera, "bodyVisual", body);

    /// <summary>The options' volume setting: a 0..1 slider and a field, joined to the master volume.</summary>
    static void Volume(GameObject parent)
    {
        var volume = Go("Volume", parent: parent);
        var setting = Add<ScriptSliderPanelSetting>(volume, "slider", Add<Slider>(Go("Volume Slider", parent: volume)),
            "inputField", Add<TMP_InputField>(Go("Volume Field", parent: volume)));
        setting.OnValueChanged.AddListener(Add<CanvasSettings>(volume, "mmSliderCommonSound", setting).SetMasterVolume);
    }

    static Button Button(string name, GameObject parent, UnityAction onClick)
    {
        var button = Add<Button>(Go(name, parent: parent));
        button.onClick.AddListener(onClick);
        return button;
    }

    static GameObject TriggerBox(string name, float x, float y, float z)
    {
        var g = Go(name, x, y, z);
        Add<BoxCollider>(g, "isTrigger", true);
        return g;
    }

    static GameObject Go(string name, float x = 0, float y = 0, float z = 0, GameObject parent = null, string tag = "Untagged", bool active = true)
    {
        var g = new GameObject(name) { tag = tag, activeSelf = active };
        if (parent != null) g.transform.parent = parent.transform;
        g.transform.localPosition = new Vector3(x, y, z);
        return g;
    }

    /// <summary>Adds a component and sets its serialized fields by name: name, value, name, value...</summary>
    static T Add<T>(GameObject g, params object[] fields) where T : Component, new()
    {
        var c = g.AddComponent<T>();
        for (int i = 0; i < fields.Length; i += 2)
            typeof(T).GetField((string)fields[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(c, fields[i + 1]);
        return c;
    }
}

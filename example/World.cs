// The scenes and prefabs that Unity would load from the project's assets, built as plain objects.
// Art is a blank placeholder: a named sprite or clip with nothing in it.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using com.ootii.Actors;
using com.ootii.Actors.AnimationControllers;
using com.ootii.Actors.Combat;
using com.ootii.Game;
using com.ootii.Input;
using com.ootii.MotionControllerPacks;
using com.ootii.Timing;

static class World
{
    /// <summary>
    /// Scene 0 is the menu and scene 1 the level. The prefab paths are the ones the game passes to
    /// Resources.Load, such as "Menu/LevelClearMenu" in MyCarControl.
    /// </summary>
    public static void Register()
    {
        Engine.RegisterScene(0, MenuScene);
        Engine.RegisterScene(1, LevelScene);
        for (int n = 1; n <= 26; n++)
        {
            // The number is copied into a local so each lambda builds its own level. The path
            // appends the number to "Level1", so level 1 gives "Levels/Level11" and level 12 gives
            // "Levels/Level112".
            int level = n;
            Engine.RegisterPrefab("Levels/Level1" + level, () => LevelPrefab(level));
        }
        Engine.RegisterPrefab("Arrow", Arrow);
        Engine.RegisterPrefab("Menu/PauseMenu", () => Menu("PauseMenu", "PauseSubMenu", "ResumeButton", "RestartButton", "MenuButton"));
        Engine.RegisterPrefab("Menu/LevelClearMenu", LevelClearMenu);
        Engine.RegisterPrefab("Menu/GameOverMenu", GameOverMenu);
        Engine.RegisterPrefab("Menu/RateUsMenu", RateUsMenu);
        // The Loading component loads Constants.scenetoload in its Start.
        Engine.RegisterPrefab("Menu/Loading", () => With<Loading>(Make("Loading")));
        Engine.RegisterPrefab("Menu/MainMenu", () => Make("MainMenu"));
        Engine.RegisterPrefab("Menu/LevelSelection", LevelSelection);
    }

    /// <summary>The managers that live for the whole run.</summary>
    public static void CreateManagers()
    {
        // Every manager here except TimeManagerCore goes through Keep, which marks it with
        // DontDestroyOnLoad so it outlasts scene loads. The AdsManager object is also tagged
        // AdsManager.
        Keep(With<AdsManager>(Make("AdsManager", null, "AdsManager")));
        Keep(With<PlayGamesManager>(Make("PlayGamesManager")));
        Keep(With<FirebaseManager>(Make("FirebaseManager")));
        GameObject audio = Keep(With<AudioSource>(Make("AudioManager")));
        // The AudioSource is added before AudioManager, whose Awake looks it up. playSFX matches
        // clips by name, so these four names are the only sounds it can play.
        audio.AddComponent<AudioManager>().clips = Clips("LevelClearSfx", "LevelFailedSfx", "DefaultButtonSfx", "PlayButtonSfx");
        With<TimeManagerCore>(Make("TimeManagerCore"));
        Keep(With<TargetingReticle>(Make("TargetingReticle")));
    }

    /// <summary>
    /// A null parent leaves the object at the root, and the tag is set only when one is given.
    /// </summary>
    static GameObject Make(string name, Transform parent = null, string tag = null)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent;
        if (tag != null) { go.tag = tag; }
        return go;
    }

    /// <summary>
    /// Returns the object rather than the component, so calls can nest to stack components on one
    /// object, as With&lt;Animator&gt;(With&lt;ActorController&gt;(...)) does for the archer.
    /// </summary>
    static GameObject With<T>(GameObject go) where T : Component, new()
    {
        go.AddComponent<T>();
        return go;
    }

    static GameObject Keep(GameObject go)
    {
        Object.DontDestroyOnLoad(go);
        return go;
    }

    /// <summary>
    /// Each placeholder clip carries only a name, which is all that name lookups such as
    /// AudioManager.playSFX compare.
    /// </summary>
    static AudioClip[] Clips(params string[] names)
    {
        return names.Select(n => new AudioClip { name = n }).ToArray();
    }

    static Sprite[] Sprites(params string[] names)
    {
        return names.Select(n => new Sprite { name = n }).ToArray();
    }

    static void LevelScene()
    {
        GameObject manager = Make("GameManager", null, "GameManager");
        manager.AddComponent<GameManager>();
        manager.AddComponent<TimeScaleHandler>();
        Make("Levels", null, "Levels");

        Transform hud = Make("HudMenu", null, "HudMenu").transform;
        With<HudMenuListener>(Make("PauseButton", hud));
        With<HudMenuListener>(Make("CameraButton", hud));
        // Each label's tag equals its name, so it can be found either by name or by tag.
        foreach (string label in new[] { "BulletLeftLabel", "TargetLeftLabel", "TargetRequiredLabel", "ShotScore", "ShotMissed", "CreditText" })
        {
            With<UILabel>(Make(label, hud, label));
        }
        With<UISprite>(Make("HealthBar", hud, "HealthBar"));

        // The banner stays at the root, outside the HUD, and holds the current-level label that
        // the timer is given.
        GameObject banner = Make("CurrentLevelLAbel", null, "CurrentLevelLAbel");
        GameObject timerObject = Make("Timer", hud);
        Timer timer = timerObject.AddComponent<Timer>();
        timer.timerBar = Make("TimerBar", timerObject.transform).AddComponent<UISprite>();
        timer.timerLabel = With<UILabel>(Make("TimerLabel", timerObject.transform));
        timer.currentLevel = Make("CurrentLevelText", banner.transform).AddComponent<UILabel>();
        timer.currentLevelBG = banner;

        GameObject mainCamera = Make("MainCamera", null, "MainCamera");
        mainCamera.transform.position = new Vector3(0f, 1.6f, -2f);
        Camera main = mainCamera.AddComponent<Camera>();
        CameraManager cameras = mainCamera.AddComponent<CameraManager>();
        cameras.MainCamera = main;
        cameras.FrontCamera = Make("FrontCamera").AddComponent<Camera>();
        // The front camera starts off, so CameraManager.ChangeCamera switches to it: the main
        // camera goes from on to off, and the front camera is set to the opposite, on.
        cameras.FrontCamera.enabled = false;

        GameObject player = With<AudioSource>(Make("Player", null, "Player"));
        player.AddComponent<MyCarControl>();
        SoundManager sounds = player.AddComponent<SoundManager>();
        AudioClip[] clips = Clips("CollisionSound", "WinningSound", "FailSound");
        sounds.collision = clips[0];
        sounds.winningSound = clips[1];
        sounds.failSound = clips[2];

        // ActorController and Animator sit on the same object. Its MyPlayer tag is what the host's
        // press, release and anim commands look up.
        GameObject archer = With<Animator>(With<ActorController>(Make("DefaultAvatar", null, "MyPlayer")));
        Make("RightIndexDistal", archer.transform).transform.position = new Vector3(0.2f, 1.4f, 0.3f);
        Make("Spine", archer.transform).transform.position = new Vector3(0f, 1f, 0f);
        Make("Chest", archer.transform).transform.position = new Vector3(0f, 1.3f, 0f);
        GameObject bow = Make("Bow", archer.transform);
        bow.transform.position = new Vector3(0f, 1.4f, 0.6f);
        MotionController motions = archer.AddComponent<MotionController>();
        motions.Stance = 10;
        // This ButtonInputSource is the input that the host's press and release commands drive.
        motions._InputSource = archer.AddComponent<ButtonInputSource>();
        motions._CameraTransform = mainCamera.transform;
        // The bow motion names the "Arrow" prefab registered above. Controller looks up this
        // motion in its Start to hear about each released arrow.
        motions.MotionLayers.Add(new MotionControllerLayer { Motions = { new Bow_BasicAttacks { ArrowResourcePath = "Arrow" } } });
        // SecondaryWeapon is the BowCore on the Bow child, not on the archer itself.
        archer.AddComponent<Combatant>().SecondaryWeapon = bow.AddComponent<BowCore>();
        archer.AddComponent<Controller>();
        archer.AddComponent<DemoUI>();

        Make("ArrowHitSound", null, "ArrowHitSound").AddComponent<AudioSource>().clip = Clips("ArrowHit")[0];
    }

    // The target moves on every level but each fourth: it slides, rocks or turns in turn.
    static GameObject LevelPrefab(int level)
    {
        // The level number picks the motion: level 5 gives 5 % 4 = 1 and no mover, level 6 slides,
        // level 7 rocks and level 8 turns.
        GameObject root = Make("Level1" + level);
        GameObject target = Make("Target", root.transform);
        target.transform.position = new Vector3(0.7f, 1.5f, 16.2f);
        GameObject center = With<SpriteRenderer>(Make("Center", target.transform));
        // The range 1 to 10, reversed, names the sprites from Circle10 first down to Circle1 last.
        Sprite[] circles = Sprites(Enumerable.Range(1, 10).Reverse().Select(i => "Circle" + i).ToArray());
        for (int ring = 1; ring <= 10; ring++)
        {
            // Each ring is tagged with its number, "1" to "10", which is what the host's hit
            // command looks up. All ten rings share this sprite array and the Center renderer.
            TargetImpact impact = Make("Ring" + ring, target.transform, ring.ToString()).AddComponent<TargetImpact>();
            impact.circles = circles;
            impact.Center = center;
        }
        With<Rotation>(Make("Windmill", root.transform));
        switch (level % 4)
        {
            case 2:
                target.AddComponent<vehicleMoverRepeat>();
                break;
            case 3:
                target.AddComponent<toAndFroRotation>();
                break;
            case 0:
                target.AddComponent<dollRotater>();
                break;
        }
        return root;
    }

    static GameObject Arrow()
    {
        // The Rigidbody lets InFlight recognise a flying arrow by isKinematic, and the Collider is
        // what the hit command hands to a ring.
        GameObject arrow = With<Collider>(With<Rigidbody>(Make("Arrow", null, "Arrow")));
        Make("ArrowCam", arrow.transform, "ArrowCam");
        With<TimeToLive>(Make("ArrowCamPS", arrow.transform, "ArrowCamPS"));
        return arrow;
    }

    // A popup: the root tagged with its name, child 0 a Canvas holding the sliding sub-menu and
    // its NGUI buttons.
    static GameObject Menu(string name, string subMenu, params string[] buttons)
    {
        // The sub-menu is built inside the canvas and placed at height 2. SubMenuHandler is added
        // last, once the buttons exist.
        GameObject root = Make(name, null, name);
        Transform canvas = With<Canvas>(Make("Canvas", root.transform)).transform;
        GameObject sub = With<LevelAnimation>(Make(subMenu, canvas));
        sub.transform.position = new Vector3(0f, 2f, 0f);
        foreach (string button in buttons)
        {
            With<SubMenuListener>(Make(button, sub.transform));
        }
        root.AddComponent<SubMenuHandler>();
        return root;
    }

    static GameObject LevelClearMenu()
    {
        GameObject root = Menu("LevelClearMenu", "ClearSubMenu", "NextButton", "RestartButton", "MenuButton");
        SubMenuHandler handler = root.GetComponent<SubMenuHandler>();
        handler.BonusCollectedText = Make("BonusCollectedText", root.transform).AddComponent<Text>();
        handler.StarsParent = Make("StarsParent", root.transform);
        // Six stars are made under StarsParent, named Star1 to Star6.
        for (int i = 1; i <= 6; i++)
        {
            Make("Star" + i, handler.StarsParent.transform);
        }
        return root;
    }

    static GameObject GameOverMenu()
    {
        GameObject root = Menu("GameOverMenu", "FailSubMenu", "RestartButton", "MenuButton");
        SubMenuHandler handler = root.GetComponent<SubMenuHandler>();
        handler.BonusCollectedText = Make("BonusCollectedText", root.transform).AddComponent<Text>();
        handler.DescriptionObject = With<Image>(Make("DescriptionObject", root.transform));
        // Listed in the order of Constants.gameOverReason, where 0 means time up and 1 means out
        // of arrows.
        handler.LevelFailedDescriptionSprites = Sprites("TimeUp", "OutOfArrows");
        return root;
    }

    static GameObject RateUsMenu()
    {
        GameObject root = Menu("RateUsMenu", "RateUsSubMenu", "LikeButton", "DisLikeButton");
        GameObject stars = Make("RateUsStars", root.transform);
        // The stars start hidden.
        stars.SetActive(false);
        root.GetComponent<SubMenuHandler>().rateUSStarParent = stars;
        return root;
    }

    // Each entry: Lock, Number, Button, Frame, Star1, Star2, Star3, Current; only the lock shows.
    static GameObject LevelSelection()
    {
        GameObject root = Make("LevelSelection");
        // Makes twenty-six entries, Level1 to Level26, as many as Constants.starsPerLevel holds.
        GameObject[] entries = new GameObject[26];
        for (int i = 0; i < entries.Length; i++)
        {
            entries[i] = Make("Level" + (i + 1), root.transform);
            foreach (string part in new[] { "Lock", "Number", "Button", "Frame", "Star1", "Star2", "Star3", "Current" })
            {
                // Only Lock starts active; the other seven parts start hidden.
                Make(part, entries[i].transform).SetActive(part == "Lock");
            }
        }
        root.AddComponent<LevelManager>().lockArray = entries;
        return root;
    }

    static void MenuScene()
    {
        // Names and tags are used as written, including "VahicleSelection" and the lower-case tag
        // "lockpanel".
        Transform selection = Make("VahicleSelection", null, "VahicleSelection").transform;
        Transform cars = Make("CarsCollection", selection, "CarsCollection").transform;
        // The cars are made first, so children 0 to 3 of CarsCollection are Car1 to Car4, and
        // children 4 to 7 are their stats.
        for (int i = 1; i <= 4; i++)
        {
            Make("Car" + i, cars);
        }
        for (int i = 1; i <= 4; i++)
        {
            Make("Car" + i + "Stats", cars);
        }
        GameObject lockPanel = With<UIPanel>(Make("LockPanel", selection, "lockpanel"));
        With<UILabel>(Make("LockLabel", lockPanel.transform));
        foreach (string button in new[] { "LeftButton", "RightButton", "BackButton", "NextButton" })
        {
            With<VahicleSelectionListener>(Make(button, selection));
        }
    }
}

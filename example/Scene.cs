/*
 * Builds the game's scene in code and publishes the parts that Program needs through static
 * fields. Load resets the engine, fixes a 1080 by 1920 portrait screen and creates the objects
 * group by group. Each object is made with Create and wired with Add, which sets fields by name.
 * Components created later receive the parts created earlier: cups and balls come before the
 * managers that take them, and panels come before GameStateManager. Only the objects that Create
 * records are switched on at the end; the rest stay inactive.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Does what the engine does with the game's scene file, which is not part of the project: every
/// object is created inactive, given its components and serialized fields, then activated in order,
/// parts before what uses them and GameStateManager last.
/// </summary>
static class Scene
{
    #region Scene References

    /// <summary>
    /// Ordered Menu, Game, Pause, Game Over. Indices 0 to 3 are wired into GameStateManager in that
    /// order.
    /// </summary>
    internal static UIPanel[] Panels;
    internal static ButtonMethods Buttons;
    internal static ToggleMusic Music;
    internal static ToggleSounds Sounds;
    /// <summary>
    /// Each setting has an On and an Off toggle. Program's Tap keeps every pair opposite.
    /// </summary>
    internal static UIToggle MusicOn, MusicOff, SoundsOn, SoundsOff;
    internal static UISprite MusicBackground, SoundsBackground;
    internal static AudioSource MusicSource;
    internal static CupBehaviour[] Cups;
    internal static BallBehaviour[] Balls;
    internal static Collider2D EmptyCupTrigger, CheckEmptyTrigger;
    internal static GameObject LidOpen;
    internal static Camera UICamera;

    #endregion

    internal static readonly Color OnColor = Color.white;
    /// <summary>
    /// A mid grey. DescribeScreen compares background sprites against it to report the off colour.
    /// </summary>
    internal static readonly Color OffColor = new Color(0.5f, 0.5f, 0.5f, 1f);

    /// <summary>
    /// Filled by Create in creation order. Load clears it, so a second load does not reactivate
    /// objects left over from the first.
    /// </summary>
    private static readonly List<GameObject> activationOrder = new List<GameObject>();

    internal static void Load()
    {
        Engine.Unload();
        activationOrder.Clear();
        Screen.width = 1080;
        Screen.height = 1920;

        GameObject mainCamera = Create("Main Camera", 0f, 0f, -10f);
        mainCamera.tag = "MainCamera";
        Camera main = mainCamera.AddComponent<Camera>();
        // The two corners span 5.625 by 8 world units around the origin and are handed to
        // UIViewport with the main camera.
        GameObject topLeft = Create("Viewport Top Left", -2.8125f, 4f);
        GameObject bottomRight = Create("Viewport Bottom Right", 2.8125f, -4f);
        GameObject uiCamera = Create("UI Camera");
        UICamera = uiCamera.AddComponent<Camera>();
        Add<UIViewport>(uiCamera, "sourceCamera", main, "topLeft", topLeft.transform, "bottomRight", bottomRight.transform);

        Add<ApplicationSettings>(Create("ApplicationSettings"), "targetFps", 60);
        Create("LanguageChooser").AddComponent<LanguageChooser>();
        Create("TimescaleLerper").AddComponent<TimescaleLerper>();
        MusicSource = AddAudio(Create("Music"), "music");

        UILabel score = Label("Score Label");
        UILabel bestScore = Label("Best Score Label");
        UILabel level = Label("Level Label");
        // Only the level labels get UILocalize keys; the two score labels do not.
        Add<UILocalize>(level.gameObject, "key", "Level");
        UILabel bestLevel = Label("Best Level Label");
        Add<UILocalize>(bestLevel.gameObject, "key", "BestLevel");
        // The same array goes to IAPManager and to ButtonMethods.
        UIButton[] removeAdsButtons = { Create("Remove Ads Button (Menu)").AddComponent<UIButton>(),
                                        Create("Remove Ads Button (Game Over)").AddComponent<UIButton>() };

        MusicOn = Create("Music On Toggle").AddComponent<UIToggle>();
        MusicOff = Create("Music Off Toggle").AddComponent<UIToggle>();
        SoundsOn = Create("Sounds On Toggle").AddComponent<UIToggle>();
        SoundsOff = Create("Sounds Off Toggle").AddComponent<UIToggle>();
        MusicBackground = Create("Music Background").AddComponent<UISprite>();
        SoundsBackground = Create("Sounds Background").AddComponent<UISprite>();
        UISprite musicDisabled = Create("Music Disabled").AddComponent<UISprite>();

        // Ball i sits at y 2.5 + 0.3i, so ball 1 is at 2.5 and ball 8 at 4.6.
        Balls = Enumerable.Range(0, 8).Select(CreateBall).ToArray();
        Cups = Enumerable.Range(0, 4).Select(CreateCup).ToArray();
        // The triggers sit at y -2 and -4, either side of the cups at -3. Their tags are what
        // `enter` delivers.
        EmptyCupTrigger = Create("Empty Cup Trigger", 0f, -2f).AddComponent<Collider2D>();
        EmptyCupTrigger.gameObject.tag = "EmptyCup";
        CheckEmptyTrigger = Create("Check Empty Trigger", 0f, -4f).AddComponent<Collider2D>();
        CheckEmptyTrigger.gameObject.tag = "CheckEmpty";
        // The open and closed lids share one position. Both are created active and passed to
        // LidControls.
        LidOpen = Create("Lid Open", 0f, 4.8f);
        GameObject lidClosed = Create("Lid Closed", 0f, 4.8f);

        // Created with active false, so it never enters activationOrder and stays inactive after
        // Load.
        GameObject messageBox = Create("Message Box", 0f, 0f, 0f, false);
        UILabel message = messageBox.AddComponent<UILabel>();
        Add<MessageBoxController>(messageBox, "label", message, "messageLabelTexts", new[] {
            "No video ad is available right now.", "The video was cancelled: no reward.",
            "Something went wrong while playing the video.", "An internet connection is required." });

        // Add returns the ScoreSystem; its gameObject also receives the "score" AudioSource.
        AddAudio(Add<ScoreSystem>(Create("ScoreSystem"), "scoreLabels", new[] { score }, "highscoreLabels", new[] { bestScore }).gameObject, "score");
        // Reads the animations of all four cups, so Cups must already be built by this point.
        Add<LevelManager>(Create("LevelManager"), "ballAwardPerLevel", 2, "levelIncreaseInterval", 10f, "cupStartSpeed", 1f,
            "cupsSpeedIncreasePerLevel", 0.1f, "levelLabels", new[] { level }, "highestLevelLabels", new[] { bestLevel },
            "cupAnimations", Cups.Select(cup => cup.animation).ToArray());
        // Two separate lists of the same eight balls, so a change to one list's order leaves the
        // other unchanged.
        Add<BallActivator>(Create("BallActivator"), "activeBallLimit", 3, "ballActivationInterval", 0.5f,
            "allBalls", Balls.ToList(), "initialBallOrder", Balls.ToList());
        Add<CupActivator>(Create("CupActivator"), "cupActivationInterval", 2f, "cups", Cups.Select(cup => cup.gameObject).ToList());
        Add<InputProcessor>(Create("InputProcessor"), "inputWidthMin", 0f, "inputWidthMax", 1f, "inputHeightMin", 0f, "inputHeightMax", 0.75f);
        Add<LidControls>(Create("LidControls"), "lidOpenGo", LidOpen, "lidClosedGo", lidClosed);
        Add<AdsManager>(Create("AdsManager"), "msgBox", messageBox.GetComponent<MessageBoxController>(), "rewardedResponseUI", message);
        Add<IAPManager>(Create("IAPManager"), "removeAdsButtons", removeAdsButtons);
        Create("PlayGameServicesManager").AddComponent<PlayGameServicesManager>();

        // Only the first two panels, Menu and Game, are created active; Pause and Game Over start
        // inactive.
        Panels = new[] { "Panel Menu", "Panel Game", "Panel Pause", "Panel Game Over" }
            .Select((name, i) => Create(name, 0f, 0f, 0f, i < 2).AddComponent<UIPanel>()).ToArray();
        Music = Add<ToggleMusic>(Panels[0].gameObject, "onToggleButton", MusicOn, "offToggleButton", MusicOff,
            "musicAudioSource", MusicSource, "toggleBackgroundSprite", MusicBackground, "disabledSprite", musicDisabled,
            "onColor", OnColor, "offColor", OffColor);
        // Sounds also receives MusicSource, the same source that Music mutes.
        Sounds = Add<ToggleSounds>(Panels[0].gameObject, "onToggleButton", SoundsOn, "offToggleButton", SoundsOff,
            "toggleBackgroundSprite", SoundsBackground, "onColor", OnColor, "offColor", OffColor, "musicAudioSource", MusicSource);
        // Program's press command invokes methods on this component.
        Buttons = Add<ButtonMethods>(Create("UI Root"), "removeAdsButtons", removeAdsButtons);
        Add<GameStateManager>(Create("GameStateManager"), "panelMenu", Panels[0], "panelGame", Panels[1],
            "panelPause", Panels[2], "panelGameOver", Panels[3]);

        // Objects switch on in creation order. Objects created with active false are skipped.
        foreach (GameObject gameObject in activationOrder)
            gameObject.SetActive(true);
    }

    private static BallBehaviour CreateBall(int index)
    {
        GameObject ball = Create("Ball " + (index + 1), 0f, 2.5f + 0.3f * index);
        ball.tag = "Ball";
        ball.AddComponent<Rigidbody2D>().isKinematic = true;
        AddAudio(ball, "ball hit");
        ball.AddComponent<Animation>().clip = new AnimationClip { name = "BallFlicker" };
        ball.AddComponent<Collider2D>();
        return Add<BallBehaviour>(ball, "ballRenderer", ball.AddComponent<SpriteRenderer>(), "collisionSoundSqrMagnitude", 4f);
    }

    private static CupBehaviour CreateCup(int index)
    {
        // x = -2.1 + 1.4 × index, giving -2.1, -0.7, 0.7 and 2.1, all at y -3.
        GameObject cup = Create("Cup " + (index + 1), -2.1f + 1.4f * index, -3f);
        EdgeCollider2D trigger = cup.AddComponent<EdgeCollider2D>();
        // The edge trigger starts disabled. Program delivers a catch only while it is enabled,
        // which the screen shows as armed.
        trigger.enabled = false;
        cup.AddComponent<Animation>().clip = new AnimationClip { name = "CupMove" };
        cup.AddComponent<Rigidbody2D>().isKinematic = true;
        // Two separate AudioSources on the same cup, one for the colour change and one for the
        // loss.
        return Add<CupBehaviour>(cup, "cupRenderer", cup.AddComponent<SpriteRenderer>(), "cupBallTrigger", trigger,
            "cupChangeColorAudioSource", AddAudio(cup, "cup colour"), "cupLostAudioSource", AddAudio(cup, "cup lost"),
            "scoreLabel", cup.AddComponent<UILabel>());
    }

    private static GameObject Create(string name, float x = 0f, float y = 0f, float z = 0f, bool active = true)
    {
        var gameObject = new GameObject(name);
        // The object is made inactive first, so it stays inactive while its position, components
        // and fields are set.
        gameObject.SetActive(false);
        gameObject.transform.position = new Vector3(x, y, z);
        // An object created inactive is never recorded, so nothing in Load activates it.
        if (active)
            activationOrder.Add(gameObject);
        return gameObject;
    }

    private static UILabel Label(string name)
    {
        return Create(name).AddComponent<UILabel>();
    }

    private static AudioSource AddAudio(GameObject gameObject, string clip)
    {
        AudioSource source = gameObject.AddComponent<AudioSource>();
        // The clip carries only a name, which the screen prints when the source plays.
        source.clip = new AudioClip { name = clip };
        return source;
    }

    /// <summary>
    /// Adds the component and sets its serialized fields, given as name and value pairs, by
    /// reflection as the engine's loader does.
    /// </summary>
    private static T Add<T>(GameObject gameObject, params object[] fields) where T : Component
    {
        T component = gameObject.AddComponent<T>();
        // Arguments come in pairs of name and value. Each name must be an instance field that T
        // declares, or a public field it inherits; otherwise GetField gives null and the SetValue
        // call fails.
        for (int i = 0; i < fields.Length; i += 2)
        {
            typeof(T).GetField((string)fields[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .SetValue(component, fields[i + 1]);
        }
        return component;
    }
}

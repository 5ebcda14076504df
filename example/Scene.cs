/*
 * Builds every object the game's scripts expect in one pass: audio sources, panels, prefabs and
 * controllers, and MainController last, whose public fields point at all of them. Objects that
 * start hidden are made inactive, so a Find by name misses them until a controller shows them.
 * Each animated object gets an Animator whose clips all last ClipLength and may name a method that
 * is sent to the object when the clip ends; panel animations drive transitions this way. UI
 * listeners added here route slider and toggle changes to the controllers' methods.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds what the game's Unity scene file would hold: the objects, their components and public
/// fields, the prefabs, the animator clips with their events and the UI listeners.
/// </summary>
public static class Scene
{
    /// <summary>
    /// At animator speed 1, a clip's end event fires once half a second of frame time has passed
    /// after Play.
    /// </summary>
    const float ClipLength = 0.5f;

    public static void Build()
    {
        GameObject audioControl = Make("audioControl");
        AudioController audio = audioControl.AddComponent<AudioController>();
        // Music sources loop and sound effects do not; Host's report tells them apart by this flag
        // alone.
        audio.titleMusic = Sound(audioControl, "titleMusic", true);
        audio.playMusic = Sound(audioControl, "playMusic", true);
        audio.gameOverMusic = Sound(audioControl, "gameOverMusic", true);
        audio.healMusic = Sound(audioControl, "healMusic", true);
        audio.finalMusic = Sound(audioControl, "finalMusic", true);
        audio.flySound = Sound(audioControl, "flySound", false);
        audio.heartSound = Sound(audioControl, "heartSound", false);
        audio.healSound = Sound(audioControl, "healSound", false);
        audio.hitSound = Sound(audioControl, "hitSound", false);
        audio.buttonBlockSound = Sound(audioControl, "buttonBlockSound", false);

        // Built inactive with no default clip, so nothing plays until a controller calls
        // Play("Expand"). Expand's end sends CallTransitionCommand, and Retract's end sends
        // AfterRetract.
        GameObject transitionPanel = Make("transitionPanel", null, false);
        Clips(transitionPanel, null, "Expand", "CallTransitionCommand", "Retract", "AfterRetract");
        TransitionPanelController transition = transitionPanel.AddComponent<TransitionPanelController>();

        GameObject titlePanel = Make("titlePanel");
        // The title panel plays "Title appear" on its first step and sends PlayTitleMusic half a
        // second later; both disappear clips end in DisappearToCommand.
        Clips(titlePanel, "Title appear", "Title appear", "PlayTitleMusic", "Play level with title disappear to", "DisappearToCommand",
            "Title disappear to", "DisappearToCommand");
        TitlePanelController title = titlePanel.AddComponent<TitlePanelController>();
        title.transitionPanel = transitionPanel;
        title.audioControl = audioControl;
        title.silverHeartCount = Label(titlePanel, "silverHeartCount");
        // The transition keeps a link back to the title panel, so it is set only once the title
        // panel exists.
        transition.titlePanel = titlePanel;

        GameObject gameplayPanel = Make("gameplayPanel", null, false);
        GameplayPanelController gameplay = gameplayPanel.AddComponent<GameplayPanelController>();
        gameplay.heartCountText = Label(gameplayPanel, "heartCount");
        gameplay.heartsLevelPanel = Make("heartsLevelPanel", gameplayPanel);
        gameplay.heartLevelCount = Label(gameplay.heartsLevelPanel, "heartLevelCount");
        // The RectTransform's position and 64 by 64 size give the button an area on screen; it is
        // parented to the gameplay panel.
        GameObject pauseButton = new GameObject("pauseButton", typeof(RectTransform), typeof(Button));
        pauseButton.transform.SetParent(gameplayPanel.transform);
        pauseButton.transform.position = new Vector2(1240f, 680f);
        pauseButton.GetComponent<RectTransform>().sizeDelta = new Vector2(64f, 64f);

        GameObject loseGamePanel = Make("loseGamePanel", null, false);
        // The last of the three clips names no event, so nothing is sent when it ends.
        Clips(loseGamePanel, "Appear", "Disappear heal to", "DisappearToCommand", "Disappear best to", "DisappearToCommand",
            "Disappear heal birds appear best", null);
        LoseGamePanelController lose = loseGamePanel.AddComponent<LoseGamePanelController>();
        lose.transitionPanel = transitionPanel;
        lose.shopPanel = Make("shopPanel", loseGamePanel, false);
        // The dead birds are built inactive at the root, not under the lose panel.
        lose.birdDeadLeft = Make("birdDeadLeft", null, false);
        lose.birdDeadRight = Make("birdDeadRight", null, false);
        // Only a default name is given and no pairs, so the animator has no clip to time and no
        // event fires.
        Clips(lose.birdDeadLeft, "Damage");
        Clips(lose.birdDeadRight, "Damage");
        lose.starsLeft = Stars("starsLeft");
        lose.starsRight = Stars("starsRight");
        lose.silverCountText = Label(loseGamePanel, "silverCount");
        lose.heartCountText = Label(loseGamePanel, "heartCount");
        lose.bestCountText = Label(loseGamePanel, "bestCount");
        lose.respawnCountText = Label(loseGamePanel, "respawnCount");
        lose.respawnButton = Make("respawnButton", loseGamePanel).AddComponent<Button>();
        lose.respawnSlider = Make("respawnSlider", loseGamePanel).AddComponent<Slider>();
        // Any change of the countdown slider calls DisappearHealBirdsAppearBest; the new value
        // itself is ignored.
        lose.respawnSlider.onValueChanged.AddListener(value => lose.DisappearHealBirdsAppearBest());
        lose.respawnTime = 5f;
        lose.audioControl = audioControl;
        lose.healMessage = Make("healMessage", null, false);
        lose.healMessage.AddComponent<HealMessageController>().loseGamePanel = loseGamePanel;
        // Stays inactive until MainController turns it on after a failed score report.
        GameObject leaderBoardMessage = Make("leaderBoardMessage", null, false);
        leaderBoardMessage.AddComponent<LeaderBoardMessageController>();

        GameObject configPanel = Make("configPanel", null, false);
        Clips(configPanel, null, "Disappear to", "DisappearToCommand");
        ConfigPanelController config = configPanel.AddComponent<ConfigPanelController>();
        config.transitionPanel = transitionPanel;
        config.audioControl = audioControl;
        config.activeMusic = Make("activeMusic", configPanel).AddComponent<Toggle>();
        config.activeSound = Make("activeSound", configPanel).AddComponent<Toggle>();
        // The bool passed by each toggle is dropped, and the controller method is called with no
        // argument whenever isOn changes.
        config.activeMusic.onValueChanged.AddListener(on => config.ChangeActiveMusic());
        config.activeSound.onValueChanged.AddListener(on => config.ChangeActiveSound());

        GameObject creditsPanel = Make("creditsPanel", null, false);
        Clips(creditsPanel, null, "Disappear to", "DisappearToCommand");
        creditsPanel.AddComponent<CreditsPanelController>().transitionPanel = transitionPanel;
        creditsPanel.AddComponent<ButtonUrlController>();

        GameObject finalPanel = Make("finalPanel", null, false);
        Clips(finalPanel, null, "Disappear to", "DisappearToCommand");
        finalPanel.AddComponent<FinalPanelController>().transitionPanel = transitionPanel;

        // One smoke prefab with a kinematic body, given to both birds as their explosion smoke.
        GameObject smoke = Prefab("smoke");
        Clips(smoke, "Smoke");

        GameObject levelControl = Make("levelControl");
        LevelController level = levelControl.AddComponent<LevelController>();
        // Ground is drawn at sorting order 4 and local y -4.2, hills at order 2 and y -2;
        // following the rule above Background, the order sets each layer's speed.
        level.backgroundItems = new[] { Background("ground", 4, -4.2f), Background("hills", 2, -2f) };
        level.backgroundItemsPoolSize = 3;

        GameObject obstacleControl = Make("obstacleControl");
        ObstacleController obstacles = obstacleControl.AddComponent<ObstacleController>();
        // Select builds a separate prefab for each entry, so the two "easy" entries are two
        // distinct objects with the same name and level.
        obstacles.obstacleTypes = new[] { "easy", "easy", "normal", "hard", "endless" }.Select(Obstacle).ToArray();
        obstacles.obstaclesPoolSize = 2;
        obstacles.minTimeSpawnRate = 1.5f;
        obstacles.maxTimeSpawnRate = 2.5f;
        obstacles.minHeight = -2f;
        obstacles.maxHeight = 2f;
        obstacles.heartPrefab = Prefab("heart");
        // The Heart tag lets Host find hearts with FindGameObjectsWithTag, and the collider is
        // what Host sends as the trigger contact.
        obstacles.heartPrefab.tag = "Heart";
        obstacles.heartPrefab.AddComponent<Collider2D>();
        Clips(obstacles.heartPrefab, "Heart beat");
        obstacles.heartsPoolSize = 5;

        GameObject inputControl = Make("inputControl");
        // MainController shows the pause button again through this field each time a run resumes.
        inputControl.AddComponent<InputController>().pauseButton = pauseButton.GetComponent<Button>();

        GameObject googleAds = Make("googleAds");
        googleAds.AddComponent<GoogleAds>();

        // Built last, once every object its fields point to exists.
        MainController main = Make("mainController").AddComponent<MainController>();
        main.scrollSpeed = 3f;
        // Pooled items are parked here, and Host treats any item at y -100 as out of play.
        main.objectPoolPosition = new Vector2(0f, -100f);
        main.respawnCount = 5;
        // Read as levelHearts[level - 1], so level 2 needs 10 hearts to win.
        main.levelHearts = new[] { 5, 10, 15 };
        // The birds stand at x -47 and 47, which matches Host's rule that negative x is the left
        // side.
        main.birdLeft = Bird("birdLeft", -47f, smoke, pauseButton, audioControl);
        main.birdRight = Bird("birdRight", 47f, smoke, pauseButton, audioControl);
        main.audioControl = audioControl;
        main.levelControl = levelControl;
        main.obstacleControl = obstacleControl;
        main.inputControl = inputControl;
        main.titlePanel = titlePanel;
        main.gameplayPanel = gameplayPanel;
        main.loseGamePanel = loseGamePanel;
        main.configPanel = configPanel;
        main.creditsPanel = creditsPanel;
        main.finalPanel = finalPanel;
        main.transitionPanel = transitionPanel;
        main.leaderBoardMessage = leaderBoardMessage;
        main.googleAds = googleAds;
    }

    static GameObject Make(string name, GameObject parent = null, bool active = true)
    {
        GameObject obj = new GameObject(name);
        if (parent != null)
            obj.transform.SetParent(parent.transform);
        // Objects are active by default; a null parent leaves the object at the root.
        obj.SetActive(active);
        return obj;
    }

    static GameObject Prefab(string name)
    {
        GameObject prefab = Make(name);
        prefab.isPrefab = true;
        // A kinematic body skips gravity in Rigidbody2D.Step, so a prefab's copies move only by
        // their velocity.
        prefab.AddComponent<Rigidbody2D>().isKinematic = true;
        return prefab;
    }

    // Every clip lasts ClipLength; the pairs name a clip and the method its end calls (or null).
    static void Clips(GameObject obj, string defaultClip, params string[] clipsAndEvents)
    {
        Animator animator = obj.AddComponent<Animator>();
        animator.defaultClip = defaultClip;
        // The i + 1 bound drops a trailing name that has no event partner. The default clip starts
        // on the animator's first step, and a default with no entry in the pairs times nothing.
        for (int i = 0; i + 1 < clipsAndEvents.Length; i += 2)
            animator.AddClip(clipsAndEvents[i], ClipLength, clipsAndEvents[i + 1]);
    }

    static AudioSource Sound(GameObject parent, string name, bool loop)
    {
        // Each sound is a child of the audio object, which is how Host finds them by walking its
        // children.
        AudioSource source = Make(name, parent).AddComponent<AudioSource>();
        source.loop = loop;
        return source;
    }

    static Text Label(GameObject parent, string name)
    {
        return Make(name, parent).AddComponent<Text>();
    }

    static GameObject Stars(string name)
    {
        GameObject stars = Make(name, null, false);
        stars.AddComponent<BirdStarsController>();
        // Hidden at first; its default Stars clip sends Disappear half a second after it starts.
        Clips(stars, "Stars", "Stars", "Disappear");
        return stars;
    }

    static GameObject Bird(string name, float x, GameObject smoke, GameObject pauseButton, GameObject audioControl)
    {
        GameObject bird = Make(name);
        // Not kinematic, so each physics step pulls the bird down by 9.81 times its gravity scale.
        bird.AddComponent<Rigidbody2D>();
        Clips(bird, "Idle");
        BirdController controller = bird.AddComponent<BirdController>();
        controller.upForce = 250f;
        controller.initialPosition = new Vector3(x, 0f, 0f);
        controller.explosionSmoke = smoke;
        controller.pauseButton = pauseButton;
        controller.audioControl = audioControl;
        // The bird stands at its initial position before any of its scripts run.
        bird.transform.position = controller.initialPosition;
        return bird;
    }

    // The first child, "item", is the drawn layer; its sorting order sets the layer's speed.
    static GameObject Background(string name, int sortingOrder, float y)
    {
        GameObject item = Prefab(name);
        GameObject drawn = Make("item", item);
        drawn.AddComponent<SpriteRenderer>().sortingOrder = sortingOrder;
        drawn.transform.localPosition = new Vector3(0f, y, 0f);
        // The drawn layer is stretched to 1.2 in y and placed at the given local height.
        drawn.transform.localScale = new Vector3(1f, 1.2f, 1f);
        return item;
    }

    // Up and Down each hold three pieces, of which SelectObstacleUpDown shows at most one.
    static GameObject Obstacle(string level)
    {
        GameObject obstacle = Prefab("obstacle " + level);
        // Each obstacle prefab keeps its level string, which Host's report prints for every
        // obstacle in play.
        obstacle.AddComponent<ObstacleItemController>().level = level;
        foreach (string part in new[] { "Up", "Down" })
        {
            GameObject holder = Make(part, obstacle);
            for (int i = 0; i < 3; i++)
            {
                GameObject piece = Make(part + " " + i, holder);
                // Every piece carries a collider and the Obstacle tag, the tag that Host's hit
                // command uses by default.
                piece.tag = "Obstacle";
                piece.AddComponent<Collider2D>();
            }
        }
        return obstacle;
    }
}

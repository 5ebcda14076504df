/*
 * Drives the game from text commands. The constructor resets the engine, builds the scene and runs
 * one frame. Do then parses each line and turns it into input, a direct method call, or a sent
 * collision or trigger message, in most cases followed by one frame so the effect takes place.
 * Answers are empty on success and a message otherwise, which is why most paths return Frame().
 * Show reads the controllers, saved data, audio sources and pooled objects into a multi-line
 * report. The hit, heart and report paths all use InPlay, which relies on the pool position and on
 * the sign of x.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does the host's part: loads the scene, runs the frames and turns each command into the touch,
/// key, click or contact that a player and the physics would give.
/// </summary>
public class Host
{
    const string Usage = "commands: wait S | tap left|right | key z|m | mouse X Y | click OBJECT METHOD [ARG] | "
        + "toggle music|sound on|off | hit left|right [TAG] | heart left|right | seed N | show";
    /// <summary>
    /// Indexed by main.state, so these names must stay in the order of the state numbers.
    /// </summary>
    static readonly string[] States = { "NONE", "INIT", "PLAY", "LOSE", "PAUSE", "WIN" };
    /// <summary>
    /// Show lists only the names that GameObject.Find returns, which in Unity means the active
    /// objects, so a panel missing from this array is never reported.
    /// </summary>
    static readonly string[] Panels = { "titlePanel", "gameplayPanel", "loseGamePanel", "shopPanel", "healMessage",
        "leaderBoardMessage", "configPanel", "creditsPanel", "finalPanel", "transitionPanel", "starsLeft", "starsRight" };

    public readonly MainController main;

    // A new start of the program: the scene is loaded and its first frame runs.
    public Host()
    {
        Engine.Reset();
        Scene.Build();
        Engine.Frame();
        // MainController sets its static instance in Awake, so the instance is read only after the
        // scene has been built and a frame has run.
        main = MainController.instance;
    }

    public string Do(string line)
    {
        // The line is split into at most four parts, and the fourth keeps the rest of the line,
        // spaces included, so "click panel Method two words" passes "two words" as the argument;
        // repeated spaces between words count as one.
        string[] w = line.Split(' ', 4, StringSplitOptions.RemoveEmptyEntries);
        string verb = w.Length > 0 ? w[0] : "";
        string arg = w.Length > 1 ? w[1] : "";
        bool side = arg == "left" || arg == "right";
        float x, y;
        int seed;
        switch (verb)
        {
            case "":
                return "";
            // The when clauses check the word count and the values; a negative or unparseable time
            // such as "wait -1" matches no case and gets the usage answer.
            case "wait" when w.Length == 2 && Number(arg, out x) && x >= 0:
                Engine.Run(x);
                return "";
            case "tap" when w.Length == 2 && side:
                // Taps at mid height in the centre of the left or right half: on a 1280 by 720
                // screen, "tap left" lands at (320, 360) and "tap right" at (960, 360).
                Input.Tap(new Vector2(Screen.width * (arg == "left" ? 0.25f : 0.75f), Screen.height / 2f));
                return Frame();
            case "key" when w.Length == 2 && (arg == "z" || arg == "m"):
                Input.Press(arg == "z" ? KeyCode.Z : KeyCode.M);
                return Frame();
            case "mouse" when w.Length == 3 && Number(arg, out x) && Number(w[2], out y):
                Input.Click(new Vector2(x, y));
                return Frame();
            case "click" when w.Length >= 3:
                return Click(arg, w[2], w.Length > 3 ? w[3] : null);
            case "toggle" when w.Length == 3 && (arg == "music" || arg == "sound") && (w[2] == "on" || w[2] == "off"):
                // Find sees only active objects and the config panel is built inactive, so this
                // command works only while that panel is shown.
                GameObject config = GameObject.Find("configPanel");
                if (config == null)
                    return "the config panel is not open";
                ConfigPanelController panel = config.GetComponent<ConfigPanelController>();
                (arg == "music" ? panel.activeMusic : panel.activeSound).isOn = w[2] == "on";
                return Frame();
            case "hit" when w.Length >= 2 && side:
                // With no tag the contact gets "Obstacle", the tag the scene gives each obstacle
                // piece; extra words are joined back, so "hit left Big Rock" uses the tag "Big
                // Rock".
                return Hit(Bird(arg), w.Length > 2 ? string.Join(" ", w.Skip(2)) : "Obstacle");
            case "heart" when w.Length == 2 && side:
                return Heart(arg);
            case "seed" when w.Length == 2 && int.TryParse(arg, out seed):
                UnityEngine.Random.InitState(seed);
                return "";
            case "show" when w.Length == 1:
                return Show();
            default:
                return "cannot do \"" + line.Trim() + "\"; " + Usage;
        }
    }

    static bool Number(string text, out float value)
    {
        // Invariant culture keeps "0.5" meaning one half on any locale; NumberStyles.Float also
        // accepts a sign and an exponent such as "1e2".
        return float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
    }

    static string Frame()
    {
        Engine.Frame();
        return "";
    }

    GameObject Bird(string side)
    {
        return side == "left" ? main.birdLeft : main.birdRight;
    }

    // As a Unity button's OnClick: a public method of a behaviour on an active object, with its
    // string argument where it takes one.
    static string Click(string objectName, string methodName, string arg)
    {
        GameObject target = GameObject.Find(objectName);
        if (target == null)
            return "no active object named " + objectName;
        foreach (MonoBehaviour behaviour in target.GetComponents<MonoBehaviour>())
        {
            MethodInfo method = behaviour.GetType().GetMethod(methodName);
            // Behaviours are tried in component order; the first that has a public method with
            // this name, taking one parameter when an argument is given and none otherwise, is
            // invoked, and later matches are not called.
            if (method == null || method.GetParameters().Length != (arg == null ? 0 : 1))
                continue;
            method.Invoke(behaviour, arg == null ? null : new object[] { arg });
            return Frame();
        }
        return "no button on " + objectName + " calls " + methodName + (arg == null ? "" : " with \"" + arg + "\"");
    }

    static string Hit(GameObject bird, string tag)
    {
        // A throwaway object with the tag and a Collider2D takes the part of what the bird
        // touched, with the bird's own position as the contact point; it is destroyed before the
        // frame runs.
        GameObject contact = new GameObject("contact") { tag = tag };
        bird.SendMessage("OnCollisionEnter2D", new Collision2D(contact.AddComponent<Collider2D>(), bird.transform.position));
        UnityEngine.Object.Destroy(contact);
        return Frame();
    }

    string Heart(string side)
    {
        GameObject bird = Bird(side);
        GameObject heart = InPlay(GameObject.FindGameObjectsWithTag("Heart"), side)
            .OrderBy(h => Math.Abs(h.transform.position.x - bird.transform.position.x)).FirstOrDefault();
        if (heart == null)
            return "no heart in play on the " + side;
        bird.SendMessage("OnTriggerEnter2D", heart.GetComponent<Collider2D>());
        return Frame();
    }

    // Pooled items that are placed on that side, not parked at the pool position.
    GameObject[] InPlay(GameObject[] items, string side)
    {
        // Parked items sit at the pool's y, -100 in the scene, so any other y means the item is
        // placed. The side comes from the sign of x: a heart at (-40, 1) is on the left and one at
        // (0, 1) counts as right.
        return items.Where(i => i.transform.position.y != main.objectPoolPosition.y
            && (i.transform.position.x < 0) == (side == "left")).ToArray();
    }

    public string Show()
    {
        StringBuilder text = new StringBuilder();
        AudioController audio = main.audioControl.GetComponent<AudioController>();
        LoseGamePanelController lose = main.loseGamePanel.GetComponent<LoseGamePanelController>();
        GameplayPanelController gameplay = main.gameplayPanel.GetComponent<GameplayPanelController>();
        Transform sounds = main.audioControl.transform;
        AudioSource[] sources = Enumerable.Range(0, sounds.childCount).Select(i => sounds.GetChild(i).GetComponent<AudioSource>()).ToArray();
        text.AppendLine("state: " + States[main.state] + ", level: " + main.currentGameLevel);
        text.AppendLine("panels: " + string.Join(", ", Panels.Where(p => GameObject.Find(p) != null)));
        text.AppendLine("title: silver " + main.titlePanel.GetComponent<TitlePanelController>().silverHeartCount.text);
        text.AppendLine("gameplay: hearts " + gameplay.heartCountText.text + ", level hearts to go " + gameplay.heartLevelCount.text
            + (gameplay.heartsLevelPanel.activeSelf ? "" : " (hidden)"));
        text.AppendLine("lose: silver " + lose.silverCountText.text + ", hearts " + lose.heartCountText.text + ", best "
            + lose.bestCountText.text + ", heal cost " + lose.respawnCountText.text + ", countdown " + F(lose.respawnSlider.value));
        text.AppendLine("saved: silver " + main.dataSaved.silverCount + ", all " + main.dataSaved.allCollected + ", best "
            + main.dataSaved.best + ", music " + main.configSaved.activeMusic + ", sound " + main.configSaved.activeSound);
        // Looping sources are treated as music and listed while playing; one-shot sounds are
        // listed with their play count, for example "heartSound x3".
        text.AppendLine("music: " + string.Join(", ", sources.Where(s => s.loop && s.isPlaying).Select(s => s.gameObject.name)));
        text.AppendLine("sounds played: " + string.Join(", ", sources.Where(s => !s.loop && s.timesPlayed > 0)
            .Select(s => s.gameObject.name + " x" + s.timesPlayed)));
        text.AppendLine("birds: left y " + F(main.birdLeft.transform.position.y) + ", right y " + F(main.birdRight.transform.position.y));
        foreach (string side in new[] { "left", "right" })
        {
            text.AppendLine("obstacles " + side + ": " + string.Join(", ", InPlay(UnityEngine.Object.FindObjectsOfType<ObstacleItemController>()
                .Select(o => o.gameObject).ToArray(), side).Select(o => o.GetComponent<ObstacleItemController>().level + " at " + Place(o))));
            text.AppendLine("hearts " + side + ": " + string.Join(", ", InPlay(GameObject.FindGameObjectsWithTag("Heart"), side).Select(Place)));
        }
        // bannerView is checked for null first, and only a loaded banner is reported.
        GoogleMobileAds.Api.BannerView banner = main.googleAds.GetComponent<GoogleAds>().bannerView;
        text.Append("banner: " + (banner != null && banner.loaded ? "loaded" : "none"));
        return text.ToString();
    }

    static string F(float value)
    {
        // Two decimals in invariant culture, so -47 prints as "-47.00" on any locale.
        return value.ToString("0.00", CultureInfo.InvariantCulture);
    }

    static string Place(GameObject obj)
    {
        return "(" + F(obj.transform.position.x) + ", " + F(obj.transform.position.y) + ")";
    }
}

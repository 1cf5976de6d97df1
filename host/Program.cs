// The host example: plays the engine's part for the game's scripts. It builds each scene's objects
// in code (no scene files, no art), runs the engine's loop and passes on a player's typed input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds no state of its own: every command reads and changes the static state of Engine, Input,
/// Time, PlayerPrefs and Application, so Run acts on whatever scene Start or a later scene load
/// left.
/// </summary>
public static class Host
{
    /// <summary>
    /// Show prints these PlayerPrefs keys in this order; a key never set prints 0, since GetInt
    /// falls back to 0.
    /// </summary>
    private static readonly string[] Keys = { "DifficultyLevel", "SoundOnOff", "interstitial", "initialScore",
        "_PreviousScore_Simple", "_PreviousScore_Medium", "_PreviousScore_Hard", "_PreviousScore_Brutal" };

    public static void Main(string[] args)
    {
        // With no argument, the data folder is "colour-game" under the system's temp folder.
        Start(args.Length > 0 ? args[0] : Path.Combine(Path.GetTempPath(), "colour-game"));
        // The loop ends on the quit command, at the end of input (when ReadLine gives null), or
        // once a script calls Application.Quit, which sets quitting.
        string line;
        while (!Application.quitting && (line = Console.ReadLine()) != null && line.Trim() != "quit") Run(line);
    }

    /// <summary>Starts the game on the Menu scene, with the persistent data in the folder dataPath.</summary>
    public static void Start(string dataPath)
    {
        // CreateDirectory makes the folder if it is missing and returns it either way, so
        // persistentDataPath is an absolute path to an existing folder.
        Application.persistentDataPath = Directory.CreateDirectory(dataPath).FullName;
        // The static state lasts as long as the process, so it is reset here: calling Start again
        // gives a game with no saved ints, no held key and time running, while files in the folder
        // are kept.
        Application.quitting = false;
        Time.timeScale = 1f;
        PlayerPrefs.ints.Clear();
        Input.down.Clear();
        // The two game scenes share one builder and differ only in the left spawner's height: 4,
        // level with the right spawner, or -6, below the circles at -2.
        Engine.scenes["Menu"] = Menu;
        Engine.scenes["GameSimple"] = () => Game(4f);
        Engine.scenes["GameBrutal"] = () => Game(-6f);
        Engine.scenes["Deneme"] = Deneme;
        // Load builds the Menu and sends Awake; Start and Update wait for the first frame, which
        // only a command runs.
        Engine.Load("Menu");
    }

    /// <summary>Carries out one typed command.</summary>
    public static void Run(string line)
    {
        // Empty entries are dropped, so "  wait   2 " gives ["wait", "2"] and a blank line gives
        // no words, which the null case ignores.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (words.FirstOrDefault())
        {
            case null:
                break;
            // The when guards check the word count; a known command with the wrong count, or a
            // wait whose number does not parse, falls to the default message.
            case "click" when words.Length == 3:
                Click(words[1], words[2]);
                break;
            case "escape" when words.Length == 1:
                // The key counts as pressed for exactly one frame, because Frame clears Input.down
                // after Update.
                Input.down.Add(KeyCode.Escape);
                Engine.Frame();
                break;
            // The invariant culture makes "0.02" parse the same on every locale; the frame count
            // is seconds times 50, rounded, so wait 0.02 runs 1 frame, wait 1.98 runs 99 and wait
            // 2 runs 100, and the loop stops early once the game quits.
            case "wait" when words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds):
                for (int frame = 0; frame < Math.Round(seconds * Engine.FramesPerSecond) && !Application.quitting; frame++) Engine.Frame();
                break;
            case "enter" when words.Length == 2:
                Trigger("OnTriggerEnter2D", words[1]);
                break;
            case "exit" when words.Length == 2:
                Trigger("OnTriggerExit2D", words[1]);
                break;
            case "show" when words.Length == 1:
                Show();
                break;
            default:
                Console.WriteLine("unknown command: " + line.Trim());
                break;
        }
    }

    /// <summary>A button press: the public method of a script on the object or its children.</summary>
    private static void Click(string objectName, string methodName)
    {
        // Find returns the first live object of that name, so prefabs, which are never added to
        // the scene, cannot be clicked.
        GameObject obj = GameObject.Find(objectName);
        if (obj == null)
        {
            Console.WriteLine("no object " + objectName);
            return;
        }
        // The first script in Family order with a matching method gets the call, even if a later
        // child has one too.
        foreach (Component script in Family(obj))
        {
            // Type.EmptyTypes limits the match to a parameterless overload; public instance
            // methods inherited from base classes are found too.
            MethodInfo method = script.GetType().GetMethod(methodName, BindingFlags.Public | BindingFlags.Instance, Type.EmptyTypes);
            // Methods declared outside MenuManager's assembly, such as an inherited GetComponent,
            // are passed over and the search goes on.
            if (method == null || method.DeclaringType.Assembly != typeof(MenuManager).Assembly) continue;
            // The call happens between frames: unlike escape, enter and exit, click runs no frame
            // of its own. Engine.Invoke prints an exception from the script instead of throwing
            // it.
            Engine.Invoke(script, method);
            return;
        }
        Console.WriteLine("no method " + methodName + " on " + objectName);
    }

    /// <summary>
    /// Depth-first: the object's own components come first, then each child's in child order. The
    /// transform is not in components, so its methods are never candidates.
    /// </summary>
    private static IEnumerable<Component> Family(GameObject obj) =>
        obj.components.Concat(obj.transform.children.SelectMany(child => Family(child.gameObject)));

    /// <summary>
    /// In the next frame, the oldest ball enters or leaves a circle segment's collider of the colour;
    /// where no circle has that colour, a lone collider of it.
    /// </summary>
    private static void Trigger(string message, string colour)
    {
        // Engine.objects keeps objects in the order they were added, so the first live object with
        // BallMovement is the ball spawned earliest; ball prefabs are never in it.
        GameObject ball = Engine.objects.FirstOrDefault(obj => obj.live && obj.GetComponent<BallMovement>() != null);
        if (ball == null)
        {
            Console.WriteLine("no ball");
            return;
        }
        // Circle roots carry the circle's tag and no collider, so only their segments match a
        // colour; the made-up segment is never added to the scene, so no frame reaches it.
        Collider2D segment = Engine.objects.Where(obj => obj.live && obj.tag == colour && obj.GetComponent<BallMovement>() == null)
            .Select(obj => obj.GetComponent<Collider2D>()).FirstOrDefault(collider => collider != null)
            ?? new GameObject(colour + "Segment") { tag = colour }.AddComponent<Collider2D>();
        // The message goes straight to every component of the ball that defines it, before the
        // frame runs, with the segment's collider as the argument.
        foreach (Component script in ball.components) Engine.Send(script, message, segment);
        Engine.Frame();
    }

    /// <summary>
    /// Each check below is separate, so one live object can print several lines.
    /// </summary>
    private static void Show()
    {
        Console.WriteLine("scene " + Engine.scene);
        foreach (GameObject obj in Engine.objects.Where(obj => obj.live))
        {
            Text text = obj.GetComponent<Text>();
            if (text != null) Console.WriteLine($"text {obj.name}: {text.text} {text.color}");
            // Panels are known only by a name ending in "Panel", as Menu and Game name them.
            if (obj.name.EndsWith("Panel")) Console.WriteLine($"panel {obj.name} at {obj.transform.position}");
            Animation animation = obj.GetComponent<Animation>();
            if (animation != null) Console.WriteLine($"{obj.name} clip {animation.clip}");
            if (obj.GetComponent<BallMovement>() != null)
                Console.WriteLine($"ball {obj.tag} at {obj.transform.position} velocity {obj.GetComponent<Rigidbody2D>().velocity}");
            // A circle prints the name of the object it hangs under, such as LeftCirclePlace.
            if (obj.GetComponent<CirceThings>() != null)
                Console.WriteLine($"circle {obj.tag} on {obj.transform.parent.gameObject.name} angle {obj.transform.eulerAngles.z}");
        }
        Console.WriteLine("time scale " + Time.timeScale);
        Console.WriteLine(string.Join(", ", Keys.Select(key => key + " " + PlayerPrefs.GetInt(key))));
    }

    /// <summary>
    /// Objects added here are live at once but get Awake only from Load's Wake after the builder
    /// returns, so every script of a scene is awake before any Start.
    /// </summary>
    private static GameObject Add(string name, float x = 0f, float y = 0f, bool rect = false)
    {
        GameObject obj = new GameObject(name, rect);
        obj.transform.position = new Vector3(x, y, 0f);
        Engine.Add(obj);
        return obj;
    }

    /// <summary>
    /// A bare object at the origin holding only a Text.
    /// </summary>
    private static Text Label(string name) => Add(name).AddComponent<Text>();

    private static void Menu()
    {
        MenuManager menu = Add("_MenuManager").AddComponent<MenuManager>();
        // The menu panel sits at the origin and the difficulty and settings panels 20 below it;
        // Show prints where each one is.
        menu.panelMenu = Add("MenuPanel", rect: true);
        menu.positionHolder = Add("PositionHolder", 0f, -20f);
        menu.panelDiff = Add("DifficultyPanel", 0f, -20f, true);
        menu.panelSett = Add("SettingsPanel", 0f, -20f, true);
        menu.highScoreSimple = Label("HighScoreSimple");
        menu.highScoreMedium = Label("HighScoreMedium");
        menu.highScoreHard = Label("HighScoreHard");
        menu.highScoreBrutal = Label("HighScoreBrutal");
        menu.soundOnOff_text = Label("SoundOnOffText");
        GameObject pointerObject = Add("DifficultyPointer");
        DifficultyPointer pointer = pointerObject.AddComponent<DifficultyPointer>();
        pointer.menuManagerObject = menu.gameObject;
        pointer.animate = pointerObject.AddComponent<Animation>();
        Add("AdMob").AddComponent<AdMob>();
        Add("CrashlyticsInit").AddComponent<CrashlyticsInit>();
    }

    /// <summary>A game scene; the left ball spawner sits at leftSpawnerY, below the circles on GameBrutal.</summary>
    private static void Game(float leftSpawnerY)
    {
        GameManager game = Add("_GameManager").AddComponent<GameManager>();
        game.gameObject.AddComponent<AudioSource>();
        // Each clip's name is what PlayOneShot prints, as in "sound: spawn".
        game.audioClip = new[] { new AudioClip("spawn"), new AudioClip("game over") };
        game.text_difficulty = Label("DifficultyText");
        game.text_highScore = Label("HighScoreText");
        game.text_newScore = Label("NewScoreText");
        game.gameOverObject = Add("GameOverPanel", 0f, 20f, true);
        // Six speeds, one per score tier; the tests expect 3.25 below a score of 10 and one step
        // up for each further ten, reaching 4.5 from 50.
        game.ballSpeed = new[] { 3.25f, 3.5f, 3.75f, 4f, 4.25f, 4.5f };
        CircleCreator circles = Add("_CircleCreator").AddComponent<CircleCreator>();
        // Both circle places sit at y -2, 2.4 apart; circle gets two empty slots, while Circles
        // holds the prefabs.
        circles.LeftCirclePlace = Add("LeftCirclePlace", -1.2f, -2f);
        circles.RightCirclePlace = Add("RightCirclePlace", 1.2f, -2f);
        circles.circle = new GameObject[2];
        // The prefabs have 2, 3 and 4 segments, each with its own set of colours.
        circles.Circles = new[] { Circle("2Circle", "blue", "red"), Circle("3Circle", "green", "red", "yellow"), Circle("4Circle", "blue", "green", "red", "yellow") };
        GameObject[] balls = new[] { "blue", "green", "red", "yellow" }.Select(Ball).ToArray();
        // Both spawners share one prefab array; the right one always sits at y 4.
        Add("LeftBallCreator", -1.2f, leftSpawnerY).AddComponent<BallCreator>().AllBalls = balls;
        Add("RightBallCreator", 1.2f, 4f).AddComponent<BallCreator>().AllBalls = balls;
        Add("InterstitialAdMob").AddComponent<InterstitialAdMob>();
    }

    /// <summary>
    /// A scene with no game, only the two ad scripts.
    /// </summary>
    private static void Deneme()
    {
        Add("AdMob").AddComponent<AdMob>();
        Add("InterstitialAdMob").AddComponent<InterstitialAdMob>();
    }

    /// <summary>A circle prefab, kept out of the scene: a child segment with a collider for each colour.</summary>
    private static GameObject Circle(string tag, params string[] colours)
    {
        // The circle root gets a RectTransform and a tag equal to its name, which the tests
        // compare against the level.
        GameObject circle = new GameObject(tag, true) { tag = tag };
        circle.AddComponent<CirceThings>();
        foreach (string colour in colours)
        {
            GameObject segment = new GameObject(colour + "Segment") { tag = colour };
            segment.AddComponent<Collider2D>();
            // Setting the parent keeps the world position, so each segment sits at the circle's
            // own origin; Instantiate copies the children with the circle.
            segment.transform.parent = circle.transform;
        }
        return circle;
    }

    /// <summary>A ball prefab, kept out of the scene, tagged with its colour.</summary>
    private static GameObject Ball(string colour)
    {
        // The prefab is never added to the scene; Instantiate clones it, tag and components
        // included, under a name such as "blueBall(Clone)".
        GameObject ball = new GameObject(colour + "Ball") { tag = colour };
        ball.AddComponent<Rigidbody2D>();
        ball.AddComponent<Collider2D>();
        ball.AddComponent<BallMovement>();
        return ball;
    }
}

// The start, and the host's part of what the Unity engine does: it builds each scene as plain named
// GameObjects with the game's scripts attached, runs the frames and takes commands on standard input
// (see README.md). Sounds are blank clips named after their fields.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// The flag only sets Application.isMobilePlatform before the first scene is built. The loop then
// feeds each line of standard input to Host.Do until input ends or a script calls
// Application.Quit. Because hasQuit is checked before each read, no further command is read after
// a quit.
Host.Start(args.Contains("--mobile"));
for (string line; !Application.hasQuit && (line = Console.ReadLine()) != null;) Host.Do(line);

public static class Host
{
    /// <summary>Sets the engine as a device starts it, and loads the scene "Intro".</summary>
    public static void Start(bool mobile)
    {
        // Float parsing of commands and the F3 formatting in printed output then use '.' on any
        // machine, so "12.5" is read as twelve and a half even where the system locale writes
        // decimals with a comma.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        // Every static the engine keeps is reset here, so a second Start, as the tests make before
        // each case, begins from an empty scene with default time, gravity and input. Without
        // clearing All, objects of an earlier run would stay findable.
        GameObject.All.Clear();
        Time.time = 0;
        Time.timeScale = 1;
        Physics.gravity = new Vector3(0, -9.81f, 0);
        Input.acceleration = Vector3.zero;
        Input.axes.Clear();
        Input.held.Clear();
        Input.pressed.Clear();
        Application.isMobilePlatform = mobile;
        Application.hasQuit = false;
        // Engine.Load calls buildScene straight away, so the builder must be set before the first
        // Load.
        Engine.buildScene = Build;
        Engine.Load("Intro");
    }

    /// <summary>
    /// Every scene gets a camera tagged MainCamera, which is what Camera.main searches for. "Intro"
    /// and "Main Menu" return early. Any other name, such as E1 or Testbed, gets the same level
    /// layout.
    /// </summary>
    private static void Build(string scene)
    {
        var camera = Make("Main Camera", typeof(Camera));
        camera.tag = "MainCamera";
        if (scene == "Intro")
        {
            Make("Game Controller", typeof(GameController));
            Make("Intro", typeof(IntroController));
            Make("Canvas_tellalia");
            Make("Canvas_credits");
            return;
        }
        if (scene == "Main Menu")
        {
            Make("Menu", typeof(MainMenuController));
            return;
        }
        camera.AddComponent(typeof(CameraController));
        Make("Board", typeof(LevelController));
        var player = Make("Player", typeof(Rigidbody), typeof(Collider), typeof(PlayerController));
        player.tag = "Player";
        player.transform.position = new Vector3(0, 1, 0);
        var start = Make("Start Point", typeof(StartPoint));
        // The start point sits where the ball begins, at (0, 1, 0).
        start.transform.position = player.transform.position;
        // Start Marker is the only child of Start Point.
        Make("Start Marker").transform.SetParent(start.transform);
        Make("Goal", typeof(GoalPoint)).transform.position = new Vector3(0, 0, -8);
        Make("BouncePad", typeof(BouncePad)).transform.position = new Vector3(4, 0, 0);
        Make("Bumper", typeof(Bumper)).transform.position = new Vector3(-4, 0, 0);
        Make("ReverseGravity", typeof(Trigger_ReverseGravity)).transform.position = new Vector3(0, 0, 4);
        Make("MovingPlatform", typeof(PlatformMover));
        var platform = Make("RotatingPlatform", typeof(PlatformRotate)).transform;
        platform.position = new Vector3(4, 0, -4);
        platform.rotation = Quaternion.Euler(30, 0, 0);
        // Make("Game UI") runs as part of the argument, so Ball Out becomes the child of a new
        // Game UI object.
        Make("Ball Out", typeof(Image)).transform.SetParent(Make("Game UI").transform);
    }

    /// <summary>
    /// Components are added in the order given. Every public field of type AudioClip on each one is
    /// then filled with a clip named after that field, so AudioSource.PlayClipAtPoint prints
    /// "sound" followed by the field's name.
    /// </summary>
    private static GameObject Make(string name, params Type[] parts)
    {
        var gameObject = new GameObject(name);
        foreach (var part in parts)
        {
            var component = gameObject.AddComponent(part);
            foreach (var field in part.GetFields().Where(f => f.FieldType == typeof(AudioClip)))
                field.SetValue(component, new AudioClip { name = field.Name });
        }
        return gameObject;
    }

    /// <summary>Carries out one command: numbers come first, and the object's name last.</summary>
    public static void Do(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries).ToList();
        if (words.Count == 0) return;
        string command = words[0], method = command == "click" ? words[1] : null;
        words.RemoveRange(0, method == null ? 1 : 2);
        // The numbers are the leading words that parse as floats, and the remaining words are
        // joined back with single spaces as the name. For example, "click addTime 12.5 Game
        // Controller" gives method addTime, numbers [12.5] and the name "Game Controller". A name
        // whose first word parses as a number would lose that word to the numbers.
        var numbers = words.TakeWhile(w => float.TryParse(w, out _)).Select(float.Parse).ToList();
        string name = string.Join(" ", words.Skip(numbers.Count));
        // The search is by exact name over every object, inactive ones included, unlike
        // GameObject.Find. It gives null when nothing matches.
        var target = GameObject.All.Find(g => g.name == name);
        switch (command)
        {
            case "wait":
                // Seconds are turned into 60 frames each and rounded. For example, "wait 0.017"
                // gives 1.02, so one frame, and "wait 4" gives 240 frames. A quit ends the wait
                // early.
                for (int frames = (int)Math.Round(numbers[0] * 60); frames > 0 && !Application.hasQuit; frames--) Engine.Frame();
                Console.WriteLine($"scene {Application.loadedLevelName}, time {Time.time:F3}, timeScale {Time.timeScale}");
                break;
            case "click":
                // A whole number is sent as an int, which a float parameter takes too.
                target.SendMessage(method, numbers.Count == 0 ? null : numbers[0] % 1 == 0 ? (object)(int)numbers[0] : numbers[0]);
                break;
            case "axis":
                Input.axes[name] = numbers[0];
                break;
            case "key":
                // A key counts as pressed only when it was not already held, so a repeated "key"
                // command does not make GetKeyDown true again. Engine.Frame clears the pressed set
                // after each frame. Names must be lower case, such as "escape", because GetKeyDown
                // lowercases the KeyCode name.
                if (Input.held.Add(name)) Input.pressed.Add(name);
                break;
            case "release":
                // Releasing a key leaves the pressed set alone, so a press followed by a release
                // in the same frame still counts as a press.
                Input.held.Remove(name);
                break;
            case "tilt":
                Input.acceleration = new Vector3(numbers[0], numbers[1], numbers[2]);
                break;
            case "touch":
                // The player is made to enter the target's trigger by passing the Player's
                // Collider. GameObject.Find only sees the Player while it is active in the
                // hierarchy.
                target.SendMessage("OnTriggerEnter", GameObject.Find("Player").GetComponent<Collider>());
                break;
            case "move":
                target.transform.position = new Vector3(numbers[0], numbers[1], numbers[2]);
                break;
            case "show":
                Console.WriteLine($"{name}: active {target.activeSelf}, position {target.transform.position}, rotation {target.transform.rotation}"
                    + (target.GetComponent<Image>() is Image image ? $", colour {image.color}" : "")
                    + (target.GetComponent<Rigidbody>() is Rigidbody body ? $", velocity {body.velocity}" : ""));
                break;
        }
    }
}

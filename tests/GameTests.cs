/*
 * Plays the game through Host.Do commands and checks two things: the console text, which is
 * captured by swapping Console.Out, and private GameController fields, which are read by
 * reflection. Each case first calls Host.Start, through Start or Level, so that it begins from a
 * fresh engine. Level then carries a case past the intro and menu into a level.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

// Drives the game as the example does: the host's scene builder and its commands.
public class GameTests
{
    private static string Play(params string[] lines)
    {
        // Each call gets its own writer, so the text returned holds only the output of these
        // lines.
        var output = new StringWriter();
        Console.SetOut(output);
        foreach (var line in lines) Host.Do(line);
        return output.ToString();
    }

    private static void Start(bool mobile = false)
    {
        // The output of building Intro is discarded.
        Console.SetOut(new StringWriter());
        Host.Start(mobile);
    }

    /// <summary>Starts the game and loads a level from the menu; none of the level's scripts has run yet.</summary>
    private static string Level(string button = "startEasy")
    {
        Start();
        // Four seconds cover the intro's 3.1 s before the menu loads. The click then only asks for
        // a level, and the single frame of "wait 0.017" ends with the load itself. The returned
        // text therefore holds the click's output and the "loaded" line.
        return Play("wait 4", $"click {button} Menu", "wait 0.017");
    }

    private static GameObject Find(string name) => GameObject.All.Find(g => g.name == name);

    private static Transform Transform(string name) => Find(name).transform;

    private static Quaternion Facing(Transform from, string to)
    {
        // The throwaway object stays in GameObject.All until the next Start clears it.
        var look = new GameObject("look").transform;
        look.position = from.position;
        look.LookAt(Transform(to));
        return look.rotation;
    }

    private static object Field(string name) => typeof(GameController).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic)
        .GetValue(Find("Game Controller").GetComponent<GameController>());

    [Fact]
    public void IntroShowsLogoThenCreditsThenLoadsTheMenu()
    {
        Start();
        Play("wait 1");
        Assert.True(Find("Canvas_tellalia").activeSelf);
        Assert.False(Find("Canvas_credits").activeSelf);
        Assert.Contains("scene Intro", Play("wait 1.5"));
        Assert.False(Find("Canvas_tellalia").activeSelf);
        Assert.True(Find("Canvas_credits").activeSelf);
        // The menu loads after 1 + 1.5 + 0.6 = 3.1 s in all.
        Assert.Contains("loaded Main Menu", Play("wait 0.6"));
        Play("click startEasy Menu", "wait 0.1");
        // Load removes every object not marked as kept, and level scenes build no Game Controller,
        // so finding one here shows the intro's controller survived the load.
        Assert.NotNull(GameObject.Find("Game Controller"));
    }

    [Fact]
    public void AddTimeRecordsEachLevelTimeAndTheTotal()
    {
        Level();
        Play("click addTime 12.5 Game Controller", "click addTime 3 Game Controller");
        // The second call's whole number 3 is sent as an int, yet it must still be stored as 3f.
        Assert.Equal(new[] { 12.5f, 3f }, (List<float>)Field("levelTimes"));
        Assert.Equal(15.5f, (float)Field("totalTime"));
    }

    [Fact]
    public void MenuButtonsLoadTheirLevelWithTheirDifficulty()
    {
        string[] buttons = { "startEasy", "startMedium", "startHard", "startTestBed", "startUniverse" };
        string[] levels = { "E1", "M1", "H1", "Testbed", "E1" };
        for (int i = 0; i < buttons.Length; i++)
        {
            // The expected levels line up with the buttons by index, so startUniverse, index 4,
            // loads E1 with difficulty 4.
            Assert.Contains("sound menuClickSound\nloaded " + levels[i] + "\n", Level(buttons[i]));
            Assert.Equal(i, (int)Field("gameDifficulty"));
        }
        Start();
        Assert.Contains("sound menuClickSound\nquit", Play("wait 4", "click quit Menu"));
        Assert.True(Application.hasQuit);
    }

    [Fact]
    public void LevelStartHidesBallOutRecordsTheLevelAndRunsTime()
    {
        Level("startHard");
        // The first frame runs the level scripts' Start methods, which must happen before the goal
        // can be touched. The second frame loads H2, and the assertions below expect the ball-out
        // image fully opaque and time stopped until one more frame has run.
        Play("wait 0.017", "touch Goal", "wait 0.017");
        Assert.Equal(1f, Find("Ball Out").GetComponent<UnityEngine.UI.Image>().color.a);
        Assert.Equal(0f, Time.timeScale);
        Play("wait 0.017");
        Assert.Equal(0f, Find("Ball Out").GetComponent<UnityEngine.UI.Image>().color.a);
        Assert.Equal("H2", Field("currLevel"));
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void GoalLoadsTheNextLevelOfTheDifficultyThenTheMenu()
    {
        var orders = new Dictionary<string, string>
        {
            ["startEasy"] = "E1 E2 E3 Main Menu",
            ["startMedium"] = "M1 M2 M3 Main Menu",
            ["startHard"] = "H1 H2 H3 Main Menu",
            ["startUniverse"] = "E1 E2 E3 M1 M2 M3 H1 H2 H3 Main Menu",
            ["startTestBed"] = "Testbed Main Menu",
        };
        foreach (var (button, order) in orders)
        {
            Level(button);
            var seen = new List<string> { Application.loadedLevelName };
            // The count limit ends the loop after at most 10 goals, which is exactly the length of
            // the startUniverse order.
            while (Application.loadedLevelName != "Main Menu" && seen.Count <= 10)
            {
                // Six frames let the new level's scripts start before its goal is touched.
                Play("wait 0.1");
                Assert.Contains("sound goalHitSound\nloaded ", Play("touch Goal", "wait 0.017"));
                Assert.Equal(0f, Time.timeScale);
                seen.Add(Application.loadedLevelName);
            }
            Assert.Equal(order, string.Join(" ", seen));
        }
    }

    [Fact]
    public void BoardTurnsTowardsKeysMouseAndPhone()
    {
        Level();
        Play("axis 1 Horizontal", "wait 1");
        // The expected angle is 35 × (1 − (29/30)^60), about 35 × 0.869 ≈ 30.4 degrees about z
        // after 60 frames.
        Assert.Equal(Quaternion.Euler(0, 0, 35 * (1 - MathF.Pow(29f / 30, 60))).ToString(), Transform("Board").rotation.ToString());
        Play("axis 0 Horizontal", "axis 1 Vertical", "wait 15");
        Assert.Equal(Quaternion.Euler(-35, 0, 0).ToString(), Transform("Board").rotation.ToString());
        Play("axis 0 Vertical", "key space", "axis 0.5 Mouse X", "wait 2");
        // The expected rotation is a slerp over 120 frames from −35° about x towards 17.5° about
        // z, which is half of 35 for a Mouse X of 0.5.
        Assert.Equal(Quaternion.Slerp(Quaternion.Euler(-35, 0, 0), Quaternion.Euler(0, 0, 17.5f), 1 - MathF.Pow(59f / 60, 120)).ToString(),
            Transform("Board").rotation.ToString());

        // A new mobile start reloads the intro, so the tilt before the menu is already in place
        // when the level's scripts start.
        Start(mobile: true);
        Play("tilt 0.1 0 -1", "wait 4", "click startEasy Menu", "wait 0.1", "tilt 0.6 0 -0.5", "wait 15");
        Assert.Equal(Quaternion.Euler(17.5f, 0, 17.5f).ToString(), Transform("Board").rotation.ToString());
    }

    [Fact]
    public void CameraFollowsTheBallAndLooksAtIt()
    {
        Level();
        Play("move 3 2 -1 Player", "wait 0.017");
        // The ball at (3, 2, −1) plus an offset of (0, 10, 5) gives the expected camera position
        // (3, 12, 4).
        Assert.Equal("(3.000, 12.000, 4.000)", Transform("Main Camera").position.ToString());
        Assert.Equal(Facing(Transform("Main Camera"), "Player"), Transform("Main Camera").rotation);
    }

    [Fact]
    public void BallOutReturnsToStartAndShowsThenFadesBallOut()
    {
        foreach (var height in new[] { "-51", "51" })
        {
            Level();
            // Gravity is first flipped and the ball pushed upwards. Moving it beyond 50 units on
            // either side of y = 0 must then reset position, velocity and gravity.
            Play("wait 0.017", "touch ReverseGravity", "touch BouncePad", $"move 3 {height} 2 Player");
            Assert.Contains("sound ballOut", Play("wait 0.017"));
            Assert.Equal("(0.000, 1.000, 0.000)", Transform("Player").position.ToString());
            Assert.Equal("(0.000, 0.000, 0.000)", Find("Player").GetComponent<Rigidbody>().velocity.ToString());
            Assert.Equal(-9.81f, Physics.gravity.y);
            var image = Find("Ball Out").GetComponent<UnityEngine.UI.Image>();
            Assert.Equal(1f, image.color.a);
            Play("wait 0.95");
            Assert.Equal(1f, image.color.a);
            Play("wait 1");
            // The fade is expected to start after about a second at full opacity and to be gone
            // within about five seconds.
            Assert.InRange(image.color.a, 0.7f, 0.75f);
            Play("wait 3");
            Assert.True(image.color.a <= 0);
        }
    }

    [Fact]
    public void BouncePadPushesTheBallUp()
    {
        Level();
        Assert.Contains("sound bounce", Play("wait 0.017", "touch BouncePad"));
        Assert.Equal("(0.000, 60.000, 0.000)", Find("Player").GetComponent<Rigidbody>().velocity.ToString());
    }

    [Fact]
    public void BumperFacesTheBallAndPushesItAway()
    {
        Level();
        Play("move 2 1 3 Player", "wait 0.017");
        Assert.Equal(Facing(Transform("Bumper"), "Player"), Transform("Bumper").rotation);
        Assert.Contains("sound BumperSound", Play("touch Bumper"));
        // The ball at (2, 1, 3) minus the bumper at (−4, 0, 0) is (6, 1, 3), and times 30 that
        // gives (180, 30, 90).
        Assert.Equal("(180.000, 30.000, 90.000)", Find("Player").GetComponent<Rigidbody>().velocity.ToString());
    }

    [Fact]
    public void ReverseGravityFlipsGravityEachTime()
    {
        Level();
        Play("wait 0.017", "touch ReverseGravity");
        Assert.Equal(9.81f, Physics.gravity.y);
        Play("touch ReverseGravity");
        Assert.Equal(-9.81f, Physics.gravity.y);
    }

    [Fact]
    public void PlatformsMoveAndTurn()
    {
        Level();
        Play("wait 1");
        Assert.Equal(5 * MathF.Sin(0.059f * MathF.PI), Transform("MovingPlatform").position.x, 3);
        // Sixty frames are expected to add 20° about z to the platform's built-in 30° about x.
        Assert.Equal(Quaternion.Euler(30, 0, 20).ToString(), Transform("RotatingPlatform").rotation.ToString());
    }

    [Fact]
    public void StartPointHidesItsChildren()
    {
        Level();
        Assert.True(Find("Start Marker").activeSelf);
        Play("wait 0.017");
        Assert.False(Find("Start Marker").activeSelf);
    }

    [Fact]
    public void GameStateAndDifficultyTakeOnlyKnownIndices()
    {
        Level("startMedium");
        // State 1 is expected to stop time and state 4 to restore it. The out-of-range indices 6
        // and 5 must only log an error and leave both fields as they were.
        Assert.Contains("timeScale 0", Play("wait 0.017", "click setGameState 1 Game Controller", "wait 1"));
        Assert.Contains("timeScale 1", Play("click setGameState 4 Game Controller", "wait 0.017"));
        Assert.Contains("log GameController.setGameState Error: Invalid State Index", Play("click setGameState 6 Game Controller"));
        Assert.Contains("log GameController.setGameDifficulty Error: Invalid Difficulty Index", Play("click setGameDifficulty 5 Game Controller"));
        Assert.Equal(4, (int)Field("currentState"));
        Assert.Equal(1, (int)Field("gameDifficulty"));
    }

    [Fact]
    public void EscapeQuitsOnlyOnAPhone()
    {
        Start();
        // Escape must do nothing on desktop. The mobile run is expected to set the landscape
        // orientation on its first frames and then quit on escape.
        Assert.DoesNotContain("quit", Play("wait 0.1", "key escape", "wait 0.1"));
        Start(mobile: true);
        Assert.Contains("orientation LandscapeLeft", Play("wait 0.1"));
        Assert.Contains("quit", Play("key escape", "wait 0.1"));
    }
}

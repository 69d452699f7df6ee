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
        var output = new StringWriter();
        Console.SetOut(output);
        foreach (var line in lines) Host.Do(line);
        return output.ToString();
    }

    private static void Start(bool mobile = false)
    {
        Console.SetOut(new StringWriter());
        Host.Start(mobile);
    }

    /// <summary>Starts the game and loads a level from the menu; none of the level's scripts has run yet.</summary>
    private static string Level(string button = "startEasy", bool mobile = false)
    {
        Start(mobile);
        return Play("wait 4", $"click {button} Menu", "wait 0.017");
    }

    private static GameObject Find(string name) => GameObject.All.Find(g => g.name == name);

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
        Assert.Contains("loaded Main Menu", Play("wait 0.6"));
        Play("click startEasy Menu", "wait 0.1");
        Assert.NotNull(GameObject.Find("Game Controller"));
    }

    [Fact]
    public void AddTimeRecordsEachLevelTimeAndTheTotal()
    {
        Level();
        Play("click addTime 12.5 Game Controller", "click addTime 3 Game Controller");
        Assert.Equal(new[] { 12.5f, 3f }, (List<float>)Field("levelTimes"));
        Assert.Equal(15.5f, (float)Field("totalTime"));
    }
}

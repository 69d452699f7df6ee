using System;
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

    private static string Start(bool mobile = false)
    {
        Console.SetOut(new StringWriter());
        Host.Start(mobile);
        return Play("wait 4");
    }

    private static GameObject Find(string name) => GameObject.All.Find(g => g.name == name);

    private static object Field(string name) => typeof(GameController).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic)
        .GetValue(Find("Game Controller").GetComponent<GameController>());

    [Fact]
    public void IntroShowsLogoThenCreditsThenLoadsTheMenu()
    {
        Console.SetOut(new StringWriter());
        Host.Start(false);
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
}

using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test opens one of the example's scenes and plays the device's input through the example's
/// commands and the engine's frame loop. The engine's state is static, so tests run one at a time.
/// </summary>
public abstract class GameTest
{
    readonly StringWriter console = new StringWriter();

    protected GameTest()
    {
        Console.SetOut(console);
        Screen.width = 1080;
        Screen.height = 1920;
        StartControl.screentype = string.Empty;
        QRCodeDecodeController.picture = null;
    }

    /// <summary>How many console lines hold the text.</summary>
    protected int Said(string text) => console.ToString().Split('\n').Count(line => line.Contains(text));

    protected static void Do(params string[] commands)
    {
        foreach (string command in commands) Program.Do(command);
    }

    protected static void Touch(float x, float y, TouchPhase phase, bool mouseOnly = false) =>
        Engine.Frame(new Touch { phase = phase, position = new Vector2(x, y) }, mouseOnly: mouseOnly);

    protected static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();

    protected static bool Shown(string name) => GameObject.Find(name) != null;
}

public class StartTests : GameTest
{
    [Fact]
    public void StartPicksTheLayoutAndLoadsItsMainScene()
    {
        Program.Open("StartScene");
        Assert.Equal("MainScene", Engine.scene);
        Screen.width = 1536;
        Screen.height = 2048;
        Program.Open("StartScene");
        Assert.Equal("ipad_MainScene", Engine.scene);
    }

    [Fact]
    public void SplashLoadsTheMainSceneThreeSecondsAfterItStarts()
    {
        Program.Open("SplashScene");
        Do("wait 2.9");
        Assert.Equal("SplashScene", Engine.scene);
        Do("wait 0.2");
        Assert.Equal("MainScene", Engine.scene);
    }
}

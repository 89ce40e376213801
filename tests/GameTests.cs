// Drives the scenes the way the start does: load a scene, press buttons by name, run frames,
// deliver triggers. The engine stand-in is static, so the tests run one at a time.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    public GameTests() => PlayerPrefs.DeleteAll();

    static bool Shown(string name) => GameObject.Find(name);

    static string Printed(Action action)
    {
        var old = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try { action(); }
        finally { Console.SetOut(old); }
        return output.ToString();
    }

    [Fact]
    public void LoadingShowsAnAdAndOpensTheMainMenuAfterSixSeconds()
    {
        Assert.Contains("AdsManager.ShowInterstitial", Printed(() => Engine.Open("Loading")));
        Engine.Run(5.98f);
        Assert.Equal("Loading", Engine.Scene);
        Engine.Run(0.02f);
        Assert.Equal("MainMenu", Engine.Scene);
        Assert.True(Shown("MainPanel"));
    }
}

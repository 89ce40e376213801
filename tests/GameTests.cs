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

    static string Text(string name) => GameObject.Find(name).GetComponent<Text>().text;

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

    [Fact]
    public void FinishShowsTheRewardAddsItToCashAndStopsTheClock()
    {
        PlayerPrefs.SetInt("Level", 1);
        PlayerPrefs.SetFloat("Cash", 20);
        Engine.Open("GamePlay");
        Engine.Run(110);
        Assert.Null(Engine.Enter("Player", "Finish"));
        Engine.Run(0.16f);
        Assert.False(Shown("LevelCompletePanel"));
        Engine.Run(0.02f);
        Assert.True(Shown("LevelCompletePanel"));
        Assert.Equal(new[] { "$ 100", "$ 80", "$ 200", "$ 380" },
            Array.ConvertAll(new[] { "StarTextbonus", "TimeBonusText", "LevelCompBonustext", "TotalText" }, Text));
        Assert.Equal(400, PlayerPrefs.GetFloat("Cash"));
        Engine.Run(2);
        Assert.Equal("00:40", Text("TimeText"));
    }

    [Fact]
    public void SoundButtonMutesAndUnmutesAndSavesTheChoice()
    {
        Engine.Open("MainMenu");
        Engine.Tap("Settings");
        Engine.Tap("Sound");
        Assert.True(AudioListener.pause);
        Assert.Equal("SoundOf", GameObject.Find("Sound").GetComponent<Image>().sprite.name);
        Assert.Equal(1, PlayerPrefs.GetInt("SoundOnOrOff"));
        Engine.Tap("Sound");
        Assert.False(AudioListener.pause);
        Assert.Equal("soundOn", GameObject.Find("Sound").GetComponent<Image>().sprite.name);
        Assert.Equal(0, PlayerPrefs.GetInt("SoundOnOrOff", 1));
    }
}

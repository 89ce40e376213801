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
    /// <summary>
    /// xUnit builds a new instance for each test, so every test starts with the prefs file
    /// rewritten empty and GetInt and GetFloat falling back to their defaults.
    /// </summary>
    public GameTests() => PlayerPrefs.DeleteAll();

    /// <summary>
    /// Find sees only objects active in the hierarchy, so this is false for a missing object, an
    /// inactive one or one under an inactive parent; the null result becomes false through Object's
    /// bool conversion.
    /// </summary>
    static bool Shown(string name) => GameObject.Find(name);

    /// <summary>
    /// Throws when no active object has that name, which fails the test at that line.
    /// </summary>
    static Transform Of(string name) => GameObject.Find(name).transform;

    /// <summary>
    /// The level is saved before the scene is built, so it is already there when Engine.Open runs
    /// the scene's Awake and Start. The result is null in a scene with no active object named
    /// Player.
    /// </summary>
    static GameObject Open(string scene, int level)
    {
        PlayerPrefs.SetInt("Level", level);
        Engine.Open(scene);
        return GameObject.Find("Player");
    }

    static string Text(string name) => GameObject.Find(name).GetComponent<Text>().text;

    /// <summary>
    /// Swaps Console.Out for a buffer and restores the old writer in finally, so an action that
    /// throws still leaves the console as it was.
    /// </summary>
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
        // Run(5.98f) rounds to 299 frames, so the scene must not change until the 300th frame, at
        // 6.00 s; the switch happens at the end of that frame.
        Engine.Run(5.98f);
        Assert.Equal("Loading", Engine.Scene);
        Engine.Run(0.02f);
        Assert.Equal("MainMenu", Engine.Scene);
        Assert.True(Shown("MainPanel"));
    }

    [Fact]
    public void FinishShowsTheRewardAddsItToCashAndStopsTheClock()
    {
        PlayerPrefs.SetFloat("Cash", 20);
        Open("GamePlay", 1);
        Engine.Run(110);
        Assert.Null(Engine.Enter("Player", "Finish"));
        // Enter runs one frame itself, so with Run(0.16f) 9 frames (0.18 s) have passed and the
        // panel must still be hidden; it must appear on the 10th frame, 0.20 s after the trigger.
        Engine.Run(0.16f);
        Assert.False(Shown("LevelCompletePanel"));
        Engine.Run(0.02f);
        Assert.True(Shown("LevelCompletePanel"));
        // The three rewards add up to 380 (100 + 80 + 200), and the saved cash must be the 20 set
        // above plus that total.
        Assert.Equal(new[] { "$ 100", "$ 80", "$ 200", "$ 380" },
            Array.ConvertAll(new[] { "StarTextbonus", "TimeBonusText", "LevelCompBonustext", "TotalText" }, Text));
        Assert.Equal(400, PlayerPrefs.GetFloat("Cash"));
        // Two seconds later the clock text must still read 00:40, so finishing must stop the
        // countdown.
        Engine.Run(2);
        Assert.Equal("00:40", Text("TimeText"));
    }

    [Fact]
    public void SoundButtonMutesAndUnmutesAndSavesTheChoice()
    {
        Engine.Open("MainMenu");
        Engine.Tap("Settings");
        // SettingPanel is built inactive, so the Settings tap is needed before Find can reach the
        // Sound button.
        var image = GameObject.Find("Sound").GetComponent<Image>();
        Engine.Tap("Sound");
        Assert.True(AudioListener.pause);
        Assert.Equal("SoundOf", image.sprite.name);
        Assert.Equal(1, PlayerPrefs.GetInt("SoundOnOrOff"));
        Engine.Tap("Sound");
        Assert.False(AudioListener.pause);
        Assert.Equal("soundOn", image.sprite.name);
        // Reading with a default of 1 and getting 0 shows that the key was written back as 0
        // rather than removed.
        Assert.Equal(0, PlayerPrefs.GetInt("SoundOnOrOff", 1));
    }

    [Fact]
    public void MainMenuPanelsOpenAndCloseAndYesQuits()
    {
        Engine.Open("MainMenu");
        Engine.Tap("Play");
        Assert.True(Shown("LevelPanel") && !Shown("MainPanel"));
        Engine.Tap("Back");
        Assert.True(Shown("MainPanel") && !Shown("LevelPanel"));
        Engine.Tap("Settings");
        Assert.True(Shown("SettingPanel") && !Shown("MainPanel"));
        // Ok must bring the main panel back; otherwise the next tap finds no Exit button and the
        // QuitPanel check fails.
        Engine.Tap("Ok");
        Engine.Tap("Exit");
        Assert.True(Shown("QuitPanel") && !Shown("MainPanel"));
        Engine.Tap("No");
        Assert.True(Shown("MainPanel") && !Shown("QuitPanel"));
        Engine.Tap("Exit");
        Assert.False(Engine.HasQuit);
        Engine.Tap("Yes");
        Assert.True(Engine.HasQuit);
    }

    [Fact]
    public void LevelButtonsUnlockFromMissionCheck()
    {
        // MissionCheck 3 must unlock Level2 and Level3 (button usable, lock image hidden) and
        // leave Level4 to Level9 locked.
        PlayerPrefs.SetInt("MissionCheck", 3);
        Engine.Open("MainMenu");
        Engine.Tap("Play");
        foreach (var open in new[] { "Level2", "Level3" })
        {
            Assert.True(GameObject.Find(open).GetComponent<Button>().interactable);
            Assert.False(Of(open).Find("lockimage").gameObject.activeSelf);
        }
        for (int n = 4; n <= 9; n++) Assert.False(GameObject.Find("Level" + n).GetComponent<Button>().interactable);
        // The locked message comes from Engine.Tap, because Press does nothing on a button that is
        // not interactable. The seven seconds after it show that no load started, and Level stays
        // at its default of 0.
        Assert.Equal("Level4 is locked", Engine.Tap("Level4"));
        Engine.Run(7);
        Assert.Equal("MainMenu", Engine.Scene);
        Assert.Equal(0, PlayerPrefs.GetInt("Level"));
    }

    [Fact]
    public void FinishingTheLevelAtMissionCheckRaisesItAndNoOtherDoes()
    {
        Open("GamePlay", 1);
        // With no saved value, opening gameplay must leave MissionCheck at 1.
        Assert.Equal(1, PlayerPrefs.GetInt("MissionCheck"));
        // Finishing level 2 while MissionCheck is 2 must raise it to 3; finishing level 1
        // afterwards, below that mark, must leave it at 3.
        PlayerPrefs.SetInt("MissionCheck", 2);
        Open("GamePlay", 2);
        Engine.Enter("Player", "Finish");
        Assert.Equal(3, PlayerPrefs.GetInt("MissionCheck"));
        Open("GamePlay", 1);
        Engine.Enter("Player", "Finish");
        Assert.Equal(3, PlayerPrefs.GetInt("MissionCheck"));
    }

    [Fact]
    public void ControlsCycleAreSavedAndSetTheCar()
    {
        Engine.Open("MainMenu");
        string[] names = { "Steering", "Touch", "Tilt" };
        // Each pass presses ControlSelect once and saves with Ok. Pass 1 shows Touch and saves 1,
        // pass 2 shows Tilt and saves 2, and pass 3 returns to Steering and saves 0; each time the
        // previous choice must be hidden.
        for (int k = 1; k <= 3; k++)
        {
            Engine.Tap("Settings");
            Engine.Tap("ControlSelect");
            Assert.True(Shown(names[k % 3]) && !Shown(names[(k + 2) % 3]));
            Engine.Tap("Ok");
            Assert.Equal(k % 3, PlayerPrefs.GetInt("Control"));
        }
        // Control 0 must turn on only the steering wheel, 2 only the accelerometer, and 1 neither.
        for (int control = 0; control < 3; control++)
        {
            PlayerPrefs.SetInt("Control", control);
            Open("GamePlay", 1);
            Assert.Equal(control == 0, RCC_Settings.Instance.useSteeringWheelForSteering);
            Assert.Equal(control == 2, RCC_Settings.Instance.useAccelerometerForSteering);
        }
    }

    [Fact]
    public void LevelButtonLoadsThatLevelAtItsStartWithItsTime()
    {
        PlayerPrefs.SetInt("MissionCheck", 4);
        Engine.Open("MainMenu");
        Engine.Tap("Play");
        Engine.Tap("Level4");
        Assert.Equal(4, PlayerPrefs.GetInt("Level"));
        Assert.True(Shown("LoadingPanel"));
        // The tap's own frame plus Run(5.96f)'s 298 frames make 299, so the menu must still be up;
        // the 300th frame, at 6.00 s, loads gameplay.
        Engine.Run(5.96f);
        Assert.Equal("MainMenu", Engine.Scene);
        Engine.Run(0.02f);
        Assert.Equal("GamePlay", Engine.Scene);
        // Position and rotation are compared exactly, so the truck must sit on StartPoint4, which
        // the scene puts at (4000, 0, 0), turned 120 degrees about y.
        Assert.Equal(Of("StartPoint4").position, Of("Player").position);
        Assert.Equal(Of("StartPoint4").rotation, Of("Player").rotation);
        Assert.True(Shown("Level4") && !Shown("Level1"));
        Engine.Run(1);
        Assert.Equal("02:09", Text("TimeText"));
    }

    [Fact]
    public void RunningOutOfTimeShowsTheFailurePanel()
    {
        Open("GamePlay", 9);
        Engine.Run(119);
        Assert.False(Shown("LevelFailedPanel"));
        Engine.Run(1);
        Assert.True(Shown("LevelFailedPanel"));
        Assert.Equal("00:00", Text("TimeText"));
        Assert.Equal(0.0001f, Time.timeScale);
        Assert.Equal(0, AudioListener.volume);
    }

    [Fact]
    public void CheckpointsAreTakenInOrderAndTheArrowTurnsToTheNext()
    {
        Open("GamePlay", 1);
        // Only checkpoint 1 is built active, so 2 cannot be found until 1 is taken.
        Assert.False(Shown("2"));
        Engine.Enter("Player", "1");
        Assert.False(Shown("1"));
        Assert.True(Shown("2"));
        var arrow = Of("Arrow");
        // Both sides are unit vectors, so a difference under 1e-4 means the arrow points straight
        // at checkpoint 2.
        Assert.True((arrow.forward - (Of("2").position - arrow.position).normalized).magnitude < 1e-4f);
        Engine.Enter("Player", "2");
        // Enter returns null only when the trigger is active and its collider is enabled, so this
        // proves checkpoint 3 appeared once 2 was taken.
        Assert.Null(Engine.Enter("Player", "3"));
        var facing = arrow.forward;
        // After the last checkpoint the arrow must keep its facing for a further second.
        Engine.Run(1);
        Assert.Equal(facing, arrow.forward);
    }

    [Fact]
    public void PickupsFreezeTheTruckPlayTheCutsceneAndLoadTheAnimals()
    {
        var player = Open("GamePlay", 1);
        var marker = GameObject.Find("Pick");
        var body = player.GetComponent<Rigidbody>();
        Engine.Enter("Player", "Pick");
        Assert.False(marker.GetComponent<MeshRenderer>().enabled || marker.GetComponent<BoxCollider>().enabled);
        Assert.Equal(RigidbodyConstraints.FreezeAll, body.constraints);
        Assert.True(Shown("Camera") && !Shown("RCCCamera"));
        // GameObject.Find skips the truck's hidden cow child and returns the separate cutscene
        // animal of that name; player.transform.Find below reaches the child instead.
        Assert.True(GameObject.Find("cow").GetComponent<hoMove>().enabled);
        Engine.Run(16);
        Assert.True(player.transform.Find("cow").gameObject.activeSelf);
        // Counting the Enter frame, 1 + 800 + 997 frames reach 35.96 s, when cow1 must still be
        // hidden and the truck frozen; the next 2 frames make 36.00 s, by which the cutscene must
        // be over.
        Engine.Run(19.94f);
        Assert.False(player.transform.Find("cow1").gameObject.activeSelf);
        Assert.Equal(RigidbodyConstraints.FreezeAll, body.constraints);
        Engine.Run(0.04f);
        Assert.True(player.transform.Find("cow1").gameObject.activeSelf);
        Assert.True(Shown("RCCCamera") && !Shown("Camera"));
        Assert.Equal(RigidbodyConstraints.None, body.constraints);

        // The lion pickup must show both lion children within 16 s, and the truck must not be
        // frozen at that point.
        Engine.Enter("Player", "LionPick");
        Engine.Run(16);
        Assert.True(player.transform.Find("lion").gameObject.activeSelf && player.transform.Find("lion1").gameObject.activeSelf);
        Assert.Equal(RigidbodyConstraints.None, body.constraints);
    }

    [Fact]
    public void InLevelButtonsPauseResumeRetryGoHomeAndNext()
    {
        var player = Open("GamePlay", 1);
        Engine.Tap("Pause");
        Assert.True(Shown("LevelPausePanel") && !Shown("PlayUI"));
        Assert.Equal((0.001f, 0f), (Time.timeScale, AudioListener.volume));
        Engine.Tap("Resume");
        Assert.True(Shown("PlayUI") && !Shown("LevelPausePanel"));
        Assert.Equal((1f, 1f), (Time.timeScale, AudioListener.volume));
        Engine.Tap("Pause");
        // Three buttons are named Retry, but only the pause panel's is active, so Tap reaches that
        // one; Home below works the same way.
        Engine.Tap("Retry");
        Assert.Equal("GamePlay", Engine.Scene);
        // The scene switch marks every old object destroyed, so the truck held from before the
        // retry now converts to false.
        Assert.False(player);
        Assert.Equal(1f, Time.timeScale);
        Engine.Tap("Pause");
        Engine.Tap("Home");
        Assert.Equal("Loading", Engine.Scene);

        Open("GamePlay", 1);
        Engine.Enter("Player", "Finish");
        // The Enter frame plus Run(0.2f)'s 10 frames cover the 0.20 s the complete panel needs, so
        // Next can be found.
        Engine.Run(0.2f);
        Engine.Tap("Next");
        Assert.Equal("MainMenu", Engine.Scene);
        Assert.True(Shown("LevelPanel") && !Shown("MainPanel"));
    }

    [Fact]
    public void BackKeyQuitsWhenNoExitAdShows()
    {
        Engine.Open("MainMenu");
        // A second with no key pressed must not quit.
        Engine.Run(1);
        Assert.False(Engine.HasQuit);
        Engine.Key(KeyCode.Escape);
        Assert.True(Engine.HasQuit);
    }

    [Fact]
    public void RivalAtTheFinishFirstStopsTheTruckAndFails()
    {
        var player = Open("GamePlay", 1);
        // Only the rival's scripts receive the trigger, yet the truck must end disabled, kinematic
        // and frozen, with the failure panel up.
        Assert.Null(Engine.Enter("Rival", "Finish"));
        Assert.False(player.GetComponent<RCC_CarControllerV3>().enabled);
        Assert.True(player.GetComponent<Rigidbody>().isKinematic);
        Assert.Equal(RigidbodyConstraints.FreezeAll, player.GetComponent<Rigidbody>().constraints);
        Assert.True(Shown("LevelFailedPanel"));
    }

    [Fact]
    public void MenuCameraOrbitsTheTruck()
    {
        Engine.Open("MainMenu");
        var camera = Of("MenuCamera");
        var truck = GameObject.FindWithTag("Player").transform;
        var start = camera.position;
        float distance = (start - truck.position).magnitude;
        Engine.Run(1);
        Assert.True((camera.position - start).magnitude > 0.1f);
        // The camera starts at (0, 3, -10) and the truck at the origin, about 10.44 apart. After
        // one second the camera must have moved more than 0.1 yet kept that distance to 3 decimal
        // places, as an orbit does.
        Assert.Equal(distance, (camera.position - truck.position).magnitude, 3);
    }

    [Fact]
    public void MoreGamesAndRateUsOpenTheStorePages()
    {
        Engine.Open("MainMenu");
        // Both taps are captured together, and each must print one OpenURL line with its store
        // page.
        var output = Printed(() => { Engine.Tap("MoreUs"); Engine.Tap("RateUs"); });
        Assert.Contains("OpenURL https://play.google.com/store/apps/dev?id=", output);
        Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=com.example.game", output);
    }
}

// Stand-in for the game's three Unity scene files (Loading, MainMenu, GamePlay): builds in code the
// plainest objects that the scripts look up by name and tag, and wires the scripts' fields and each
// button to its handler as the editor would. Art is left out: sprites are blank, with a name.
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    public static void Build(string scene)
    {
        // An unknown name throws here, whereas Unity's LoadScene logs an error for a scene that is
        // not in the build.
        if (scene == "Loading") Make("Loading").AddComponent<Loading>();
        else if (scene == "MainMenu") MainMenu();
        else if (scene == "GamePlay") GamePlay();
        else throw new System.ArgumentException("no scene named " + scene);
    }

    static GameObject Make(string name, GameObject parent = null, bool active = true, string tag = "Untagged")
    {
        // Any tag string is accepted here, whereas Unity throws when a tag is not defined in the
        // project's tag list.
        var o = new GameObject(name) { tag = tag };
        o.transform.SetParent(parent?.transform);
        o.SetActive(active);
        return o;
    }

    static Button Button(string name, GameObject parent, System.Action onClick)
    {
        var b = Make(name, parent).AddComponent<Button>();
        // The button keeps one plain delegate, so assigning replaces any earlier handler; Unity's
        // onClick is a UnityEvent that collects listeners.
        b.onClick = onClick;
        return b;
    }

    static void MainMenu()
    {
        var canvas = Make("Canvas");
        canvas.AddComponent<Canvas>();
        var menu = canvas.AddComponent<LevelSelection>();
        var sound = canvas.AddComponent<Sound>();

        menu.MainPanel = Make("MainPanel", canvas);
        Button("Play", menu.MainPanel, menu.OnClicPlay);
        Button("Settings", menu.MainPanel, menu.OnClickSettings);
        Button("Exit", menu.MainPanel, menu.onExit);
        Button("MoreUs", menu.MainPanel, menu.MoreUs);
        Button("RateUs", menu.MainPanel, menu.RateUs);

        menu.SettingPanel = Make("SettingPanel", canvas, false);
        Button("ControlSelect", menu.SettingPanel, menu.OnControlSelect);
        menu.Steering = Make("Steering", menu.SettingPanel);
        menu.Touch = Make("Touch", menu.SettingPanel, false);
        menu.Tilt = Make("Tilt", menu.SettingPanel, false);
        Button("Ok", menu.SettingPanel, menu.OnOk);
        sound.soundButton = Button("Sound", menu.SettingPanel, sound.SoundOnOffSprite);
        sound.soundButton.gameObject.AddComponent<Image>();
        sound.soundOn = new Sprite { name = "soundOn" };
        sound.SoundOf = new Sprite { name = "SoundOf" };

        menu.LevelPanel = Make("LevelPanel", canvas, false);
        Button("Back", menu.LevelPanel, menu.OnClickLevelBack);
        menu.b = new Button[9];
        for (int n = 1; n <= 9; n++)
        {
            int level = n;
            menu.b[n - 1] = Button("Level" + n, menu.LevelPanel, () => menu.OnLevelSelect(level));
            Make("lockimage", menu.b[n - 1].gameObject, n > 1);
        }

        menu.QuitPanel = Make("QuitPanel", canvas, false);
        Button("Yes", menu.QuitPanel, menu.OnClickYes);
        Button("No", menu.QuitPanel, menu.OnClickNo);
        menu.LoadingPanel = Make("LoadingPanel", canvas, false);

        Make("MonsterTruck", null, true, "Player");
        var camera = Make("MenuCamera");
        camera.transform.position = new Vector3(0, 3, -10);
        camera.AddComponent<RotateAround>();
        Make("StartAppBackPlugin").AddComponent<StartAppBackPlugin>();
    }

    static void GamePlay()
    {
        var player = Make("Player", null, true, "Player");
        player.AddComponent<Rigidbody>();
        player.AddComponent<BoxCollider>();
        player.AddComponent<RCC_CarControllerV3>();
        var pc = player.AddComponent<PlayerController>();
        pc.Player = player;
        pc.Arrow = Make("Arrow", player);
        pc.Arrow.transform.localPosition = new Vector3(0, 3, 2);

        string[] animals = { "cow", "cow1", "lion", "lion1", "lion9", "bear", "bear1", "stag", "stag1", "elephant", "zebra", "goat", "sheep", "sheep1" };
        foreach (var name in animals) Make(name, player, false);

        string[] picks = { "Pick", "LionPick", "BearPick", "StagPick", "ElephantPick", "ZebraPick", "GoatPick", "SheepPick", "LionPick9" };
        pc.Levels = new GameObject[9];
        pc.LevelStartPoints = new GameObject[9];
        var starts = Make("LevelStartPoints");
        for (int n = 0; n < 9; n++)
        {
            var start = pc.LevelStartPoints[n] = Make("StartPoint" + (n + 1), starts);
            start.transform.position = new Vector3(1000 * (n + 1), 0, 0);
            start.transform.rotation = Quaternion.AngleAxis(40 * n, Vector3.up);

            var level = pc.Levels[n] = Make("Level" + (n + 1), null, false);
            level.transform.position = start.transform.position;
            level.transform.rotation = start.transform.rotation;
            var checkPoints = Make("CheckPoints", level);
            for (int c = 1; c <= 3; c++)
                Trigger(c.ToString(), checkPoints, c == 1, "CheckPoints", new Vector3(30 * (c % 2), 0, 100 * c));
            for (int p = 0; p < picks.Length; p++)
                Trigger(picks[p], level, true, picks[p], new Vector3(20 * p - 80, 0, 50)).AddComponent<MeshRenderer>();
            Trigger("Finish", level, true, "Finish", new Vector3(0, 0, 400));
        }

        foreach (var name in animals)
        {
            var animal = Make(name);
            animal.transform.position = new Vector3(10, 0, 60);
            animal.AddComponent<Animation>().enabled = false;
            animal.AddComponent<hoMove>().enabled = false;
            typeof(PlayerController).GetField(name).SetValue(pc, animal);
        }

        pc.rccCamera = Make("RCCCamera");
        Make("Camera", Make("CutsceneCamera", null, true, "myCam"), false);

        var canvas = Make("MainCanvas");
        canvas.AddComponent<Canvas>();
        var ui = canvas.AddComponent<PlayUI>();
        ui.MainCanvas = canvas;
        var hud = Make("PlayUI", canvas);
        Button("Pause", hud, ui.OnPauseButton);
        pc.TimeText = Make("TimeText", hud).AddComponent<Text>();

        var complete = ui.LevelCompletePanel = pc.LevelCompletePanel = Make("LevelCompletePanel", canvas, false);
        pc.StarTextbonus = Make("StarTextbonus", complete).AddComponent<Text>();
        pc.TimeBonusText = Make("TimeBonusText", complete).AddComponent<Text>();
        pc.LevelCompBonustext = Make("LevelCompBonustext", complete).AddComponent<Text>();
        pc.TotalText = Make("TotalText", complete).AddComponent<Text>();
        Button("Next", complete, ui.OnClickNext);
        Button("Retry", complete, ui.OnRetryButton);

        ui.LevelPausePanel = Make("LevelPausePanel", canvas, false);
        Button("Resume", ui.LevelPausePanel, ui.OnResumeButton);
        Button("Retry", ui.LevelPausePanel, ui.OnRetryButton);
        Button("Home", ui.LevelPausePanel, ui.OnHomeButton);

        var failed = ui.LevelFailedPanel = pc.LevelFailedPanel = Make("LevelFailedPanel", canvas, false);
        Button("Retry", failed, ui.OnRetryButton);
        Button("Home", failed, ui.OnHomeButton);

        var rival = Make("Rival");
        rival.AddComponent<BoxCollider>();
        rival.AddComponent<SingleRaceCras>().FailedPanel = failed;
    }

    static GameObject Trigger(string name, GameObject parent, bool active, string tag, Vector3 localPosition)
    {
        var o = Make(name, parent, active, tag);
        o.transform.localPosition = localPosition;
        o.AddComponent<BoxCollider>();
        return o;
    }
}

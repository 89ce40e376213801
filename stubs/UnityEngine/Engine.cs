// Stand-in for the Unity engine's player loop and services: scenes, frames of 0.02 s on scaled time,
// coroutines, triggers, key presses, PlayerPrefs in a small text file, and the phone's Quit and
// OpenURL as one printed line each. Engine is the host's side, driven by the start and the tests.
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// Each frame here advances a fixed 0.02 s times timeScale, whereas Unity's frame length
        /// follows the device; one second of Run is always 50 frames.
        /// </summary>
        const float FrameTime = 0.02f;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Routine> routines = new List<Routine>();
        internal static string pending;
        static double time;
        static int frame;

        public static string Scene { get; private set; }
        public static bool HasQuit { get; internal set; }
        public static IEnumerable<GameObject> Objects => objects;

        /// <summary>Starts the game afresh in that scene.</summary>
        public static void Open(string scene)
        {
            HasQuit = false;
            pending = scene;
            Switch();
        }

        static void Frame()
        {
            frame++;
            time += FrameTime * Time.timeScale;
            foreach (var s in Scripts())
                if (s.enabled && s.gameObject.activeInHierarchy) Call(s, "Update");
            foreach (var r in routines.ToList())
                if (r.frame < frame && time >= r.wake - 1e-6 && routines.Contains(r)) Step(r);
            Input.released = KeyCode.None;
            if (pending != null) Switch();
        }

        public static void Run(float seconds)
        {
            for (int n = (int)System.Math.Round(seconds / FrameTime); n > 0 && !HasQuit; n--) Frame();
        }

        /// <summary>Presses the visible button of that name, then runs a frame; a message when there is none or it is locked.</summary>
        public static string Tap(string name)
        {
            var button = GameObject.Find(name)?.GetComponent<Button>();
            if (button == null) return "no button " + name + " on screen";
            button.Press();
            Frame();
            return button.interactable ? null : name + " is locked";
        }

        /// <summary>The object drives into the trigger: its scripts get OnTriggerEnter, then a frame runs.</summary>
        public static string Enter(string mover, string trigger)
        {
            var o = GameObject.Find(mover);
            var c = GameObject.Find(trigger)?.GetComponent<Collider>();
            if (o == null) return "no object " + mover + " on screen";
            if (c == null || !c.enabled) return "no trigger " + trigger + " to enter";
            foreach (var s in o.components.OfType<MonoBehaviour>().ToList()) Call(s, "OnTriggerEnter", c);
            Frame();
            return null;
        }

        public static void Key(KeyCode key)
        {
            Input.released = key;
            Frame();
        }

        internal static object Call(MonoBehaviour s, string method, params object[] args) =>
            s.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(s, BindingFlags.DoNotWrapExceptions, null, args, null);

        internal static void StartRoutine(MonoBehaviour owner, string name, IEnumerator it)
        {
            if (it == null) return;
            var r = new Routine { owner = owner, name = name, it = it };
            routines.Add(r);
            Step(r);
        }

        static void Step(Routine r)
        {
            r.frame = frame;
            if (!r.it.MoveNext()) routines.Remove(r);
            else r.wake = time + (r.it.Current is WaitForSeconds w ? w.seconds : 0);
        }

        static List<MonoBehaviour> Scripts() =>
            objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

        static void Switch()
        {
            foreach (var o in objects) o.destroyed = true;
            objects.Clear();
            routines.Clear();
            Scene = pending;
            pending = null;
            Scenes.Build(Scene);
            var scripts = Scripts();
            foreach (var s in scripts) Call(s, "Awake");
            foreach (var s in scripts) Call(s, "Start");
        }
    }

    class Routine
    {
        public MonoBehaviour owner;
        public string name;
        public IEnumerator it;
        public int frame;
        public double wake;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public static class Time
    {
        public static float timeScale = 1;
    }

    public static class AudioListener
    {
        public static float volume = 1;
        public static bool pause;
    }

    public enum KeyCode { None, Escape }

    public static class Input
    {
        internal static KeyCode released;
        public static bool GetKeyUp(KeyCode key) => key == released;
    }

    public static class Application
    {
        /// <summary>
        /// Prints a line and sets HasQuit, which stops Engine.Run and the start's read loop;
        /// Unity's Quit closes the player instead.
        /// </summary>
        public static void Quit()
        {
            System.Console.WriteLine("Application.Quit");
            Engine.HasQuit = true;
        }

        /// <summary>
        /// Only prints the address, whereas Unity opens it in the device's browser or handler.
        /// </summary>
        public static void OpenURL(string url) => System.Console.WriteLine("Application.OpenURL " + url);
    }

    /// <summary>Saved as key=value lines in PlayerPrefs.txt in the working folder.</summary>
    public static class PlayerPrefs
    {
        /// <summary>
        /// Unity keeps PlayerPrefs in platform storage, such as the registry on Windows or a plist
        /// on macOS, rather than in a file beside the program.
        /// </summary>
        public const string Path = "PlayerPrefs.txt";
        static Dictionary<string, string> values;

        static Dictionary<string, string> Values => values ??= File.Exists(Path)
            ? File.ReadAllLines(Path).Select(l => l.Split('=')).ToDictionary(p => p[0], p => p[1])
            : new Dictionary<string, string>();

        public static int GetInt(string key, int defaultValue = 0) =>
            Values.TryGetValue(key, out var v) && int.TryParse(v, out var i) ? i : defaultValue;

        public static float GetFloat(string key, float defaultValue = 0) =>
            Values.TryGetValue(key, out var v) && float.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out var f) ? f : defaultValue;

        public static void SetInt(string key, int value) => Set(key, value.ToString());
        public static void SetFloat(string key, float value) => Set(key, value.ToString(CultureInfo.InvariantCulture));

        public static void DeleteAll()
        {
            Values.Clear();
            Set(null, null);
        }

        static void Set(string key, string value)
        {
            if (key != null) Values[key] = value;
            File.WriteAllLines(Path, Values.OrderBy(p => p.Key).Select(p => p.Key + "=" + p.Value));
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Takes effect at the end of the current frame.</summary>
        public static void LoadScene(string sceneName) => Engine.pending = sceneName;
    }
}

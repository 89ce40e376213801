// The start: does the engine's host part. Loads the Loading scene, then takes one command a line
// (tap <Button>, wait <seconds>, enter <object> <trigger>, key Escape, quit) and prints the screen.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

static class Program
{
    /// <summary>
    /// A command that returns a message prints only that message; every other command ends by
    /// printing the whole screen again.
    /// </summary>
    static void Main()
    {
        Engine.Open("Loading");
        Print();
        string line;
        // HasQuit is checked before ReadLine, so after a command that quits, the loop ends without
        // waiting for another line; Trim lets " quit " end it too.
        while (!Engine.HasQuit && (line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            // RemoveEmptyEntries drops the empty words that repeated spaces would make, so "tap
            // Play" still splits into two words.
            var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            string message = null;
            // Branches are tried in order, and any line none of them matches gets the usage line.
            // wait takes only a non-negative number in invariant format, so "wait 0.5" runs 25
            // frames of 0.02 s, while "wait -1" or "wait 1,5" falls through to the usage line.
            if (w.Length == 2 && w[0] == "tap") message = Engine.Tap(w[1]);
            else if (w.Length == 2 && w[0] == "wait" && float.TryParse(w[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var s) && s >= 0) Engine.Run(s);
            else if (w.Length == 3 && w[0] == "enter") message = Engine.Enter(w[1], w[2]);
            else if (w.Length == 2 && w[0] == "key" && w[1] == "Escape") Engine.Key(KeyCode.Escape);
            else message = "commands: tap <Button>, wait <seconds>, enter <object> <trigger>, key Escape, quit";
            if (message != null) Console.WriteLine(message);
            else Print();
        }
    }

    static void Print()
    {
        Console.WriteLine("== " + Engine.Scene);
        // Starts from root objects only; Show reaches the rest through each transform's children,
        // so every object active in the hierarchy prints once, indented under its parent.
        foreach (var o in Engine.Objects.Where(o => o.transform.parent == null).ToList()) Show(o.transform, 1, false);
        // Reads the file rather than PlayerPrefs, so the line shows what is saved on disk, for
        // example "Cash=400 Level=1", and shows nothing before the first save.
        var prefs = File.Exists(PlayerPrefs.Path) ? string.Join(" ", File.ReadAllLines(PlayerPrefs.Path)) : "";
        Console.WriteLine(FormattableString.Invariant($"timeScale {Time.timeScale} volume {AudioListener.volume} pause {AudioListener.pause} | {prefs}"));
    }

    static void Show(Transform t, int depth, bool underCanvas)
    {
        var o = t.gameObject;
        // Returning before the recursion leaves out an inactive object's whole subtree, even its
        // children that are active themselves.
        if (!o.activeSelf) return;
        // Once a Canvas is met, the flag passes to every descendant, which then prints without
        // world position and facing.
        underCanvas |= o.GetComponent<Canvas>() != null;
        var s = new string(' ', 2 * depth) + o.name;
        if (o.GetComponent<Text>() is Text text) s += " \"" + text.text + "\"";
        if (o.GetComponent<Button>() is Button button && !button.interactable) s += " [locked]";
        // An Image with no sprite adds only a space, because sprite?.name gives null.
        if (o.GetComponent<Image>() is Image image) s += " " + image.sprite?.name;
        if (!underCanvas) s += " at " + t.position + " faces " + t.forward;
        if (o.GetComponent<Rigidbody>() is Rigidbody body && body.constraints != RigidbodyConstraints.None) s += " " + body.constraints;
        Console.WriteLine(s);
        for (int k = 0; k < t.childCount; k++) Show(t.GetChild(k), depth + 1, underCanvas);
    }
}

// The host example: it builds the game scene (or, with "sdk", the kit's Test scene), runs its
// first frame and reads commands, one a line, until the input ends or the game quits:
//   frames N | hold N | click PATH | type PATH TEXT | key NAME | show
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    /// <summary>The object at PATH from the canvas down (or from a root object), where NAME[i]
    /// is the i-th of the children that share that name.</summary>
    public static Transform Find(string path)
    {
        // The first part is looked up among the canvas's children, and failing that as any active
        // object of that name, as in "Track/plate0". Each later part walks one child down and
        // stops at the first miss, giving null.
        var parts = path.Split('/');
        var canvas = GameObject.Find("Canvas");
        var t = canvas == null ? null : Child(canvas.transform, parts[0]);
        if (t == null) t = GameObject.Find(parts[0])?.transform;
        for (int i = 1; i < parts.Length && t != null; i++) t = Child(t, parts[i]);
        return t;
    }

    static Transform Child(Transform parent, string part)
    {
        // A part such as "Btn[1]" picks the second child named Btn, while a "[" at position 0
        // stays part of the name. A non-numeric index throws FormatException, which Main reports
        // as a bad command.
        int index = 0, open = part.LastIndexOf('[');
        if (open > 0 && part.EndsWith("]"))
        {
            index = int.Parse(part.Substring(open + 1, part.Length - open - 2));
            part = part.Substring(0, open);
        }
        // Children are matched in sibling order, and an index past the last match gives null.
        return parent.Cast<Transform>().Where(c => c.name == part).Skip(index).FirstOrDefault();
    }

    static string PathOf(Transform t)
    {
        // Builds the path that Find reads back. It climbs to the canvas and leaves it out, or
        // stops above a root, and adds [i] only when siblings share the name.
        string path = null;
        for (; t != null && t.name != "Canvas"; t = t.parent)
        {
            var name = t.name;
            var same = t.parent == null ? new Transform[0] : t.parent.Cast<Transform>().Where(c => c.name == name).ToArray();
            if (same.Length > 1) name += "[" + System.Array.IndexOf(same, t) + "]";
            path = path == null ? name : name + "/" + path;
        }
        return path;
    }

    /// <summary>Every active Text as PATH: text, then the open panels.</summary>
    public static void Show()
    {
        // Texts under Track are listed as well, since the plate counts made by Track.Born hang
        // there rather than under the canvas.
        foreach (var root in new[] { "Canvas", "Track" })
        {
            var go = GameObject.Find(root);
            if (go == null) continue;
            // GetComponentsInChildren without includeInactive skips inactive objects, so hidden
            // texts are left out.
            foreach (var text in go.GetComponentsInChildren<Text>()) Console.WriteLine(PathOf(text.transform) + ": " + text.text);
        }
        var canvas = GameObject.Find("Canvas");
        var panels = canvas == null ? new string[0] : canvas.GetComponentsInChildren<BasePanel>().Where(p => !(p is GameUI)).Select(p => p.name).ToArray();
        Console.WriteLine("panels: " + (panels.Length == 0 ? "none" : string.Join(", ", panels)));
        var console = GameObject.Find("debugConsole")?.GetComponent<DebugConsole>();
        if (console != null && console.shown) Console.WriteLine("debug console:\n  " + string.Join("\n  ", console.lines));
    }

    public static void Run(string line)
    {
        // At most three words are taken, so the text of a type command keeps its spaces.
        var words = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        switch (words[0])
        {
            case "frames":
                Host.Frames(int.Parse(words[1]));
                break;
            case "hold":
                // hold keeps the input held for N frames, releases it and then runs one more
                // frame.
                Host.Hold(true);
                Host.Frames(int.Parse(words[1]));
                Host.Hold(false);
                Host.Frame();
                break;
            case "click":
                var button = Find(words[1])?.GetComponent<Button>();
                // The frame runs even when no active button was found.
                if (!Host.Click(button)) Console.WriteLine("no active button at " + words[1]);
                Host.Frame();
                break;
            case "type":
                // Typing only sets the field's text and runs no frame.
                var field = Find(words[1])?.GetComponent<InputField>();
                if (field == null) Console.WriteLine("no input field at " + words[1]);
                else field.text = words.Length > 2 ? words[2] : "";
                break;
            case "key":
                // An unknown key name makes Enum.Parse throw ArgumentException, which Main
                // catches.
                Host.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), words[1]));
                Host.Frame();
                break;
            case "show":
                Show();
                break;
            default:
                Console.WriteLine("commands: frames N, hold N, click PATH, type PATH TEXT, key NAME, show");
                break;
        }
    }

    static void Main(string[] args)
    {
        if (args.Contains("sdk")) SdkScene.Build();
        else GameScene.Build();
        // One frame runs before any command is read, so the scene has had its first frame by the
        // first command.
        Host.Frame();
        string line;
        // Reading stops at the end of input or as soon as the game has asked to quit.
        while (!Host.QuitRequested && (line = Console.ReadLine()) != null)
        {
            // Missing arguments (IndexOutOfRange), bad numbers (Format) and unknown key names
            // (Argument) are reported and the loop goes on. Any other exception ends the program.
            try { Run(line); }
            catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException) { Console.WriteLine("bad command: " + line); }
        }
        if (Host.QuitRequested) Console.WriteLine("quit");
    }
}

// The host example: it builds the game scene (or, with "sdk", the kit's Test scene), runs its
// frames and reads commands, one a line, until the input ends or the game quits:
//   frames N | hold N | click PATH | type PATH TEXT | key NAME | show
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    static Transform Find(string path)
    {
        var canvas = GameObject.Find("Canvas");
        var found = canvas == null ? null : canvas.transform.Find(path);
        if (found != null) return found;
        var parts = path.Split(new[] { '/' }, 2);
        var root = GameObject.Find(parts[0]);
        return root == null ? null : parts.Length == 1 ? root.transform : root.transform.Find(parts[1]);
    }

    static string PathOf(Transform t)
    {
        var path = t.name;
        for (var p = t.parent; p != null && p.name != "Canvas"; p = p.parent) path = p.name + "/" + path;
        return path;
    }

    /// <summary>Every active Text as PATH: text, then the open panels.</summary>
    public static void Show()
    {
        foreach (var root in new[] { "Canvas", "Track" })
        {
            var go = GameObject.Find(root);
            if (go == null) continue;
            foreach (var text in go.GetComponentsInChildren<Text>()) Console.WriteLine(PathOf(text.transform) + ": " + text.text);
        }
        var canvas = GameObject.Find("Canvas");
        var panels = canvas == null ? new string[0] : canvas.GetComponentsInChildren<BasePanel>().Where(p => !(p is GameUI)).Select(p => p.name).ToArray();
        Console.WriteLine("panels: " + (panels.Length == 0 ? "none" : string.Join(", ", panels)));
    }

    public static void Run(string line)
    {
        var words = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        switch (words[0])
        {
            case "frames":
                Host.Frames(int.Parse(words[1]));
                break;
            case "hold":
                Host.Hold(true);
                Host.Frames(int.Parse(words[1]));
                Host.Hold(false);
                Host.Frame();
                break;
            case "click":
                var button = Find(words[1])?.GetComponent<Button>();
                if (!Host.Click(button)) Console.WriteLine("no active button at " + words[1]);
                Host.Frame();
                break;
            case "type":
                var field = Find(words[1])?.GetComponent<InputField>();
                if (field == null) Console.WriteLine("no input field at " + words[1]);
                else field.text = words.Length > 2 ? words[2] : "";
                break;
            case "key":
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
        GameScene.Build();
        Host.Frame();
        string line;
        while (!Host.QuitRequested && (line = Console.ReadLine()) != null)
        {
            Run(line);
        }
        if (Host.QuitRequested) Console.WriteLine("quit");
    }
}

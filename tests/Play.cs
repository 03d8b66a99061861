using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays the game scene as the example builds it, through the example's own commands.
/// </summary>
static class Play
{
    public static GameControl Launch(int seed = 1, string dataPath = null)
    {
        Fresh.Start(seed, dataPath);
        GameScene.Build();
        Host.Frame();
        return Control;
    }

    public static GameControl Control { get { return GameObject.Find("GameControl").GetComponent<GameControl>(); } }

    public static void Run(string command) { Program.Run(command); }

    public static Transform At(string path) { return Program.Find(path); }

    public static string Text(string path) { return At(path).GetComponent<Text>().text; }

    public static bool Open(string panel)
    {
        var t = At(panel);
        return t != null && t.gameObject.activeInHierarchy;
    }

    public static void CloseDaily()
    {
        if (Open("DAILY_PANEL")) Run("click DAILY_PANEL/BtnClose");
        Host.Frames(30);
    }

    public static void StartRun()
    {
        CloseDaily();
        Run("click GameUI/BtnStart");
        if (Open("SKIN_PANEL")) Run("click SKIN_PANEL/BtnNext");
    }

    public static List<GameObject> All(string name)
    {
        return Host.objects.Where(o => o.name == name).ToList();
    }

    public static Color Arrow(int round)
    {
        return GameObject.Find("Track").transform.Find("plate" + round + "/arrow").GetComponent<MeshRenderer>().material.color;
    }

    /// <summary>Waits until the cannon may shoot and a ring obstacle has just passed the aim
    /// (the arrow turns from red to green), then holds the screen for that many frames.</summary>
    public static void FireWhenClear(int frames)
    {
        for (int i = 0; i < 900 && !Control.CanShot(); i++) Host.Frame();
        if (All("obstacle(Clone)").Count > 0)
        {
            for (int i = 0; i < 900 && Arrow(Control.currentRound) != Color.red; i++) Host.Frame();
            for (int i = 0; i < 900 && Arrow(Control.currentRound) != Color.green; i++) Host.Frame();
        }
        Run("hold " + frames);
    }

    /// <summary>Shoots the current round's tower away, firing only while the aim is clear.</summary>
    public static void BreakRound()
    {
        int round = Control.currentRound;
        for (int i = 0; i < 60 && Control.currentRound == round && Control.GetGameState() == 1; i++)
        {
            FireWhenClear(40);
            Host.Frames(20);
        }
    }

    /// <summary>Plays the level through to its chest, which opens.</summary>
    public static void WinLevel()
    {
        StartRun();
        while (!Control.IsBoss()) BreakRound();
        BreakRound();
    }

    /// <summary>Fires into a ring obstacle as it comes into the aim, until the run stops.</summary>
    public static void LoseRun()
    {
        StartRun();
        for (int i = 0; i < 20 && Control.GetGameState() == 1; i++)
        {
            for (int j = 0; j < 900 && !Control.CanShot(); j++) Host.Frame();
            for (int j = 0; j < 900 && Arrow(Control.currentRound) != Color.green; j++) Host.Frame();
            for (int j = 0; j < 900 && Arrow(Control.currentRound) != Color.red; j++) Host.Frame();
            Run("hold 20");
        }
    }
}

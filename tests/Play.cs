using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts on a new engine with nothing saved, and drives the host's scenes as a player
/// and the engine do: taps by name and time passing.
/// </summary>
public abstract class Play
{
    protected Play()
    {
        EngineLoop.Reset();
        Scenes.Register();
    }

    protected static GameObject Find(string path) => Program.Find(path);
    protected static T Get<T>(string path) => Find(path).GetComponent<T>();
    protected static string TextOf(string path) => Get<Text>(path).text;
    protected static bool Shown(string path) => Find(path).activeInHierarchy;

    /// <summary>Taps and waits: a number is seconds to wait, a name a button that must take the tap.</summary>
    protected static void Do(string steps)
    {
        foreach (string step in steps.Split(' '))
        {
            if (float.TryParse(step, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
                EngineLoop.Advance(seconds);
            else
                Assert.True(Program.Click(step), step);
        }
    }

    protected static string Output(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try { action(); }
        finally { Console.SetOut(console); }
        return output.ToString();
    }

    /// <summary>Loads the gameplay scene for a level, as choosing it in the level selection does.</summary>
    protected static void LoadLevel(int level)
    {
        PlayerPrefs.SetInt("levelNumber", level);
        EngineLoop.Load("GamePlay");
    }

    /// <summary>Starts the level and waits until its first customer sits at a chair.</summary>
    protected static void Seat(int level)
    {
        LoadLevel(level);
        Do(level == 1 ? "Play Tutorial0 8" : "Play 8");
    }

    /// <summary>The tool buttons of chair n that can be tapped now.</summary>
    protected static string[] Enabled(int n) =>
        new[] { "Apron", "Spray", "Comb", "Scissor", "Dryer", "Dye", "Shave" }.Select(t => t + n)
            .Where(t => Shown(t) && Get<Button>(t).interactable).ToArray();

    /// <summary>Serves a seated customer of a look without shaving up to the last comb's end.</summary>
    protected static void ServeToLastComb(int n, int style) =>
        Do($"Zoom{n} Apron{n} 1.2 Spray{n} 3.6 Comb{n} 1.2 Scissor{n} Style{n}_{style} 3.2 Spray{n} 3.6 Dryer{n} 2.2 " +
           $"Comb{n} 1.2 Dye{n} 2.2 Spray{n} 3.6 Dryer{n} 2.2 Comb{n} 1.1");

    protected static void WaitForOffer()
    {
        for (int i = 0; i < 200 && !Shown("RewardedVideoPanel"); i++)
            EngineLoop.Advance(1);
        Assert.True(Shown("RewardedVideoPanel"));
    }
}

using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host: plays the engine's part for the game's scripts. It loads a scene (LevelSelection, or
/// the one its argument names) and reads commands from standard input, one a line:
/// load SCENE, click PATH, wait SECONDS, show PATH, prefs, set KEY VALUE.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        Scenes.Register();
        EngineLoop.Load(args.Length > 0 ? args[0] : "LevelSelection");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0 || words[0].StartsWith("#"))
                continue;
            Console.WriteLine("> " + line);
            try
            {
                Run(words);
            }
            catch (Exception e)
            {
                Console.WriteLine("error: " + e.Message);
            }
        }
    }

    static void Run(string[] words)
    {
        switch (words[0])
        {
            case "load":
                EngineLoop.Load(words[1]);
                break;
            case "click":
                Click(words[1]);
                break;
            case "wait":
                EngineLoop.Advance(float.Parse(words[1], System.Globalization.CultureInfo.InvariantCulture));
                break;
            case "show":
                Console.WriteLine(Show(words[1]));
                break;
            case "prefs":
                foreach (var pref in PlayerPrefs.All)
                    Console.WriteLine(pref.Key + "=" + pref.Value);
                break;
            case "set":
                PlayerPrefs.SetInt(words[1], int.Parse(words[2]));
                break;
            default:
                Console.WriteLine("unknown command: " + words[0]);
                break;
        }
    }

    /// <summary>An object by its name, or by Root/Child/... for a child; inactive ones too.</summary>
    public static GameObject Find(string path)
    {
        string[] names = path.Split('/');
        GameObject found = EngineLoop.Objects.FirstOrDefault(g => g.name == names[0]);
        for (int i = 1; i < names.Length && found != null; i++)
            found = found.transform.Find(names[i])?.gameObject;
        return found ?? throw new ArgumentException("no object " + path);
    }

    /// <summary>A tap: the button's onClick runs if its object is active and it is interactable.</summary>
    public static bool Click(string path)
    {
        GameObject g = Find(path);
        Button button = g.GetComponent<Button>();
        if (!g.activeInHierarchy || button == null || !button.interactable)
        {
            Console.WriteLine("nothing happened: " + path + " is not active or not interactable");
            return false;
        }
        button.onClick.Invoke();
        EngineLoop.EndFrame();
        return true;
    }

    public static string Show(string path)
    {
        GameObject g = Find(path);
        string line = path + ": active=" + g.activeInHierarchy;
        if (g.GetComponent<Button>() is Button button)
            line += " interactable=" + button.interactable;
        if (g.GetComponent<Text>() is Text text)
            line += " text=" + text.text;
        if (g.GetComponent<Image>() is Image image)
            line += " sprite=" + image.sprite?.name + " fill=" + image.fillAmount;
        return line;
    }
}

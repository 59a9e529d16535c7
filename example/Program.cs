// The start: plays the engine's part. It loads the first scene (m_main, or the one named on the
// command line), then takes one command a line from standard input (see README).
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static void Main(string[] args)
    {
        // Without a setting, the fixed addresses go to this machine: the leaderboard replacement's
        // usual port for https, nothing for http (the connection check's error path).
        if (Environment.GetEnvironmentVariable("WWW_REDIRECT") == null)
            Environment.SetEnvironmentVariable("WWW_REDIRECT", "https://=http://127.0.0.1:5080/;http://=http://127.0.0.1:9/");
        Scenes.Register();
        Engine.Load(args.FirstOrDefault() ?? "m_main");
        string line;
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
        {
            try
            {
                Run(line);
            }
            catch (Exception e)
            {
                Console.WriteLine("error: " + e.Message);
            }
        }
    }

    public static void Run(string line)
    {
        var words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0 || words[0].StartsWith("#")) return;
        // show and tap name an object by the whole rest of the line ("Main Camera").
        var rest = string.Join(" ", words.Skip(1));
        switch (words[0])
        {
            case "load": Engine.Load(words[1]); break;
            case "wait": Engine.Run(float.Parse(words[1], System.Globalization.CultureInfo.InvariantCulture)); break;
            case "send": Scenes.Find(words[1]).SendMessage(words[2].Split(' ')[0], Arg(words[2].Split(' ', 2).ElementAtOrDefault(1))); break;
            case "tap": Engine.Tap(Scenes.Find(rest)); break;
            case "key":
                Input.Held.Add(Enum.Parse<KeyCode>(words[1]));
                Engine.Step();
                Input.Held.Clear();
                break;
            case "type": Scenes.Find(words[1]).GetComponent<InputField>().text = words.ElementAtOrDefault(2) ?? ""; break;
            case "show": Console.WriteLine(Scenes.Show(Scenes.Find(rest))); break;
            case "prefs": foreach (var l in PlayerPrefs.Lines()) Console.WriteLine(l); break;
            case "opponent": OnlineMatch.Match.OpponentPicks(words[1]); break;
            default: Console.WriteLine("unknown command " + words[0]); break;
        }
    }

    static object Arg(string word)
    {
        var inv = System.Globalization.CultureInfo.InvariantCulture;
        if (word == null) return null;
        if (int.TryParse(word, out var i)) return i;
        if (float.TryParse(word, System.Globalization.NumberStyles.Float, inv, out var f)) return f;
        if (bool.TryParse(word, out var b)) return b;
        return (object)Scenes.TryFind(word) ?? word;
    }
}

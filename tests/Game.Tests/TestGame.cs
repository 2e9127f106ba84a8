using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in is one global player, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A fresh player: its own PlayerPrefs file, the game's statics cleared, the scene built by the host.</summary>
public static class TestGame
{
    public static void freshPrefs()
    {
        string file = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".json");
        Environment.SetEnvironmentVariable("UNITY_PLAYERPREFS", file);
        BesidesScene.summary = null;
        BesidesScene.failNumber = 0;
        BesidesScene.worldNumber = 0;
        BesidesScene.levelNumber = 0;
    }

    public static void start(int scene)
    {
        freshPrefs();
        Driver.start(scene);
    }

    public static T component<T>(string path) => Driver.find(path).GetComponent<T>();

    /// <summary>What the game printed while it did this.</summary>
    public static string printed(Action act)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try { act(); }
        finally { Console.SetOut(console); }
        return output.ToString();
    }
}

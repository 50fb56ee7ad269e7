using System;
using System.IO;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One run of the program as the host starts it: a fresh engine, the scene, a PlayerPrefs file of its
/// own and the network time asked of this machine; Run takes the host's commands and returns what
/// they print.
/// </summary>
public sealed class GameRun
{
    public readonly string PrefsFile;

    public GameRun(string prefsFile = null)
    {
        PrefsFile = prefsFile ?? Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".json");
        GameManager.NtpServer = "127.0.0.1";
        EngineLoop.Reset();
        Scene.Start(PrefsFile, 1);
    }

    public string Run(params string[] lines)
    {
        StringWriter output = new StringWriter();
        foreach (string line in lines)
        {
            Commands.Run(line, output);
        }
        return output.ToString();
    }

    /// <summary>
    /// Quits (saving PlayerPrefs) and starts the program again on the same file.
    /// </summary>
    public GameRun Restart()
    {
        Run("quit");
        return new GameRun(PrefsFile);
    }

    public static GameManager Game
    {
        get { return GameManager.Instance; }
    }
}

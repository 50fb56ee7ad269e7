// Stand-in for the Google Play Games manager: signs in, records scores and achievements; keeps saved games in a local folder.
using System;
using System.Collections.Generic;
using System.IO;

public class GPGS_Manager
{
    public enum SaveGameType { Save, Load }

    public static GPGS_Manager Instance = new GPGS_Manager();

    /// <summary>The folder standing in for the cloud; a saved game is &lt;SaveFolder&gt;/&lt;name&gt;.json.</summary>
    public static string SaveFolder = Path.Combine(Path.GetTempPath(), "gpgs_saves");

    /// <summary>Each report as "id=value".</summary>
    public List<string> Reported = new List<string>();

    /// <summary>The Play Games sign-in at start: it succeeds and saves the game's Login flag, so the saved data load finds it.</summary>
    public void SignIn()
    {
        SecurityPlayerPrefs.SetBool("Login", true);
        SecurityPlayerPrefs.Save();
        Console.WriteLine("[GPGS] signed in");
    }

    public void ReportScore(string id, long value)
    {
        Reported.Add(id + "=" + value);
        Console.WriteLine("[GPGS] score " + id + " = " + value);
    }

    public void ReportProgress(string id, double progress)
    {
        Reported.Add(id + "=" + progress);
        Console.WriteLine("[GPGS] achievement " + id + " = " + progress);
    }

    /// <summary>Save writes the game data to the folder; Load reads it back into the game and its PlayerPrefs, when there is one.</summary>
    public void OpenSavedGame(string name, SaveGameType type, bool showUI, LoadingType loading)
    {
        string path = Path.Combine(SaveFolder, name + ".json");
        if (type == SaveGameType.Save)
        {
            GameManager.Instance.m_GameData.LoadData_PlayerPrefs(true);
            Directory.CreateDirectory(SaveFolder);
            File.WriteAllText(path, DataManager.Serialize(GameManager.Instance.m_GameData));
            Console.WriteLine("[GPGS] saved game written to " + path);
        }
        else if (!File.Exists(path))
        {
            Console.WriteLine("[GPGS] no saved game " + name);
        }
        else
        {
            GameManager.Instance.m_GameData = DataManager.Deserialize<GameData>(File.ReadAllText(path));
            GameManager.Instance.m_GameData.SaveData_PlayerPrefs();
            Console.WriteLine("[GPGS] saved game loaded from " + path);
        }
    }
}

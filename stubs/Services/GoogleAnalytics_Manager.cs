// Stand-in for the Google Analytics manager: records and prints each logged event.
using System;
using System.Collections.Generic;

public class GoogleAnalytics_Manager
{
    public static GoogleAnalytics_Manager Instance = new GoogleAnalytics_Manager();

    /// <summary>Each event as "name: values".</summary>
    public List<string> Events = new List<string>();

    public void LogEvent_LoadingTime(long time)
    {
        Log("LoadingTime: " + time);
    }

    public void LogEvent_NewUser(int type, int value)
    {
        Log("NewUser: " + type + ", " + value);
    }

    public void LogEvent_GameEnd(int stage, bool clear)
    {
        Log("GameEnd: " + stage + ", " + (clear ? "clear" : "fail"));
    }

    private void Log(string line)
    {
        Events.Add(line);
        Console.WriteLine("[Analytics] " + line);
    }
}

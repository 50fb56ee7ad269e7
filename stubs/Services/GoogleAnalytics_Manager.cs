// Stand-in for the Google Analytics manager: prints each logged event.
using System;

/// <summary>
/// Each event is only printed to standard output, prefixed [Analytics].
/// </summary>
public class GoogleAnalytics_Manager
{
    public static GoogleAnalytics_Manager Instance = new GoogleAnalytics_Manager();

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
        Console.WriteLine("[Analytics] " + line);
    }
}

using System;
using UnityEngine;

/// <summary>
/// Real-clock timers kept in PlayerPrefs (the daily ad-free display, the mission day) and the
/// sale's time left.
/// </summary>
public class TimeManager : Singleton<TimeManager>
{
    /// <summary>The clock every timer reads; tests may move it.</summary>
    public static Func<DateTime> Now = () => DateTime.Now;

    public bool supersaletimechk;
    /// <summary>Seconds left of the sale set by SetSaleTimer.</summary>
    public double m_missionremaintime;

    private static long UtcTicks()
    {
        return Now().ToUniversalTime().Ticks;
    }

    private static string Today()
    {
        return Now().ToString("yyyyMMdd");
    }

    public void AddFreeSetting()
    {
        SecurityPlayerPrefs.SetString("AddFreeTime", UtcTicks().ToString());
    }

    /// <summary>True once a day has passed since AddFreeSetting; the timer then restarts.</summary>
    public bool AddFreeCheck()
    {
        long since = UtcTicks() - long.Parse(SecurityPlayerPrefs.GetString("AddFreeTime", "0"));
        if (since < TimeSpan.TicksPerDay)
        {
            return false;
        }
        AddFreeSetting();
        return true;
    }

    public void MissionDaySetting()
    {
        SecurityPlayerPrefs.SetString("MissionDay", Today());
    }

    /// <summary>True when the stored mission day is not today.</summary>
    public bool MissionDayChk()
    {
        return SecurityPlayerPrefs.GetString("MissionDay", string.Empty) != Today();
    }

    public void SetSaleTimer(int hours)
    {
        m_missionremaintime = TimeSpan.FromHours(hours).TotalSeconds;
    }
}

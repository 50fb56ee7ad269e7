// Stand-in for the phone bridge: country and language from this machine's culture, a kept UUID, online from the network interfaces.
using System;
using System.Globalization;
using System.Net.NetworkInformation;
using UnityEngine;

public static class Native_Brige
{
    /// <summary>When set, the country code returned instead of this machine's region.</summary>
    public static string Country;
    /// <summary>When set, the online state returned instead of looking at the network interfaces.</summary>
    public static bool? Online;

    public const string UUIDKey = "Native_UUID";

    /// <summary>The two-letter region code (ISO 3166-1).</summary>
    public static string GetCountry_ISO_3166_1()
    {
        return Country ?? RegionInfo.CurrentRegion.TwoLetterISORegionName;
    }

    /// <summary>The UI language as TableDataManager.LocalTextSetting names it; "en" when it has no table.</summary>
    public static string GetLanguage()
    {
        CultureInfo culture = CultureInfo.CurrentUICulture;
        switch (culture.TwoLetterISOLanguageName)
        {
            case "ko":
            case "en":
            case "ja":
            case "de":
            case "fr":
                return culture.TwoLetterISOLanguageName;
            case "zh":
                return culture.Name.Contains("TW") || culture.Name.Contains("HK") || culture.Name.Contains("Hant") ? "zh_TW" : "zh_CN";
            default:
                return "en";
        }
    }

    /// <summary>This device's id, made on the first call and kept in PlayerPrefs.</summary>
    public static string GetUUID()
    {
        string id = PlayerPrefs.GetString(UUIDKey, "");
        if (id == "")
        {
            id = Guid.NewGuid().ToString();
            PlayerPrefs.SetString(UUIDKey, id);
        }
        return id;
    }

    /// <summary>True when a network interface other than loopback is up.</summary>
    public static bool isOnline()
    {
        if (Online.HasValue)
        {
            return Online.Value;
        }
        foreach (NetworkInterface ni in NetworkInterface.GetAllNetworkInterfaces())
        {
            if (ni.OperationalStatus == OperationalStatus.Up && ni.NetworkInterfaceType != NetworkInterfaceType.Loopback)
            {
                return true;
            }
        }
        return false;
    }
}

/*
 * Loads each game table as a typed list from Resources under Table/<name> through
 * DataManager.LoadFromResource, and each Load_ method replaces its whole list. The localized rows
 * are kept in a dictionary keyed by their index. LocalTextSetting picks the language from a code
 * by its position in m_LanguageCodes, saves it and asks every popup on Popup_Manager's stack to
 * Init again. Those popups then read GetLocalizeText, which returns the column for the current
 * language. Load_LocalizingTable must run before any lookup, or every index logs an error and
 * gives an empty string.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the JSON tables of Resources/Table and the localized texts in the current language.
/// </summary>
public class TableDataManager : Singleton<TableDataManager>
{
    /// <summary>The languages, in LanguagePop's list order; saved as "CurrenLanguage".</summary>
    public enum LOCALIZE_DATA_TYPE { KOREAN, ENGLISH, JAPANESE, CHINESE_TWO, CHINESE_SIM, GERMAN, FRENCH }

    public LOCALIZE_DATA_TYPE currentLanguage = LOCALIZE_DATA_TYPE.ENGLISH;

    public List<GateWayStage> m_GateWayStage = new List<GateWayStage>();
    public List<GoldBoxStage> m_GoldBoxStage = new List<GoldBoxStage>();
    public List<ShopData> m_shop = new List<ShopData>();
    public List<DailyReward> m_dailyreward = new List<DailyReward>();
    public List<MissionGold> m_missiongold = new List<MissionGold>();
    public List<BuyGold> m_buygold = new List<BuyGold>();
    public List<Achivement> m_achivement = new List<Achivement>();
    public List<FreeCoinReward> m_freecoinreward = new List<FreeCoinReward>();
    public List<PackageItem> m_packageitem = new List<PackageItem>();
    public List<FreeBoxReward> m_freeboxreward = new List<FreeBoxReward>();

    private Dictionary<int, LocalizingData> m_Localizing = new Dictionary<int, LocalizingData>();

    /// <summary>
    /// This must keep the order of LOCALIZE_DATA_TYPE, since a code's position is cast straight to
    /// the enum: "zh_CN" at position 4 gives CHINESE_SIM.
    /// </summary>
    private static readonly string[] m_LanguageCodes = { "ko", "en", "ja", "zh_TW", "zh_CN", "de", "fr" };

    private static List<T> Load<T>(string name)
    {
        return DataManager.LoadFromResource<List<T>>("Table/" + name);
    }

    public void Load_GateWay() { m_GateWayStage = Load<GateWayStage>("GateWay"); }
    public void Load_GoldBox() { m_GoldBoxStage = Load<GoldBoxStage>("GoldBox"); }
    public void Load_Shop() { m_shop = Load<ShopData>("Shop"); }
    public void Load_DailyReward() { m_dailyreward = Load<DailyReward>("DailyReward"); }
    public void Load_MissionGold() { m_missiongold = Load<MissionGold>("MissionGold"); }
    public void Load_BuyGold() { m_buygold = Load<BuyGold>("BuyGold"); }
    public void Load_Achivement() { m_achivement = Load<Achivement>("Achivement"); }
    public void Load_FreeCoinReward() { m_freecoinreward = Load<FreeCoinReward>("FreeCoinReward"); }
    public void Load_PackageItem() { m_packageitem = Load<PackageItem>("PackageItem"); }
    public void Load_FreeBoxReward() { m_freeboxreward = Load<FreeBoxReward>("FreeBoxReward"); }

    public void Load_LocalizingTable()
    {
        // Cleared first so that a reload drops indices that are no longer in the table.
        m_Localizing.Clear();
        foreach (LocalizingData row in Load<LocalizingData>("Localizing"))
        {
            // The indexer is used rather than Add, so a duplicate index keeps the later row
            // instead of throwing.
            m_Localizing[row.index] = row;
        }
    }

    /// <summary>
    /// Sets and saves the language for a code ("ko", "en", "ja", "zh_TW", "zh_CN", "de", "fr");
    /// any other code means English. Every open popup fills its labels again in the new language.
    /// </summary>
    public void LocalTextSetting(string code)
    {
        int index = System.Array.IndexOf(m_LanguageCodes, code);
        // IndexOf gives -1 for an unknown or null code, which falls back to English; "de" gives 5,
        // which is GERMAN.
        currentLanguage = index < 0 ? LOCALIZE_DATA_TYPE.ENGLISH : (LOCALIZE_DATA_TYPE)index;
        // Saved as the enum's number, so reordering the enum changes what an already stored value
        // means.
        SecurityPlayerPrefs.SetInt("CurrenLanguage", (int)currentLanguage);
        foreach (GameObject pop in Popup_Manager.INSTANCE.popup_stack)
        {
            // DontRequireReceiver keeps popups that have no Init method from raising an error.
            pop.SendMessage("Init", SendMessageOptions.DontRequireReceiver);
        }
    }

    /// <summary>The text of an index in the current language; an unknown index gives "".</summary>
    public string GetLocalizeText(int index)
    {
        LocalizingData row;
        if (!m_Localizing.TryGetValue(index, out row))
        {
            Debug.LogError("No localizing text for index " + index);
            return string.Empty;
        }
        switch (currentLanguage)
        {
            case LOCALIZE_DATA_TYPE.KOREAN: return row.ko;
            case LOCALIZE_DATA_TYPE.JAPANESE: return row.ja;
            case LOCALIZE_DATA_TYPE.CHINESE_TWO: return row.zh_TW;
            case LOCALIZE_DATA_TYPE.CHINESE_SIM: return row.zh_CN;
            case LOCALIZE_DATA_TYPE.GERMAN: return row.de;
            case LOCALIZE_DATA_TYPE.FRENCH: return row.fr;
            default: return row.en;
        }
    }
}

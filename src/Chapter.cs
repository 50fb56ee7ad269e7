/*
 * Holds one chapter's stages and its saved ChapterSD. The ChapterSD is loaded from PlayerPrefs
 * under sd_Key on first read and written back by SaveData.
 */
using System.Collections.Generic;

public class ChapterSD
{
    private int imsi;
    public ChapterSD()
    {
        imsi = 0;
    }
}
[System.Serializable]
public class Chapter
{
    public string sd_Key;
    public ChapterSD _sd;
    public ChapterSD m_SD
    {
        get
        {
            // Loads only when nothing is cached; if the load also yields null, a fresh ChapterSD
            // is used.
            if (_sd == null)
            {
                _sd = DataManager.LoadFromPlayerPrefs<ChapterSD>(sd_Key);
            }

            if (_sd == null)
            {
                _sd = new ChapterSD();
            }

            return _sd;
        }
        set
        {
            _sd = value;
        }
    }

    public List<Stage> m_ListStage = new List<Stage>();

    public void SaveData()
    {
        DataManager.SaveToPlayerPrefs<ChapterSD>(sd_Key, m_SD);
    }
}

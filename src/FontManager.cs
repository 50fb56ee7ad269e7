using UnityEngine;

/// <summary>
/// Picks its label's font for the current language. Fonts are art, so only the name is kept.
/// </summary>
public class FontManager : MonoBehaviour
{
    /// <summary>Font names in LOCALIZE_DATA_TYPE order.</summary>
    public string[] m_FontNames = { "Font_ko", "Font_en", "Font_ja", "Font_zh_TW", "Font_zh_CN", "Font_de", "Font_fr" };
    public string m_CurrentFont;

    public void FontSetting()
    {
        m_CurrentFont = m_FontNames[(int)Singleton<TableDataManager>.Instance.currentLanguage];
    }
}

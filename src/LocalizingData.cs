/// <summary>
/// A row of Table/Localizing: one text in the seven languages (LOCALIZE_DATA_TYPE order).
/// </summary>
[System.Serializable]
public class LocalizingData
{
    public int index;
    public string ko;
    public string en;
    public string ja;
    public string zh_TW;
    public string zh_CN;
    public string de;
    public string fr;
}

using UnityEngine;

/// <summary>
/// Fills its UILabel with the localized text of m_TextIndex whenever it is enabled.
/// </summary>
public class TextLocalization : MonoBehaviour
{
    public int m_TextIndex;

    public void OnEnable()
    {
        GetComponent<UILabel>().text = Singleton<TableDataManager>.Instance.GetLocalizeText(m_TextIndex);
    }
}

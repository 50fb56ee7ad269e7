using UnityEngine;

/// <summary>
/// The host's view of the title screen: logs each change of the loading text to standard error, so
/// the six loading steps show in the log.
/// </summary>
public class LoadingLog : MonoBehaviour
{
    public UILabel m_Label;
    string m_Last;

    void Update()
    {
        if (m_Label.text != m_Last)
        {
            m_Last = m_Label.text;
            Debug.Log("loading " + m_Last);
        }
    }
}

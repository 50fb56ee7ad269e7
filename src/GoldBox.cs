using UnityEngine;

/// <summary>
/// A stage's closed gold box; opening it shows the OpenGoldBox effect, which opens the reward
/// popup.
/// </summary>
public class GoldBox : MonoBehaviour
{
    public GameObject m_CloseBox;
    public GameObject m_OpenGoldBox;

    public void openAniSetting()
    {
        m_CloseBox.SetActive(false);
        m_OpenGoldBox.SetActive(true);
    }
}

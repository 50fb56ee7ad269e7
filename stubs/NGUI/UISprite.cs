// Stand-in for NGUI's UISprite: an atlas sprite widget, kept as its sprite name and fill.
using UnityEngine;

public class UISprite : UIWidget
{
    public string spriteName;
    private float m_FillAmount = 1f;

    /// <summary>The filled part, 0 to 1.</summary>
    public float fillAmount
    {
        get { return m_FillAmount; }
        set { m_FillAmount = Mathf.Clamp01(value); }
    }
}

// Stand-in for NGUI's UITweener: the base of NGUI's tweens, run on the engine's clock while enabled.
using UnityEngine;

/// <summary>Moves a factor from 0 to 1 over duration, once or ping-ponging.</summary>
public abstract class UITweener : MonoBehaviour
{
    public enum Style { Once, PingPong }

    public Style style = Style.Once;
    public float duration = 1f;

    private float m_Factor;
    private float m_Direction = 1f;

    /// <summary>Applies the tween at factor 0 (start) to 1 (end).</summary>
    protected abstract void OnUpdate(float factor);

    /// <summary>Back to the start.</summary>
    public void ResetToBeginning()
    {
        m_Direction = 1f;
        m_Factor = 0f;
        OnUpdate(0f);
    }

    void Update()
    {
        m_Factor += (duration > 0f ? Time.deltaTime / duration : 1f) * m_Direction;
        if (style == Style.PingPong && (m_Factor > 1f || m_Factor < 0f))
        {
            m_Factor = m_Factor > 1f ? 2f - m_Factor : -m_Factor;
            m_Direction = -m_Direction;
        }
        if (style == Style.Once && m_Factor >= 1f)
        {
            OnUpdate(1f);
            enabled = false;
            return;
        }
        OnUpdate(Mathf.Clamp01(m_Factor));
    }
}

using DG.Tweening;
using UnityEngine;

/// <summary>
/// Pooled combo / shuffle text: pops in one of its words and goes back to the pool after 1 s.
/// </summary>
public class Text_Ani : EffectRestore
{
    /// <summary>0-5 combo words by combo size, 6 the shuffle notice.</summary>
    private static readonly string[] TEXTS = { "Well done", "Perfect", "Victory", "Fantastic", "Amazing", "Follow me", "Shuffle" };

    public UILabel m_Label;

    public void SetTextAni(int index)
    {
        m_Label.text = TEXTS[index];
        transform.localPosition = Vector3.zero;
        transform.localScale = Vector3.zero;
        transform.DOScale(1f, 0.2f).SetEase(Ease.OutBack);
        SetRestoreTime(1f);
    }
}

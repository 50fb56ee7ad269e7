using DG.Tweening;
using UnityEngine;

/// <summary>
/// A stage button on the world map (named "Stage N", N from 1): number, stars, mission sprite and
/// gold box. Tapping it plays the stage if it is not past the newest one.
/// </summary>
public class StageItem : MonoBehaviour
{
    public int theme;
    /// <summary>Zero-based; the stage played is StageNumber + 1.</summary>
    public int StageNumber;
    public int stagePart;
    public int acquiredStar;
    public int gold;
    public int NeedStar;
    public GoldBox cgoldbox;

    public UILabel m_NumberLabel;
    public UISprite[] m_Stars = new UISprite[3];
    public UISprite m_Button;

    public void StageNumberSetting()
    {
        m_NumberLabel.text = (StageNumber + 1).ToString();
        gameObject.name = "Stage " + (StageNumber + 1);
    }

    public void GoldBoxSetting()
    {
        cgoldbox.gameObject.SetActive(true);
    }

    public void stagestarsetting(int cnt)
    {
        acquiredStar = cnt;
        for (int i = 0; i < m_Stars.Length; i++)
        {
            m_Stars[i].gameObject.SetActive(i < cnt);
        }
    }

    public void BGSetting(string sprite)
    {
        m_Button.spriteName = sprite;
    }

    /// <summary>After a new clear: the stars won pop in one after another.</summary>
    public void aquiredStarSetting(int cnt)
    {
        stagestarsetting(cnt);
        Sequence seq = DOTween.Sequence();
        for (int i = 0; i < cnt; i++)
        {
            m_Stars[i].transform.localScale = Vector3.zero;
            seq.Append(m_Stars[i].transform.DOScale(1f, 0.3f).SetEase(Ease.OutBack));
        }
    }

    public void DirachiveStarSetting(int cnt)
    {
        stagestarsetting(cnt);
    }

    /// <summary>
    /// NGUI's click: plays a stage up to the newest; playing the newest makes the truck move on after
    /// a clear (nextplaychk).
    /// </summary>
    private void OnClick()
    {
        StageItemManager mgr = StageItemManager.Instance;
        if (!GameManager.Instance.m_isTouch || StageNumber > mgr.TotalnowStage)
        {
            return;
        }
        mgr.nowplaystage = StageNumber;
        mgr.nowPart = stagePart;
        mgr.stageclickchk = true;
        mgr.nextplaychk = StageNumber == mgr.TotalnowStage;
        GameManager.Instance.SetGameState(GAMESTATE.ThreeMatch);
        GameManager.Instance.GameStart(StageNumber + 1);
    }
}

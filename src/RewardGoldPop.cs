using UnityEngine;

/// <summary>
/// Pays an opened gold box (StageItemManager.Gold); the truck then goes on to the next stage if it
/// was waiting for the box.
/// </summary>
public class RewardGoldPop : BackClickPop
{
    public UILabel titletxt;
    public UILabel goldtxt;
    public UILabel oktxt;

    private int m_Gold;

    public void Init()
    {
        m_Gold = StageItemManager.Instance.Gold;
        titletxt.text = Singleton<TableDataManager>.Instance.GetLocalizeText(76);
        oktxt.text = Singleton<TableDataManager>.Instance.GetLocalizeText(77);
        goldtxt.text = m_Gold.ToString();
    }

    public void OkClick()
    {
        WorldMapUI.instance.GoldSetting(m_Gold);
        StageItemManager.Instance.goldboxchk = false;
        Popup_Manager.INSTANCE.Popup_Pop();
        if (StageItemManager.Instance.nextplaychk)
        {
            StageItemManager.Instance.NextStageMove();
        }
    }

    public override void BackButtonClick()
    {
        OkClick();
    }
}

using UnityEngine;

/// <summary>
/// The gateway lock: the next stage needs more stars (StageItemManager.NeedStar) than the player
/// has.
/// </summary>
public class GateWayPop : BackClickPop
{
    public UILabel titletxt;
    public UILabel noticetxt;
    public UILabel startxt;

    public void Init()
    {
        titletxt.text = Singleton<TableDataManager>.Instance.GetLocalizeText(78);
        noticetxt.text = Singleton<TableDataManager>.Instance.GetLocalizeText(79);
        startxt.text = string.Format("{0} / {1}", GameManager.Instance.m_GameData.MyStar, StageItemManager.Instance.NeedStar);
    }

    public void ExitClick()
    {
        GetComponent<Parent_Pop>().ComeBackGame();
    }

    public override void BackButtonClick()
    {
        ExitClick();
    }
}

/*
 * Fills the stage-start mission popup. Init sets the localized title and description, and
 * MissioninfoSetting picks which display to show for a stage. Mission_Pop opens the popup through
 * Banner_Pop, runs the tutorial check and starts the UI animation.
 */
using UnityEngine;
using System.Collections.Generic;

public class MissionPop : BackClickPop
{
    public UILabel title;
    public UILabel missiontxt;
    public UILabel missionscore;

    public List<MissionMenu> missionmenu = new List<MissionMenu>();
    public void Init()
    {
        title.text = Singleton<TableDataManager>.Instance.GetLocalizeText(42);
        missiontxt.text = Singleton<TableDataManager>.Instance.GetLocalizeText(43);
    }
    public void MissioninfoSetting(Stage stage)
    {
        missionscore.gameObject.SetActive(false);
        for (int i = 0; i < missionmenu.Count; ++i)
        {
            missionmenu[i].gameObject.SetActive(false);
        }
        int nMaxMission = stage.missionInfo.Count;
        // With no missions everything stays hidden, and the method returns before the UI animation
        // call.
        if (nMaxMission == 0)
        {
            Debug.LogError("미션이 세팅되어 있지 않습니다.!");
            return;
        }
        // Counts above four share the fourth layout. missionmenu[n - 1] is chosen, so that menu
        // must have no more icons than missionInfo has entries; for example, six missions are
        // capped to four and use missionmenu[3].
        if (nMaxMission > 4) nMaxMission = 4;
        if (stage.missionType != MissionType.Score)
        {
            missionmenu[nMaxMission - 1].gameObject.SetActive(true);
            missionmenu[nMaxMission - 1].MissionListSetting(stage.missionInfo);
        }
        else
        {
            missionscore.gameObject.SetActive(true);
            // Score stages show only the first mission's count, so 5000 becomes "5000 Score".
            missionscore.text = string.Format("{0} Score", stage.missionInfo[0].count);
        }
        MatchManager.Instance.m_UIMgr.StartUI_Animation(false);
    }
    public override void BackButtonClick()
    {
        Click_MissionPop();
    }

    public void Click_MissionPop()
    {
        GetComponent<Banner_Pop>().MoveToBottom();
    }

    public void Mission_Pop()
    {
        GetComponent<Banner_Pop>().Popup_pop();
        MatchManager.Instance.TutorialCheck();
        MatchManager.Instance.m_UIMgr.StartUI_Animation(true);
    }
}

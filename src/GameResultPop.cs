using UnityEngine;

/// <summary>
/// The result of a stage, at PopupGameClear (stage, score, stars; next or close) and at
/// PopupGameFail (stage, score, the goals left; retry or close).
/// </summary>
public class GameResultPop : BackClickPop
{
    public UILabel m_Title;
    public UILabel m_Stage;
    public UILabel m_Score;
    /// <summary>
    /// Stars after a clear, the goals left after a fail.
    /// </summary>
    public UILabel m_Info;
    /// <summary>
    /// Text of the next button after a clear, of the retry button after a fail.
    /// </summary>
    public UILabel m_ActionLabel;
    public UILabel m_CloseLabel;

    public void Init()
    {
        TableDataManager table = Singleton<TableDataManager>.Instance;
        MatchManager match = MatchManager.Instance;
        bool clear = match.m_MatchState == MatchState.GameClear;
        int title = clear ? 60 : MissionManager.Instance.m_FailType == FailType.Limit_Move ? 69 : 61;
        m_Title.text = table.GetLocalizeText(title);
        m_Stage.text = string.Format(table.GetLocalizeText(62), match.m_StageIndex);
        m_Score.text = string.Format(table.GetLocalizeText(63), match.m_Score);
        if (clear)
            m_Info.text = string.Format(table.GetLocalizeText(64), match.m_Star);
        else
            m_Info.text = string.Format(table.GetLocalizeText(65), MissionManager.Instance.GetLeftText());

        m_ActionLabel.text = table.GetLocalizeText(clear ? 66 : 67);
        m_CloseLabel.text = table.GetLocalizeText(68);
    }

    /// <summary>
    /// Closes and goes straight on to the next stage when there is one.
    /// </summary>
    public void NextClick()
    {
        GameManager.Instance.m_playnextdir = MatchManager.Instance.m_StageIndex < StageItemManager.Instance.MaxStage;
        GetComponent<Parent_Pop>().MoveToBottom();
    }

    public void CloseClick()
    {
        GetComponent<Parent_Pop>().MoveToBottom();
    }

    public void RetryClick()
    {
        GameManager.Instance.m_restatchk = true;
        GetComponent<Parent_Pop>().ComeBackGame();
    }

    public override void BackButtonClick()
    {
        CloseClick();
    }
}

using UnityEngine;

/// <summary>
/// One goal icon of the match screen: the goal's sprite and the count still to go, a check once
/// it is met.
/// </summary>
public class GoalItem : MonoBehaviour
{
    public UISprite m_Sprite;
    public UILabel m_Label;
    public GameObject m_Check;

    public void SetInfo(MissionInfo info, int index)
    {
        m_Sprite.spriteName = GetMissionSpriteName(info.kind);
        SetLabel(info.count);
    }

    public void SetLabel(int count)
    {
        m_Label.text = count.ToString();
        m_Label.gameObject.SetActive(count > 0);
        m_Check.SetActive(count <= 0);
    }

    /// <summary>Sprite of a goal kind, e.g. "mission_red", "mission_line_line".</summary>
    public static string GetMissionSpriteName(MissionKind kind)
    {
        return "mission_" + kind.ToString().ToLower();
    }
}

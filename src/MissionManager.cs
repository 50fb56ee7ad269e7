using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The stage's goals: counts them down as pieces burst and score rises, and says when all are met.
/// </summary>
public class MissionManager : MonoBehaviour
{
    public static MissionManager Instance;

    [HideInInspector] public FailType m_FailType;
    [HideInInspector] public List<MissionInfo> m_ListMission = new List<MissionInfo>();

    void Awake()
    {
        Instance = this;
    }

    public void Init(List<MissionInfo> list)
    {
        m_FailType = FailType.None;
        m_ListMission = list;
    }

    /// <summary>
    /// The first unmet goal of that kind counts down by n; a piece goal flies its icon from go to
    /// the goal before the label changes, the Score kind counts points.
    /// </summary>
    public void MissionApply(GameObject go, MissionType type, MissionKind kind, int n)
    {
        int index = m_ListMission.FindIndex(m => m.kind == kind && m.count > 0);
        if (index < 0)
            return;

        MissionInfo info = m_ListMission[index];
        info.count = Mathf.Max(0, info.count - n);
        UI_ThreeMatch ui = UI_ThreeMatch.Instance;
        if (kind == MissionKind.Score)
            ui.MissionUpdate(index, info);
        else
            ui.StartCoroutine(ui.GetMissionItemAnim(go, index, kind, 0, false, () => ui.MissionUpdate(index, info)));
    }

    public bool IsClear()
    {
        return m_ListMission.TrueForAll(m => m.count <= 0);
    }

    /// <summary>
    /// The unmet goals as "Red 3, Blue 2".
    /// </summary>
    public string GetLeftText()
    {
        return string.Join(", ", m_ListMission.Where(m => m.count > 0).Select(m => m.kind + " " + m.count));
    }
}

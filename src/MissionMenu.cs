/*
 * Fills a row of mission icons from mission data, with one sprite and one count label per entry.
 */
using UnityEngine;

using System.Collections.Generic;

public class MissionMenu : MonoBehaviour {

    public List<GameObject> miconlist = new List<GameObject>();

    /// <summary>
    /// The loop runs over miconlist, not list_info, so list_info needs at least as many entries as
    /// there are icons; any extra entries are ignored.
    /// </summary>
    public void MissionListSetting(List<MissionInfo> list_info)
    {
        for (int i = 0, max = miconlist.Count; i < max; ++i)
        {


            miconlist[i].GetComponent<UISprite>().spriteName = GoalItem.GetMissionSpriteName(list_info[i].kind);
                miconlist[i].GetComponentInChildren<UILabel>().text = list_info[i].count.ToString();

        }
    }
}

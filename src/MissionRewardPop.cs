/*
 * Shows and pays out the reward for a finished mission set. Init records the current mission level
 * in secure prefs, reads the gold and item reward for the current part from TableDataManager, and
 * fills the labels and up to two item sprites. RewardClick, which the back button also reaches,
 * closes the popup, resets mission progress and credits the gold and items that Init collected, so
 * Init must run first.
 */
using UnityEngine;
using System.Collections.Generic;

public class MissionRewardPop : BackClickPop
{
    public UILabel titletxt;
    public UILabel getbutton;
    public UILabel goldtxt;
    public List<UISprite> List_ItemSprite;
    int rewardgold;
    private List<CashItem> List_Item = new List<CashItem>();
    private List<int> List_ItemCnt = new List<int>();
    public void Init()
    {
        SecurityPlayerPrefs.SetInt("nowmissionlevel", GameManager.Instance.m_GameData.NowMissionLevel);
        titletxt.text = Singleton<TableDataManager>.Instance.GetLocalizeText(144);
        getbutton.text = Singleton<TableDataManager>.Instance.GetLocalizeText(145);
        rewardgold = Singleton<TableDataManager>.Instance.m_missiongold[StageItemManager.Instance.CurrentPart].rewardgold;
        goldtxt.text = rewardgold.ToString();
        List_Item.Clear();
        List_ItemCnt.Clear();

        // Item slots 0 to 2 are cast straight to CashItem, and only positive counts are kept. For
        // example, counts {0, 2, 1} give items (CashItem)1 and (CashItem)2 with counts 2 and 1.
        for(int i = 0; i < 3; ++i)
        {
            if( Singleton<TableDataManager>.Instance.m_missiongold[StageItemManager.Instance.CurrentPart].item[i] > 0 )
            {
                List_Item.Add((CashItem)i);
                List_ItemCnt.Add(Singleton<TableDataManager>.Instance.m_missiongold[StageItemManager.Instance.CurrentPart].item[i]);
            }
        }

        for(int i = 0; i < List_Item.Count; ++i)
        {
            // The layout has two item slots. Any other number of rewards logs an error once per
            // item, and only the first two are drawn, so a slot with no reward keeps its previous
            // sprite.
            if(List_Item.Count != 2)
                Debug.LogError("보상 아이템을 UI에 맞춰서 무조껀 2가지만 주기로 했는데 테이블에 문제가 있다!");
            if(i >= 2)
                break;
            switch (List_Item[i])
            {
                case CashItem.Hammer:
                    {
                        List_ItemSprite[i].spriteName = "item_01";
                    }
                    break;
                case CashItem.Bomb:
                    {
                        List_ItemSprite[i].spriteName = "item_02";
                    }
                    break;
                case CashItem.Lightning:
                    {
                        List_ItemSprite[i].spriteName = "item_03";
                    }
                    break;
            }
        }
    }

    public void RewardClick()
    {
        GetComponent<Parent_Pop>().MoveToBottom();
        // Mission progress is cleared in the timer, the prefs and GameData before any reward is
        // credited.
        Singleton<TimeManager>.Instance.m_missionremaintime = 0;
        SecurityPlayerPrefs.SetInt("nowmissionlevel", 0);
        GameManager.Instance.m_GameData.NowMissionLevel = 0;
        WorldMapUI.instance.GoldSetting(rewardgold);
        for(int i = 0; i < List_Item.Count; ++i)
        {
            if(i >= 2)
                break;

            int itemindex = (int)List_Item[i];

            // Each count is added in GameData, and the new total is persisted under "MyItem" plus
            // the item index, for at most the two drawn slots.
            GameManager.Instance.m_GameData.MyItemCnt[itemindex] += List_ItemCnt[i];

            SecurityPlayerPrefs.SetInt("MyItem" + itemindex, GameManager.Instance.m_GameData.MyItemCnt[itemindex]);
        }
    }

    public override void BackButtonClick()
    {
        RewardClick();
    }
}

using UnityEngine;

/// <summary>
/// The world map's UI root: gold, the off-screen truck marker and the buttons for the options and
/// the daily mission. Entering it places the truck; after a new clear it shows the stars won and
/// pays the stage's gold box or moves the truck on.
/// </summary>
public class WorldMapUI : UI_Base
{
    public static WorldMapUI instance;

    /// <summary>Marker shown while the truck is off screen.</summary>
    public UISprite mytruckpostion;
    public UILabel m_GoldLabel;

    private void Awake()
    {
        instance = this;
    }

    public override void StartUI()
    {
        // Back on the map the daily mission is over: a later retry or replay restarts the stage.
        GameManager.Instance.m_specialmissionchk = false;
        StageItemManager.Instance.EnterWorldMap();
        StageItemManager.Instance.MyPostionSetting();
        GoldRefresh();
        if (GameManager.Instance.newstageclear)
        {
            StageItemManager.Instance.StageSartSetting(StageItemManager.Instance.rewardstar);
            StageItemManager.Instance.GoldBoxAchive();
        }
    }

    public override void EndUI()
    {
        mytruckpostion.gameObject.SetActive(false);
    }

    public void GoldRefresh()
    {
        m_GoldLabel.text = GameManager.Instance.m_GameData.MyGold.ToString();
    }

    public void GoldSetting(int n)
    {
        GameManager.Instance.m_GameData.MyGold += n;
        SecurityPlayerPrefs.SetInt("MyGold", GameManager.Instance.m_GameData.MyGold);
        GoldRefresh();
    }

    /// <summary>Buttons by GameObject name, as UI_Main's.</summary>
    public void ButtonClick(GameObject obj)
    {
        switch (obj.name)
        {
            case "Option":
                Popup_Manager.INSTANCE.popup_index = (int)PopupType.PopupOption;
                Popup_Manager.INSTANCE.Popup_Push();
                break;
            case "Mission":
                // NormalPop's close (Parent_Pop.Popup_pop_Game) starts the daily mission stage.
                GameManager.Instance.m_specialmissionchk = true;
                GameManager.Instance.m_specialmissionstart = true;
                Popup_Manager.INSTANCE.popup_index = (int)PopupType.PopupNormal;
                Popup_Manager.INSTANCE.Popup_Push();
                break;
            case "MyTruck":
                StageItemManager.Instance.returnmypostion();
                break;
        }
    }
}

using UnityEngine;

/// <summary>
/// Sells a pack of one cash item (itemkind, a CashItem index) for gold from the shop table; opened
/// from the match when that item has run out.
/// </summary>
public class ItemBuyPop : BackClickPop
{
    public int itemkind;

    public UILabel titletxt;
    public UILabel nametxt;
    public UILabel counttxt;
    public UILabel pricetxt;
    public UILabel buytxt;
    public UISprite itemsprite;

    private ShopData m_Shop;

    public void Init()
    {
        TableDataManager table = Singleton<TableDataManager>.Instance;
        m_Shop = table.m_shop.Find(r => r.itemkind == itemkind);
        titletxt.text = table.GetLocalizeText(70);
        buytxt.text = table.GetLocalizeText(71);
        // 73 Hammer, 74 Bomb, 75 Lightning; sprites item_01.. as in MissionRewardPop.
        nametxt.text = table.GetLocalizeText(73 + itemkind);
        itemsprite.spriteName = string.Format("item_0{0}", itemkind + 1);
        counttxt.text = string.Format("x{0}", m_Shop.count);
        pricetxt.text = m_Shop.price.ToString();
    }

    /// <summary>
    /// Pays the price and adds the pack, both saved; short of gold only the notice opens.
    /// </summary>
    public void BuyClick()
    {
        GameData data = GameManager.Instance.m_GameData;
        if (data.MyGold < m_Shop.price)
        {
            Popup_Manager.INSTANCE.popup_index = (int)PopupType.PopupNotice;
            Popup_Manager.INSTANCE.popup_list[(int)PopupType.PopupNotice].GetComponent<NoticePop>().notice_setting(Singleton<TableDataManager>.Instance.GetLocalizeText(72));
            Popup_Manager.INSTANCE.Popup_Push();
            return;
        }
        data.MyGold -= m_Shop.price;
        data.MyItemCnt[itemkind] += m_Shop.count;
        SecurityPlayerPrefs.SetInt("MyGold", data.MyGold);
        SecurityPlayerPrefs.SetInt("MyItem" + itemkind, data.MyItemCnt[itemkind]);
        UI_ThreeMatch.Instance.CashItemUpdate(itemkind);
        ExitClick();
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

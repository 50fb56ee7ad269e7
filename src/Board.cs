using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One cell of the 9x9 field: the piece on it, a bottle cage over it and its jam mark.
/// </summary>
public class Board : MonoBehaviour
{
    /// <summary>
    /// Colours the refill takes in order while isTutorialSeed is set (columns from the left, lowest new cell first).
    /// </summary>
    public static List<ColorType> List_Seed = new List<ColorType>();
    public static bool isTutorialSeed;
    public static List<BottleCagePanel> m_ListBottlePanel = new List<BottleCagePanel>();

    public int X;
    public int Y;
    public Item m_Item;
    /// <summary>
    /// A closed cage: its piece cannot move, match or burst.
    /// </summary>
    public BottleCagePanel m_Cage;
    public bool m_IsJamBoard;

    public bool IsItemExist
    {
        get { return m_Item != null; }
    }

    public void SetItem(Item item)
    {
        m_Item = item;
        if (item != null)
            item.m_Board = this;
    }

    /// <summary>
    /// Puts a new piece of that kind on this cell, replacing a piece that is not bursting.
    /// </summary>
    public Item GenItem(ItemType type, ColorType color, int val = 0, bool copy = false)
    {
        if (m_Item != null && !m_Item.m_IsBrust)
            m_Item.Destroy();

        MatchManager mgr = MatchManager.Instance;
        Item item = ObjectPool.Instance.GetObject<Item>(mgr.PF_Items[(int)type], mgr.GameField);
        m_Item = item;
        item.Init(this, type, color, val, copy);
        return item;
    }

    public void ItemDestroy()
    {
        if (m_Item == null)
            return;

        m_Item.Destroy();
        m_Item = null;
    }

    public void JamPanelCreate(int index, bool anim)
    {
        m_IsJamBoard = true;
    }

    /// <summary>
    /// Bursts the piece here (type: the ability that reached it, None for a match): goals, score,
    /// JellyMon eating, then the piece's own Brust; the cell empties when it completes.
    /// </summary>
    public void Brust(ItemType type = ItemType.None)
    {
        Item item = m_Item;
        if (item == null || item.m_IsBrust || m_Cage != null || item is JellyMon)
            return;

        item.m_IsBrust = true;
        MatchManager.Instance.BrustApply(item);
        AbilityManager.Instance.m_Working++;
        item.Brust(() => Remove(item), type);
    }

    /// <summary>
    /// Bursts the piece here as the main piece of a swapped pair.
    /// </summary>
    public void CombineBrust(ItemType partner)
    {
        Item item = m_Item;
        item.m_IsBrust = true;
        item.m_Conbinetype = partner;
        MatchManager.Instance.BrustApply(item);
        AbilityManager.Instance.m_Working++;
        item.CombineBrust(partner, () => Remove(item));
    }

    private void Remove(Item item)
    {
        if (m_Item == item)
            m_Item = null;

        item.Destroy();
        AbilityManager.Instance.m_Working--;
    }

    /// <summary>
    /// Empties the cell for a new stage.
    /// </summary>
    public void Clear()
    {
        ItemDestroy();
        if (m_Cage != null)
            Destroy(m_Cage.gameObject);

        m_Cage = null;
        m_IsJamBoard = false;
    }
}

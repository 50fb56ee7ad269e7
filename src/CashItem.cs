/// <summary>
/// Bought in-game items; the value indexes GameData.MyItemCnt.
/// </summary>
public enum CashItem
{
    Hammer = 0,
    Bomb,
    Lightning,
    None,
}

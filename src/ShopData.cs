/// <summary>
/// A row of Table/Shop: a pack of one cash item (CashItem index) and its price in gold.
/// </summary>
[System.Serializable]
public class ShopData
{
    public int itemkind;
    public int count;
    public int price;
}

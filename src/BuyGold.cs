/// <summary>
/// A row of Table/BuyGold: a gold pack.
/// </summary>
[System.Serializable]
public class BuyGold
{
}

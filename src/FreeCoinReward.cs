/// <summary>
/// A row of Table/FreeCoinReward: the gold of one free coin reward.
/// </summary>
[System.Serializable]
public class FreeCoinReward
{
}

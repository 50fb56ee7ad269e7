/// <summary>
/// A row of Table/DailyReward: the gold of one day's reward.
/// </summary>
[System.Serializable]
public class DailyReward
{
}

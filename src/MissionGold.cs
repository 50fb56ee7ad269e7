/// <summary>
/// A row of Table/MissionGold, one per part: the daily mission's gold and its item counts
/// (hammer, bomb, lightning).
/// </summary>
[System.Serializable]
public class MissionGold
{
    public int rewardgold;
    public int[] item;
}

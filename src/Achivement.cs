/// <summary>
/// A row of Table/Achivement: a tier's threshold; the rows of one type are contiguous.
/// </summary>
[System.Serializable]
public class Achivement
{
    public AchievementType type;
    public int value;
}

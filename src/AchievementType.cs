/// <summary>
/// Achievement groups of the achievement table.
/// </summary>
public enum AchievementType
{
    Stage,
    Star,
    Combo,
    Score,
}

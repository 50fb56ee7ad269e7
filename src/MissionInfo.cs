/// <summary>
/// One stage goal: what it counts and how many are still wanted (for the Score kind, the points).
/// </summary>
public class MissionInfo
{
    public MissionKind kind;
    public int count;
}

/// <summary>
/// What one goal counts.
/// </summary>
public enum MissionKind
{
    /// <summary>
    /// Members take the values 0 to 18 in this order, so inserting or moving one shifts every later
    /// value.
    /// </summary>
    Orange,
    Red,
    Yellow,
    Purple,
    Blue,
    Green,
    Score,
    Line,
    Line_Line,
    Cross,
    Cross_Line,
    Cross_Cross,
    Rainbow,
    Rainbow_Line,
    Rainbow_Cross,
    Rainbow_Bomb,
    Rainbow_Rainbow,
    TimeBomb,
    Spiral,
}

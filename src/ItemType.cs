/// <summary>
/// Kind of piece on a board cell.
/// </summary>
public enum ItemType
{
    None,
    Normal,
    Line_X,
    Line_Y,
    Line_C,
    Bomb,
    Butterfly,
    Rainbow,
    Mystery,
    Chameleon,
    JellyMon,
    JellyBear,
    TimeBomb,
    Key,
    Spiral,
}

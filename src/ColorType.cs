/// <summary>
/// Piece colour; the six real colours run from 1 in this order.
/// </summary>
public enum ColorType
{
    None = 0,
    ORANGE = 1,
    RED,
    YELLOW,
    PURPLE,
    BLUE,
    GREEN,
    Rnd,
}

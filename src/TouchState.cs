/// <summary>
/// What a tap on the board does.
/// </summary>
public enum TouchState
{
    Switching,
    CashItemUse,
    JellyMonDrop,
}

/// <summary>
/// Where a tutorial target lives.
/// </summary>
public enum UIType
{
    WorldMap,
    CarPort,
    ThreeMatch,
    Popup,
}

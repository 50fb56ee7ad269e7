/// <summary>
/// Screen the game shows; each UI root ties itself to one.
/// </summary>
public enum GAMESTATE
{
    InitGame,
    Main,
    WorldMap,
    ThreeMatch,
    CarPort,
}

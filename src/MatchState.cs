/// <summary>
/// State of the match being played.
/// </summary>
public enum MatchState
{
    None,
    Playing,
    GameClear,
    GameFail,
}

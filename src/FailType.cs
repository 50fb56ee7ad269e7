/// <summary>
/// Why a match was lost.
/// </summary>
public enum FailType
{
    None,
    Limit_Move,
}

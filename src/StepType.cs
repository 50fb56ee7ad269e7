/// <summary>
/// Step of the board's work; Switching is the idle step that accepts swaps.
/// </summary>
public enum StepType
{
    None,
    Switching,
    Matching,
    Brust,
    Drop,
    Shuffle,
    Clear,
    Fail,
}

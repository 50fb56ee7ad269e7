/// <summary>
/// A row of Table/GoldBox: the one-based stage that holds a gold box and the gold it pays.
/// </summary>
[System.Serializable]
public class GoldBoxStage
{
    public int stage;
    public int gold;
}

/// <summary>
/// A row of Table/GateWay: the one-based stage behind a gateway and the stars it needs.
/// </summary>
[System.Serializable]
public class GateWayStage
{
    public int stage;
    public int star;
}

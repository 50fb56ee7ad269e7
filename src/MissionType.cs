/// <summary>
/// Kind of stage goal.
/// </summary>
public enum MissionType
{
    OrderN,
    OrderS,
    Score,
    Wafer,
    Food,
    Bear,
    IceCream,
    Jam,
    Stele,
}

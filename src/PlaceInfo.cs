/// <summary>
/// A piece or bottle cage placed on a cell at the start of a stage (a cage reads only x, y, color).
/// </summary>
public class PlaceInfo
{
    public int x;
    public int y;
    public ItemType type = ItemType.Normal;
    public ColorType color;
}

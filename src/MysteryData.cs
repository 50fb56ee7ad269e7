/// <summary>
/// Mystery piece settings file (Data/Stage/Item/MysteryData); nothing reads a field of it.
/// </summary>
public class MysteryData
{
}

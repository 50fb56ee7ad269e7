/// <summary>
/// Stamina tree settings file (Data/Stage/Item/S_TreeData); nothing reads a field of it.
/// </summary>
public class S_TreeData
{
}

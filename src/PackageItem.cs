/// <summary>
/// A row of Table/PackageItem: a package's gold.
/// </summary>
[System.Serializable]
public class PackageItem
{
}

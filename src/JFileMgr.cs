using System.IO;

/// <summary>
/// Whole-file text reads and writes; writing makes any missing folders on the way.
/// </summary>
public static class JFileMgr
{
    public static string File_Read_String(string path)
    {
        return File.ReadAllText(path);
    }

    public static void File_Create_String(string path, string text)
    {
        string folder = Path.GetDirectoryName(path);
        if (!string.IsNullOrEmpty(folder))
        {
            Directory.CreateDirectory(folder);
        }
        File.WriteAllText(path, text);
    }
}

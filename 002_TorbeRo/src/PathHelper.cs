/// <summary>
/// Path joining for the licence and report folders.
/// </summary>
public static class PathHelper
{
    public static string Combine(string path1, string path2)
    {
        return System.IO.Path.Combine(path1, path2);
    }

    public static string CombineStrings(string path1, string path2)
    {
        return System.IO.Path.Combine(path1, path2);
    }

    /// <summary>
    /// A new file name in the temporary folder.
    /// </summary>
    public static string GetRandomFile()
    {
        return System.IO.Path.Combine(System.IO.Path.GetTempPath(), System.IO.Path.GetRandomFileName());
    }
}

/// <summary>
/// Path joining for the licence and report folders.
/// </summary>
public static class PathHelper
{
    public static string Combine(string path1, string path2)
    {
        return System.IO.Path.Combine(path1, path2);
    }
}

using System.Text.RegularExpressions;

/// <summary>
/// Helpers for '/'-separated storage paths.
/// </summary>
public static class PathUtil
{
    /// <summary>
    /// Whether the name matches a file mask with * and ?, ignoring case.
    /// </summary>
    public static bool Like(string name, string mask)
    {
        string pattern = "^" + Regex.Escape(mask).Replace(@"\*", ".*").Replace(@"\?", ".") + "$";
        return Regex.IsMatch(name ?? string.Empty, pattern, RegexOptions.IgnoreCase);
    }

    /// <summary>
    /// The path without its last segment; empty for a path of one segment.
    /// </summary>
    public static string GetParentPath(string path)
    {
        int slash = path.LastIndexOf('/');
        return slash < 0 ? string.Empty : path.Substring(0, slash);
    }
}

using TextData;

/// <summary>
/// The parts of a manifest line.
/// </summary>
// ReSharper disable once CheckNamespace
public static class ManifestLine
{
    /// <summary>
    /// The value of a "key: value" line: what follows the separator; nothing when it has none.
    /// </summary>
    public static string ValueOf(string line)
    {
        int separator = line.IndexOf(StringTable.xM());
        return separator < 0 ? string.Empty : line.Substring(separator + StringTable.xM().Length);
    }
}

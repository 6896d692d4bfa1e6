using System;
using System.IO;

/// <summary>
/// Names for temporary files, in the user's temporary folder; the files are not created.
/// </summary>
public static class TempFileNames
{
    public static string Create()
    {
        return Path.Combine(Path.GetTempPath(), "walrus-" + Guid.NewGuid().ToString("N") + ".tmp");
    }
}

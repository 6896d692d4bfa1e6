/// <summary>
/// A file of any account.
/// </summary>
// ReSharper disable once CheckNamespace
public class FileItem2 : StorageItem
{
    /// <summary>
    /// The storage the file takes.
    /// </summary>
    public long UsageSize
    {
        get { return Size; }
    }

    /// <summary>
    /// Bytes a delete frees after the command ends, for storage that deletes in the background.
    /// </summary>
    public long AsyncDelCount { get; set; }
}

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

    /// <summary>
    /// True for a version that marks the file deleted.
    /// </summary>
    public virtual bool IsDeleteMarker()
    {
        return false;
    }

    /// <summary>
    /// The HTTP headers the file is served with, read from the storage; setting writes a set as its
    /// Keep says.
    /// </summary>
    public virtual TorbeRo.Base.HttpUtil.HeaderDictionary Headers
    {
        get { throw new System.NotSupportedException(NotSupported("read the headers of")); }
        set { throw new System.NotSupportedException(NotSupported("write the headers of")); }
    }
}

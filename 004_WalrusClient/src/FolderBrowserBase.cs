using TorbeRo.Client.Options;

/// <summary>
/// Finds folders and files of an account by path, from its root folder.
/// </summary>
public abstract class FolderBrowserBase
{
    protected Settings settings;

    protected abstract DirectoryEntry GetRootFolder();

    /// <summary>
    /// The folder at the path; a public path is taken as given, without asking the service.
    /// </summary>
    public DirectoryEntry GetFolderByPath(string path, bool isPublic)
    {
        return GetRootFolder().GetHTEntry(path, isPublic);
    }

    public abstract ChunkTarget GetFileByPath(string path, bool isPublic);
}

/// <summary>
/// The notification an operation on a node reports its progress to and checks for cancellation.
/// </summary>
public class DeleteObjectRequest : ProgressCallback
{
}

/// <summary>
/// A notification that also keeps the count of data bytes an upload has sent so far.
/// </summary>
public class ByteCountingSource : DeleteObjectRequest
{
    public long BytesSent { get; private set; }

    public void ReportDataBytesSent(long bytesSent)
    {
        BytesSent = bytesSent;
    }
}

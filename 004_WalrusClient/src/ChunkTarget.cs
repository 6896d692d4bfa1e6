using System.IO;

/// <summary>
/// A file node: its content can be read, and written from a stream of known length.
/// </summary>
public abstract class ChunkTarget : FileSystemEntry
{
    public virtual long Size { get; protected set; }

    public abstract Stream GetFileStream(ProgressCallback progress);

    public abstract void Write(Stream content, long length, ProgressCallback progress);

    /// <summary>
    /// Copies the content into a file of the target folder, under the new name or its own.
    /// </summary>
    public override bool CopyTo(DirectoryEntry target, string newName, DeleteObjectRequest request)
    {
        ChunkTarget copy = target.CreateFileInfo(newName ?? DisplayName);
        using (Stream content = GetFileStream(request))
            copy.Write(content, Size, request);
        return true;
    }
}

using System.IO;
using TorbeRo.Base;
using TorbeRo.Client.Options;

/// <summary>
/// The local file system as an account: the folders and files of this computer.
/// </summary>
// ReSharper disable once CheckNamespace
public class PhysicalFileProvider : CloudAccount
{
    private LocalFolder m_root;

    public PhysicalFileProvider(Settings settings)
        : base(settings)
    {
    }

    /// <summary>
    /// The computer: its drives, or the file system's root where there are no drive letters.
    /// </summary>
    public override Bucket ConnectedBucket
    {
        get { return m_root ?? (m_root = new LocalFolder(GetSettings(), null, string.Empty)); }
    }

    public override StorageItem FindItem(string path)
    {
        if (string.IsNullOrEmpty(path))
            return ConnectedBucket;
        // The settings file keeps tab paths without a leading '/', as the older object-storage
        // paths were kept; where a local path starts with one, it is put back.
        if (!Path.IsPathRooted(path))
            path = Path.DirectorySeparatorChar + path;
        if (Directory.Exists(path))
            return new LocalFolder(GetSettings(), null, path);
        if (File.Exists(path))
            return new IShellItem(GetSettings(), null, path);
        return null;
    }
}

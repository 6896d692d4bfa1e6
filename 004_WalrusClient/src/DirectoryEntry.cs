using System;
using System.Collections.Generic;
using System.IO;
using TorbeRo.Client.IO;

/// <summary>
/// A node that holds others: the account root, a bucket or a folder. Its children are listed
/// from the service in pages; each listed page is handed to SetACLAndPropertiesTask.
/// </summary>
public abstract class DirectoryEntry : FileSystemEntry
{
    protected bool _bUpdated;
    protected bool _isFullyReListed;

    /// <summary>
    /// True when the last listing found that the node does not exist on the service.
    /// </summary>
    public bool IsFake { get; protected set; }

    /// <summary>
    /// The nodes of the last page listed.
    /// </summary>
    public FileSystemEntry[] NodesList { get; private set; } = new FileSystemEntry[0];

    protected Dictionary<string, string> ExtendedInfo { get; set; }

    protected Dictionary<string, string> DetailedExtendedInfo { get; set; }

    public virtual bool IsLoaded()
    {
        return _bUpdated;
    }

    /// <summary>
    /// Takes a listed page: its nodes become NodesList, and the node counts as loaded once the
    /// last page is in.
    /// </summary>
    protected void SetACLAndPropertiesTask(ListResult result)
    {
        NodesList = result.Nodes;
        if (result.IsDone)
            _bUpdated = true;
    }

    public abstract void Create(DeleteObjectRequest request);

    public abstract DirectoryEntry CreateSubdirectory(string name, DeleteObjectRequest request);

    public abstract ChunkTarget CreateFileInfo(string name);

    public abstract DirectoryEntry CreateSubDitectoryInfo(string[] names);

    public abstract DirectoryEntry AddChildFolder(string name, bool isDummy);

    public abstract DirectoryEntry[] GetDirectories(string nameMask, SearchOption option);

    public abstract ChunkTarget[] GetFiles(string nameMask, SearchOption option);

    public abstract FileSystemEntry[] GetFileSystemInfos(ProgressCallback progress);

    public abstract FileSystemEntry[] GetAllDescendants(string filter, ProgressCallback progress);

    public abstract Dictionary<string, string> GetStatistics(ProgressCallback progress);

    public abstract Dictionary<string, string> GetProperties();

    public abstract string BreadCrumb { get; }

    public abstract FolderBrowserBase GetCloudInstance();

    public DirectoryEntry[] GetDirectories(string nameMask)
    {
        return GetDirectories(nameMask, SearchOption.TopDirectoryOnly);
    }

    public ChunkTarget[] GetFiles(string nameMask)
    {
        return GetFiles(nameMask, SearchOption.TopDirectoryOnly);
    }

    public DirectoryEntry[] GetSubfolders()
    {
        return GetDirectories(null);
    }

    /// <summary>
    /// The folder at the '/'-separated path below this node, reached one child folder at a time.
    /// </summary>
    public virtual DirectoryEntry GetHTEntry(string fullPath, bool ignoreChecks)
    {
        DirectoryEntry node = this;
        foreach (string name in fullPath.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
            node = node.AddChildFolder(name, ignoreChecks);
        return node;
    }

    /// <summary>
    /// Copies the folder and everything in it into the target folder.
    /// </summary>
    public override bool CopyTo(DirectoryEntry target, string newName, DeleteObjectRequest request)
    {
        DirectoryEntry copy = target.CreateSubdirectory(newName ?? DisplayName, request);
        foreach (FileSystemEntry child in GetFileSystemInfos(request))
            child.CopyTo(copy, null, request);
        return true;
    }

    /// <summary>
    /// Copies the folder under the new name, then deletes it with everything in it.
    /// </summary>
    public override void Rename(DirectoryEntry parent, string newName, DeleteObjectRequest request)
    {
        CopyTo(parent, newName, request);
        DeleteTree(request);
    }

    private void DeleteTree(DeleteObjectRequest request)
    {
        foreach (FileSystemEntry child in GetFileSystemInfos(request))
        {
            if (child is DirectoryEntry)
                ((DirectoryEntry)child).DeleteTree(request);
            else
                child.Delete(request);
        }
        Delete(request);
    }
}

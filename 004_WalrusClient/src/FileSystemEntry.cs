using System;
using TorbeRo.Client.IO;
using TorbeRo.Client.Options;
using TorbeRo.Client.Security;

/// <summary>
/// A node of a storage account's tree: the root, a bucket, a folder or a file. It is the
/// account's StorageItem, knows its parent node and its kind, and reads its access list when
/// first asked for it.
/// </summary>
public abstract class FileSystemEntry : StorageItem
{
    private ObjectType m_nodeType;
    private DirectoryEntry m_parent;
    private CloudClientACL m_acl;

    public Settings AppSettings
    {
        get { return GetStorage(); }
    }

    public void SetSettings(Settings value)
    {
        Initialize(value);
    }

    public Settings GetSettings()
    {
        return GetStorage();
    }

    public ObjectType GetNodeType()
    {
        return m_nodeType;
    }

    public void SetNodeType(ObjectType value)
    {
        m_nodeType = value;
    }

    public DirectoryEntry ParentFolder
    {
        get { return m_parent; }
        set { m_parent = value; }
    }

    public DirectoryEntry Parent
    {
        get { return m_parent; }
        set { m_parent = value; }
    }

    public DirectoryEntry ParentNode
    {
        get { return m_parent; }
    }

    public DirectoryEntry ParentDirectory
    {
        get { return m_parent; }
    }

    public FileSystemEntry GetParent()
    {
        return m_parent;
    }

    public abstract string DisplayName { get; }

    public virtual string Name
    {
        get { return DisplayName; }
    }

    public abstract string FullName { get; }

    public string Key
    {
        get { return FullName; }
    }

    public string BaseName { get; set; }

    public virtual DateTime LastModified { get; set; }

    public abstract bool Exists { get; }

    /// <summary>
    /// The access list, read (InitializeACL) when first asked for.
    /// </summary>
    public CloudClientACL AppACL
    {
        get
        {
            if (m_acl == null)
                InitializeACL();
            return m_acl;
        }
        set { m_acl = value; }
    }

    protected abstract void InitializeACL();

    public virtual CloudClientACL GetAclOrDefault()
    {
        return AppACL;
    }

    public virtual void Refresh()
    {
        AppACL = null;
    }

    public abstract void Delete(DeleteObjectRequest request);

    public void Delete()
    {
        Delete(null);
    }

    /// <summary>
    /// Copies this node into the folder, under the new name or its own.
    /// </summary>
    public abstract bool CopyTo(DirectoryEntry target, string newName, DeleteObjectRequest request);

    public virtual void Rename(string newName, DeleteObjectRequest request)
    {
        Rename(ParentNode, newName, request);
    }

    /// <summary>
    /// Renames by copying this node into the folder under the new name, then deleting it.
    /// </summary>
    public virtual void Rename(DirectoryEntry parent, string newName, DeleteObjectRequest request)
    {
        CopyTo(parent, newName, request);
        Delete(request);
    }
}

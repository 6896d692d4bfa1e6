using System;
using System.IO;
using TorbeRo.Client.IO;
using TorbeRo.Client.Options;

/// <summary>
/// A file, folder or container of an account; knows the settings of the account it belongs to.
/// The kinds of storage override the reading, writing and deleting they support.
/// </summary>
// ReSharper disable once CheckNamespace
public class StorageItem
{
    private Settings m_storage;

    public void Initialize(Settings storage)
    {
        m_storage = storage;
    }

    public Settings GetStorage()
    {
        return m_storage;
    }

    public string Name { get; set; }

    /// <summary>
    /// Where the item is in its account: a local path, or bucket and key for object storage.
    /// </summary>
    public string Path { get; set; }

    public ObjectType ItemType { get; set; }

    public long Size { get; set; }

    public DateTime TimeStamp { get; set; }

    /// <summary>
    /// The folder the item was listed in; null for an account's root.
    /// </summary>
    public Bucket ParentItem { get; set; }

    /// <summary>
    /// The key inside the bucket for object storage; the path elsewhere.
    /// </summary>
    public virtual string Key
    {
        get { return Path; }
    }

    /// <summary>
    /// The account name and the path, which names the item among all accounts.
    /// </summary>
    public string PathName
    {
        get { return (m_storage == null ? string.Empty : m_storage.Name) + ":" + Path; }
    }

    public virtual bool Exists
    {
        get { throw new NotSupportedException(NotSupported("exists")); }
    }

    public virtual Stream GetFileStream(SyncContext sync)
    {
        throw new NotSupportedException(NotSupported("read"));
    }

    /// <summary>
    /// Writes the stream as this item's content, replacing what was there.
    /// </summary>
    public virtual void PutFileStream(Stream stream, long length, DateTime modifyDate, DeleteResourceOptions eventSync)
    {
        throw new NotSupportedException(NotSupported("write"));
    }

    public virtual void Delete(DeleteResourceOptions eventSync)
    {
        throw new NotSupportedException(NotSupported("delete"));
    }

    /// <summary>
    /// Who may do what with the item, as the storage keeps it.
    /// </summary>
    public virtual TorbeRo.Client.Security.CloudClientACL GetACL()
    {
        throw new NotSupportedException(NotSupported("read the access list of"));
    }

    /// <summary>
    /// True when the item can be deleted: anything but an account's root.
    /// </summary>
    public virtual bool CanDelete()
    {
        return ItemType != ObjectType.Root;
    }

    public virtual void Rename(string newName, DeleteResourceOptions eventSync)
    {
        throw new NotSupportedException(NotSupported("rename"));
    }

    protected string NotSupported(string action)
    {
        return string.Format("{0} cannot {1} {2}", GetType().Name, action, Path);
    }

    public override string ToString()
    {
        return Name;
    }
}

using System.Collections.Generic;
using TorbeRo.Client.IO;

/// <summary>
/// An item that holds others: an account's root, a bucket or a folder. A pane shows one at a time
/// and a tab keeps the one each side showed.
/// </summary>
// ReSharper disable once CheckNamespace
public class Bucket : StorageItem, IStorageFolder
{
    /// <summary>
    /// Names starting with a dot are hidden, as on the local disk.
    /// </summary>
    public bool IsHiddenObject()
    {
        return Name != null && Name.StartsWith(".");
    }

    /// <summary>
    /// Forgets what the folder keeps of its items, so that they are read again; a kind of storage
    /// that keeps nothing has nothing to forget.
    /// </summary>
    public virtual void FlushCache()
    {
    }

    /// <summary>
    /// Names one level of object storage: the account's root when there is no container, the
    /// container itself when the folder key is empty, else the folder the key ends in.
    /// </summary>
    protected void SetLevel(string accountName, string container, string folderKey, ObjectType containerType, ObjectType folderType)
    {
        if (container.Length == 0)
        {
            ItemType = ObjectType.Root;
            Name = accountName;
            Path = string.Empty;
        }
        else if (folderKey.Length == 0)
        {
            ItemType = containerType;
            Name = container;
            Path = container;
        }
        else
        {
            ItemType = folderType;
            Name = folderKey.Substring(folderKey.LastIndexOf('/') + 1);
            Path = container + "/" + folderKey;
        }
    }

    public virtual List<StorageItem> GetItems()
    {
        throw new System.NotSupportedException(NotSupported("list"));
    }

    public virtual Bucket CreateFolder(string name)
    {
        throw new System.NotSupportedException(NotSupported("create a folder in"));
    }

    public virtual StorageItem CreateItem(string name)
    {
        throw new System.NotSupportedException(NotSupported("create a file in"));
    }
}

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using TorbeRo.Client.IO;

/// <summary>
/// What a B2 account holds at one level: its buckets (the root), a bucket's top level, or a folder,
/// a file-name prefix ending in '/'.
/// </summary>
// ReSharper disable once CheckNamespace
public class B2Folder : Bucket
{
    private readonly B2Provider m_account;

    public B2Folder(B2Provider account, Bucket parent, string bucketId, string bucketName, string prefix)
    {
        m_account = account;
        Initialize(account.GetSettings());
        ParentItem = parent;
        BucketId = bucketId;
        BucketName = bucketName;
        FolderKey = prefix.TrimEnd('/');
        SetLevel(account.GetSettings().Name, bucketName, FolderKey, ObjectType.Bucket, ObjectType.Folder);
    }

    public string BucketId { get; private set; }

    public string BucketName { get; private set; }

    public string FolderKey { get; private set; }

    public override string Key
    {
        get { return FolderKey; }
    }

    private string Prefix
    {
        get { return FolderKey.Length == 0 ? string.Empty : FolderKey + "/"; }
    }

    public override bool Exists
    {
        get { return ItemType == ObjectType.Root || ItemType == ObjectType.Bucket || Files(Prefix, null).Any(); }
    }

    public override List<StorageItem> GetItems()
    {
        var items = new List<StorageItem>();
        if (ItemType == ObjectType.Root)
        {
            foreach (Dictionary<string, object> bucket in (object[])m_account.Call("b2_list_buckets", new Dictionary<string, object> { { "accountId", m_account.AccountId } })["buckets"])
                items.Add(new B2Folder(m_account, this, (string)bucket["bucketId"], (string)bucket["bucketName"], string.Empty));
            return items;
        }
        foreach (Dictionary<string, object> file in Files(Prefix, "/"))
        {
            var name = (string)file["fileName"];
            if ((string)file["action"] == "folder")
                items.Add(new B2Folder(m_account, this, BucketId, BucketName, name));
            else if (!name.EndsWith("/" + B2FileItem.FolderMarker) && name != B2FileItem.FolderMarker)
                items.Add(new B2FileItem(m_account, this, BucketId, BucketName, name) { Size = Convert.ToInt64(file["contentLength"]), TimeStamp = B2FileItem.Time(file["uploadTimestamp"]) });
        }
        return items;
    }

    /// <summary>
    /// The files under the prefix, all pages of the listing; with the delimiter, the folders one
    /// level down stand for what they hold.
    /// </summary>
    internal IEnumerable<Dictionary<string, object>> Files(string prefix, string delimiter)
    {
        var arguments = new Dictionary<string, object> { { "bucketId", BucketId }, { "prefix", prefix }, { "maxFileCount", 1000 } };
        if (delimiter != null)
            arguments["delimiter"] = delimiter;
        do
        {
            Dictionary<string, object> page = m_account.Call("b2_list_file_names", arguments);
            foreach (Dictionary<string, object> file in (object[])page["files"])
                yield return file;
            arguments["startFileName"] = page.ContainsKey("nextFileName") ? page["nextFileName"] : null;
        }
        while (arguments["startFileName"] != null);
    }

    /// <summary>
    /// A bucket at the root; elsewhere the empty file that marks a folder.
    /// </summary>
    public override Bucket CreateFolder(string name)
    {
        if (ItemType == ObjectType.Root)
        {
            Dictionary<string, object> bucket = m_account.Call("b2_create_bucket", new Dictionary<string, object> { { "accountId", m_account.AccountId }, { "bucketName", name }, { "bucketType", "allPrivate" } });
            return new B2Folder(m_account, this, (string)bucket["bucketId"], name, string.Empty);
        }
        new B2FileItem(m_account, this, BucketId, BucketName, Prefix + name + "/" + B2FileItem.FolderMarker).PutFileStream(new MemoryStream(), 0, DateTime.UtcNow, null);
        return new B2Folder(m_account, this, BucketId, BucketName, Prefix + name);
    }

    public override StorageItem CreateItem(string name)
    {
        return new B2FileItem(m_account, this, BucketId, BucketName, Prefix + name);
    }

    /// <summary>
    /// Deletes every file under the folder, and the bucket itself when this is one.
    /// </summary>
    public override void Delete(DeleteResourceOptions eventSync)
    {
        foreach (Dictionary<string, object> file in Files(Prefix, null).ToList())
            m_account.Call("b2_delete_file_version", new Dictionary<string, object> { { "fileName", file["fileName"] }, { "fileId", file["fileId"] } });
        if (ItemType == ObjectType.Bucket)
            m_account.Call("b2_delete_bucket", new Dictionary<string, object> { { "accountId", m_account.AccountId }, { "bucketId", BucketId } });
    }
}

using System.Collections.Generic;
using Amazon.S3.Model;
using TorbeRo.Client.IO;

/// <summary>
/// What an S3 account holds at one level: its buckets (the root), a bucket's top level, or a
/// folder, which is a key prefix ending in '/'.
/// </summary>
// ReSharper disable once CheckNamespace
public class S3Folder : AccountContext
{
    protected readonly CloudSession m_session;

    public S3Folder(CloudSession session, Bucket parent, string bucketName, string key)
    {
        m_session = session;
        Initialize(session.GetSettings());
        ParentItem = parent;
        BucketName = bucketName;
        FolderKey = key.TrimEnd('/');
        SetLevel(session.GetSettings().Name, bucketName, FolderKey, ObjectType.Bucket, ObjectType.Folder);
    }

    public override CloudSession GetConnection()
    {
        return m_session;
    }

    public string BucketName { get; private set; }

    /// <summary>
    /// The folder's key without the closing '/'; empty for a bucket and the root.
    /// </summary>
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
        get
        {
            if (ItemType == ObjectType.Root)
                return true;
            try
            {
                ListObjectsV2Response response = m_session.Client.ListObjectsV2(new ListObjectsV2Request { BucketName = BucketName, Prefix = Prefix, MaxKeys = 1 });
                return ItemType == ObjectType.Bucket || response.KeyCount > 0;
            }
            catch (Amazon.S3.AmazonS3Exception ex)
            {
                if (ex.StatusCode == System.Net.HttpStatusCode.NotFound)
                    return false;
                throw;
            }
        }
    }

    public override List<StorageItem> GetItems()
    {
        var items = new List<StorageItem>();
        if (ItemType == ObjectType.Root)
        {
            foreach (S3Bucket bucket in m_session.Client.ListBuckets().Buckets)
                items.Add(new BucketItem2(m_session, this, bucket.BucketName) { TimeStamp = bucket.CreationDate.ToUniversalTime() });
            return items;
        }
        var request = new ListObjectsV2Request { BucketName = BucketName, Prefix = Prefix, Delimiter = "/" };
        ListObjectsV2Response response;
        do
        {
            response = m_session.Client.ListObjectsV2(request);
            foreach (string prefix in response.CommonPrefixes)
                items.Add(new S3Folder(m_session, this, BucketName, prefix));
            foreach (S3Object entry in response.S3Objects)
            {
                // The empty object that marks a folder is the folder itself, not a file in it.
                if (entry.Key == Prefix)
                    continue;
                items.Add(new S3FileItem(m_session, this, BucketName, entry.Key) { Size = entry.Size, TimeStamp = entry.LastModified.ToUniversalTime() });
            }
            request.ContinuationToken = response.NextContinuationToken;
        }
        while (response.IsTruncated);
        return items;
    }

    /// <summary>
    /// A bucket at the root; elsewhere the empty object that marks a folder.
    /// </summary>
    public override Bucket CreateFolder(string name)
    {
        if (ItemType == ObjectType.Root)
        {
            m_session.Client.PutBucket(name);
            return new BucketItem2(m_session, this, name);
        }
        m_session.Client.PutObject(new PutObjectRequest { BucketName = BucketName, Key = Prefix + name + "/", ContentBody = string.Empty });
        return new S3Folder(m_session, this, BucketName, Prefix + name);
    }

    public override StorageItem CreateItem(string name)
    {
        return new S3FileItem(m_session, this, BucketName, Prefix + name);
    }

    /// <summary>
    /// Deletes every object under the folder, and the bucket itself when this is one.
    /// </summary>
    public override void Delete(DeleteResourceOptions eventSync)
    {
        foreach (string key in ListAllKeys())
            m_session.Client.DeleteObject(BucketName, key);
        if (ItemType == ObjectType.Bucket)
            m_session.Client.DeleteBucket(BucketName);
    }

    /// <summary>
    /// Objects have fixed keys, so every object under the folder is copied to the new prefix and
    /// then deleted. Buckets cannot be renamed.
    /// </summary>
    public override void Rename(string newName, DeleteResourceOptions eventSync)
    {
        if (ItemType != ObjectType.Folder)
            throw new System.NotSupportedException(NotSupported("rename"));
        string parent = FolderKey.Substring(0, FolderKey.Length - Name.Length);
        foreach (string key in ListAllKeys())
        {
            m_session.Client.CopyObject(BucketName, key, BucketName, parent + newName + key.Substring(FolderKey.Length));
            m_session.Client.DeleteObject(BucketName, key);
        }
    }

    private List<string> ListAllKeys()
    {
        var keys = new List<string>();
        var request = new ListObjectsV2Request { BucketName = BucketName, Prefix = Prefix };
        ListObjectsV2Response response;
        do
        {
            response = m_session.Client.ListObjectsV2(request);
            foreach (S3Object entry in response.S3Objects)
                keys.Add(entry.Key);
            request.ContinuationToken = response.NextContinuationToken;
        }
        while (response.IsTruncated);
        return keys;
    }
}

using System;
using System.Collections.Generic;
using System.IO;
using TorbeRo.Client.Options;

/// <summary>
/// A file of a Walrus bucket: the object under a key, with its size, time and, when listed with
/// versions, the entries listed under the same key. Reading and writing it go through the
/// account's client, chunked, compressed and encrypted as the options say.
/// </summary>
public class BlobFile : ChunkTarget
{
    private readonly string m_bucketName;
    private readonly string m_key;
    private readonly string m_md5;
    private readonly string m_uploadId;
    private readonly bool m_isPublic;
    private bool m_isArchived;
    private readonly List<FileSystemEntry> m_entries = new List<FileSystemEntry>();

    public BlobFile()
    {
    }

    public BlobFile(Settings settings, DirectoryEntry parent, string bucketName, string key, long size, DateTime modified)
    {
        SetSettings(settings);
        ParentFolder = parent;
        m_bucketName = bucketName;
        m_key = key;
        Size = size;
        LastModified = modified;
    }

    public BlobFile(Settings settings, DirectoryEntry parent, string bucketName, string key, long size, DateTime modified, string md5, string uploadId, int isDirectory, bool isPublic, bool isArchived)
        : this(settings, parent, bucketName, key, size, modified)
    {
        m_md5 = md5;
        m_uploadId = uploadId;
        m_isPublic = isPublic;
        m_isArchived = isArchived;
    }

    public virtual bool IsChunked
    {
        get { return false; }
    }

    public override string DisplayName
    {
        get { return m_key == null ? null : m_key.Substring(m_key.LastIndexOf('/') + 1); }
    }

    public override string FullName
    {
        get { return m_key; }
    }

    public override bool Exists
    {
        get { return RequestFactory.CreateClient(AppSettings).IsStorageObjectExists(m_bucketName, m_key); }
    }

    public WalrusFolder GetParentFolder()
    {
        return ParentFolder as WalrusFolder;
    }

    /// <summary>
    /// Marks the object as kept in an archive storage class.
    /// </summary>
    public void SetStorageType(bool isArchived)
    {
        m_isArchived = isArchived;
    }

    /// <summary>
    /// Keeps the entries listed under this key (its versions).
    /// </summary>
    public void AddRange(List<FileSystemEntry> entries)
    {
        m_entries.AddRange(entries);
    }

    protected override void InitializeACL()
    {
        AppACL = new FolderAcl(AppSettings, m_bucketName, m_key);
    }

    public override void Delete(DeleteObjectRequest request)
    {
        RequestFactory.CreateClient(AppSettings).DeleteObject(m_bucketName, m_key, null);
    }

    public override Stream GetFileStream(ProgressCallback progress)
    {
        ChunkStore client = RequestFactory.CreateClient(AppSettings);
        return client.VersioningGetObject(m_bucketName, m_key, null, false, client.EncryptionSetting.Password, progress);
    }

    public override void Write(Stream content, long length, ProgressCallback progress)
    {
        RequestFactory.CreateClient(AppSettings).SaveObject(m_bucketName, m_key, new ChunkMetadata(), content, length, progress);
    }
}

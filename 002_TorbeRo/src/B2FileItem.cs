using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using TorbeRo.Client.IO;

/// <summary>
/// A file of a B2 bucket.
/// </summary>
// ReSharper disable once CheckNamespace
public class B2FileItem : FileItem2
{
    /// <summary>
    /// The empty file B2 keeps in a folder that has nothing else.
    /// </summary>
    internal const string FolderMarker = ".bzEmpty";

    private readonly B2Provider m_account;
    private readonly string m_bucketId;
    private readonly string m_fileName;

    public B2FileItem(B2Provider account, Bucket parent, string bucketId, string bucketName, string fileName)
    {
        m_account = account;
        m_bucketId = bucketId;
        m_fileName = fileName;
        Initialize(account.GetSettings());
        ParentItem = parent;
        BucketName = bucketName;
        ItemType = ObjectType.File;
        Name = fileName.Substring(fileName.LastIndexOf('/') + 1);
        Path = bucketName + "/" + fileName;
    }

    public string BucketName { get; private set; }

    public override string Key
    {
        get { return m_fileName; }
    }

    /// <summary>
    /// The listing entry of this file, null when the bucket has none of its name.
    /// </summary>
    private Dictionary<string, object> Entry()
    {
        Dictionary<string, object> page = m_account.Call("b2_list_file_names", new Dictionary<string, object> { { "bucketId", m_bucketId }, { "startFileName", m_fileName }, { "maxFileCount", 1 } });
        return ((object[])page["files"]).Cast<Dictionary<string, object>>().FirstOrDefault(f => (string)f["fileName"] == m_fileName);
    }

    public override bool Exists
    {
        get
        {
            Dictionary<string, object> entry = Entry();
            if (entry != null)
            {
                Size = Convert.ToInt64(entry["contentLength"]);
                TimeStamp = Time(entry["uploadTimestamp"]);
            }
            return entry != null;
        }
    }

    public override Stream GetFileStream(SyncContext sync)
    {
        return m_account.Download(BucketName, m_fileName).GetResponseStream();
    }

    public override void PutFileStream(Stream stream, long length, DateTime modifyDate, DeleteResourceOptions eventSync)
    {
        byte[] data = GlacierProvider.ReadAll(stream);
        Dictionary<string, object> upload = m_account.Call("b2_get_upload_url", new Dictionary<string, object> { { "bucketId", m_bucketId } });
        Dictionary<string, string> headers = B2Provider.Authorization((string)upload["authorizationToken"]);
        headers["X-Bz-File-Name"] = Uri.EscapeDataString(m_fileName).Replace("%2F", "/");
        headers["X-Bz-Content-Sha1"] = GlacierProvider.Hex(SHA1.Create().ComputeHash(data));
        RestRequest.Send("POST", (string)upload["uploadUrl"], headers, data, "b2/x-auto").Close();
        Size = data.Length;
    }

    public override void Delete(DeleteResourceOptions eventSync)
    {
        Dictionary<string, object> entry = Entry();
        if (entry != null)
            m_account.Call("b2_delete_file_version", new Dictionary<string, object> { { "fileName", m_fileName }, { "fileId", entry["fileId"] } });
    }

    internal static DateTime Time(object milliseconds)
    {
        return new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddMilliseconds(Convert.ToDouble(milliseconds));
    }
}

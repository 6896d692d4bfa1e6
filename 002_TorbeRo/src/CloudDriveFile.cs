using System;
using System.IO;
using System.Text;
using TorbeRo.Client.IO;

/// <summary>
/// A file node of an Amazon Cloud Drive; a file not yet written has no id.
/// </summary>
// ReSharper disable once CheckNamespace
public class CloudDriveFile : FileItem2
{
    private readonly AmazonCloudDriveProvider m_account;
    private readonly CloudDriveFolder m_parent;
    private string m_id;

    public CloudDriveFile(AmazonCloudDriveProvider account, CloudDriveFolder parent, string id, string path)
    {
        m_account = account;
        m_parent = parent;
        m_id = id;
        Initialize(account.GetSettings());
        ParentItem = parent;
        Path = path;
        Name = path.Substring(path.LastIndexOf('/') + 1);
        ItemType = ObjectType.File;
    }

    public override bool Exists
    {
        get { return m_id != null; }
    }

    public override Stream GetFileStream(SyncContext sync)
    {
        return m_account.Content("GET", "nodes/" + m_id + "/content", null, null).GetResponseStream();
    }

    /// <summary>
    /// Uploads the content as a new node, or over the node's content when the file exists, as a
    /// multipart form of the node's metadata and its content.
    /// </summary>
    public override void PutFileStream(Stream stream, long length, DateTime modifyDate, DeleteResourceOptions eventSync)
    {
        string boundary = Guid.NewGuid().ToString("N");
        var form = new MemoryStream();
        string metadata = new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(new { name = Name, kind = "FILE", parents = new[] { m_parent.Id } });
        byte[] head = Encoding.UTF8.GetBytes("--" + boundary + "\r\nContent-Disposition: form-data; name=\"metadata\"\r\n\r\n" + metadata + "\r\n--" + boundary
            + "\r\nContent-Disposition: form-data; name=\"content\"; filename=\"" + Name + "\"\r\nContent-Type: application/octet-stream\r\n\r\n");
        form.Write(head, 0, head.Length);
        stream.CopyTo(form);
        byte[] tail = Encoding.UTF8.GetBytes("\r\n--" + boundary + "--\r\n");
        form.Write(tail, 0, tail.Length);
        string contentType = "multipart/form-data; boundary=" + boundary;
        using (var response = m_id == null ? m_account.Content("POST", "nodes", form.ToArray(), contentType) : m_account.Content("PUT", "nodes/" + m_id + "/content", form.ToArray(), contentType))
            m_id = (string)RestRequest.ReadJson(response)["id"];
        Size = length;
    }

    /// <summary>
    /// Moves the file to the trash.
    /// </summary>
    public override void Delete(DeleteResourceOptions eventSync)
    {
        m_account.Metadata("PUT", "trash/" + m_id, null);
    }
}

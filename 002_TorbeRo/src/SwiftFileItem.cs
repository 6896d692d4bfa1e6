using System;
using System.IO;
using System.Net;
using TorbeRo.Client.IO;

/// <summary>
/// An object of a Swift container.
/// </summary>
// ReSharper disable once CheckNamespace
public class SwiftFileItem : FileItem2
{
    private readonly ContainerRegionProvider m_account;
    private readonly string m_name;

    public SwiftFileItem(ContainerRegionProvider account, Bucket parent, string container, string name)
    {
        m_account = account;
        m_name = name;
        Initialize(account.GetSettings());
        ParentItem = parent;
        Container = container;
        Region = (parent as SwiftFolder)?.Region;
        ItemType = ObjectType.File;
        Name = name.TrimEnd('/').Substring(name.TrimEnd('/').LastIndexOf('/') + 1);
        Path = container + "/" + name;
    }

    public string Container { get; private set; }

    /// <summary>
    /// The region of the object's container, as its folder has it.
    /// </summary>
    public string Region { get; private set; }

    public override string Key
    {
        get { return m_name; }
    }

    private string ObjectPath
    {
        get { return Uri.EscapeDataString(Container) + "/" + Uri.EscapeDataString(m_name).Replace("%2F", "/"); }
    }

    public override bool Exists
    {
        get
        {
            try
            {
                using (HttpWebResponse response = m_account.Send("HEAD", Region, ObjectPath, null))
                {
                    Size = response.ContentLength;
                    TimeStamp = response.LastModified.ToUniversalTime();
                }
                return true;
            }
            catch (WebException ex)
            {
                if (RestRequest.IsNotFound(ex))
                    return false;
                throw;
            }
        }
    }

    public override Stream GetFileStream(SyncContext sync)
    {
        return m_account.Send("GET", Region, ObjectPath, null).GetResponseStream();
    }

    public override void PutFileStream(Stream stream, long length, DateTime modifyDate, DeleteResourceOptions eventSync)
    {
        var data = new MemoryStream();
        stream.CopyTo(data);
        m_account.Send("PUT", Region, ObjectPath, null, data.ToArray()).Close();
        Size = data.Length;
    }

    public override void Delete(DeleteResourceOptions eventSync)
    {
        m_account.Send("DELETE", Region, ObjectPath, null).Close();
    }
}

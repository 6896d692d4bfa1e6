using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net;
using TorbeRo.Client.IO;

/// <summary>
/// What a Swift account holds at one level: its containers (the root), a container's top level, or
/// a pseudo-folder, a name prefix ending in '/'.
/// </summary>
// ReSharper disable once CheckNamespace
public class SwiftFolder : Bucket
{
    private readonly ContainerRegionProvider m_account;

    public SwiftFolder(ContainerRegionProvider account, Bucket parent, string container, string prefix)
    {
        m_account = account;
        Initialize(account.GetSettings());
        ParentItem = parent;
        Container = container;
        FolderKey = prefix.TrimEnd('/');
        Region = (parent as SwiftFolder)?.Region;
        SetLevel(account.GetSettings().Name, container, FolderKey, ObjectType.Container, ObjectType.Pseudofolder);
    }

    public string Container { get; private set; }

    public string FolderKey { get; private set; }

    /// <summary>
    /// The region the container is in, which its requests go to; null (the first region) at the
    /// root and under a container made there.
    /// </summary>
    public string Region { get; private set; }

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
            try
            {
                m_account.Send("HEAD", Region, Uri.EscapeDataString(Container), null).Close();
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

    public override List<StorageItem> GetItems()
    {
        var items = new List<StorageItem>();
        if (ItemType == ObjectType.Root)
        {
            foreach (string region in m_account.GetRegions())
                foreach (Dictionary<string, object> entry in List(region, string.Empty))
                    items.Add(new SwiftFolder(m_account, this, (string)entry["name"], string.Empty) { Region = region });
            return items;
        }
        foreach (Dictionary<string, object> entry in List(Region, Uri.EscapeDataString(Container) + "?delimiter=/&prefix=" + Uri.EscapeDataString(Prefix)))
        {
            if (entry.ContainsKey("subdir"))
            {
                items.Add(new SwiftFolder(m_account, this, Container, (string)entry["subdir"]));
                continue;
            }
            var name = (string)entry["name"];
            // The empty object that marks a folder is the folder itself, not a file in it.
            if (name == Prefix)
                continue;
            items.Add(new SwiftFileItem(m_account, this, Container, name)
            {
                Size = Convert.ToInt64(entry["bytes"]),
                TimeStamp = DateTime.Parse((string)entry["last_modified"], CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal)
            });
        }
        return items;
    }

    private object[] List(string region, string path)
    {
        string query = path.Contains("?") ? "&format=json" : "?format=json";
        using (HttpWebResponse response = m_account.Send("GET", region, path + query, null))
            return (object[])RestRequest.ReadJsonValue(response) ?? new object[0];
    }

    /// <summary>
    /// A container at the root; elsewhere the empty object that marks a folder.
    /// </summary>
    public override Bucket CreateFolder(string name)
    {
        if (ItemType == ObjectType.Root)
        {
            m_account.Send("PUT", null, Uri.EscapeDataString(name), null).Close();
            return new SwiftFolder(m_account, this, name, string.Empty);
        }
        new SwiftFileItem(m_account, this, Container, Prefix + name + "/").PutFileStream(new System.IO.MemoryStream(), 0, DateTime.UtcNow, null);
        return new SwiftFolder(m_account, this, Container, Prefix + name);
    }

    public override StorageItem CreateItem(string name)
    {
        return new SwiftFileItem(m_account, this, Container, Prefix + name);
    }

    /// <summary>
    /// Deletes every object under the folder, and the container itself when this is one.
    /// </summary>
    public override void Delete(DeleteResourceOptions eventSync)
    {
        foreach (Dictionary<string, object> entry in List(Region, Uri.EscapeDataString(Container) + "?prefix=" + Uri.EscapeDataString(Prefix)))
            new SwiftFileItem(m_account, this, Container, (string)entry["name"]).Delete(eventSync);
        if (ItemType == ObjectType.Container)
            m_account.Send("DELETE", Region, Uri.EscapeDataString(Container), null).Close();
    }
}

using System.Collections.Generic;
using System.Globalization;
using TorbeRo.Client.IO;

/// <summary>
/// A folder node of an Amazon Cloud Drive, or with an empty path the drive's root.
/// </summary>
// ReSharper disable once CheckNamespace
public class CloudDriveFolder : Bucket
{
    private readonly AmazonCloudDriveProvider m_account;

    public CloudDriveFolder(AmazonCloudDriveProvider account, Bucket parent, string id, string path)
    {
        m_account = account;
        Id = id;
        Initialize(account.GetSettings());
        ParentItem = parent;
        Path = path;
        Name = path.Length == 0 ? account.GetSettings().Name : path.Substring(path.LastIndexOf('/') + 1);
        ItemType = path.Length == 0 ? ObjectType.Root : ObjectType.Folder;
    }

    public string Id { get; private set; }

    private string Child(string name)
    {
        return Path.Length == 0 ? name : Path + "/" + name;
    }

    public override bool Exists
    {
        get { return true; }
    }

    public override List<StorageItem> GetItems()
    {
        var items = new List<StorageItem>();
        foreach (Dictionary<string, object> node in (object[])m_account.Metadata("GET", "nodes/" + Id + "/children", null)["data"])
            items.Add(Item(node));
        return items;
    }

    private StorageItem Item(Dictionary<string, object> node)
    {
        var name = (string)node["name"];
        StorageItem item = (string)node["kind"] == "FOLDER"
            ? (StorageItem)new CloudDriveFolder(m_account, this, (string)node["id"], Child(name))
            : new CloudDriveFile(m_account, this, (string)node["id"], Child(name));
        object properties;
        if (node.TryGetValue("contentProperties", out properties))
            item.Size = System.Convert.ToInt64(((Dictionary<string, object>)properties)["size"]);
        item.TimeStamp = System.DateTime.Parse((string)node["modifiedDate"], CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal);
        return item;
    }

    public override Bucket CreateFolder(string name)
    {
        var node = new Dictionary<string, object> { { "name", name }, { "kind", "FOLDER" }, { "parents", new[] { Id } } };
        return (Bucket)Item(m_account.Metadata("POST", "nodes", node));
    }

    /// <summary>
    /// The file of that name in the folder, existing or not.
    /// </summary>
    public override StorageItem CreateItem(string name)
    {
        return GetItems().Find(i => i.Name == name && i is CloudDriveFile) ?? new CloudDriveFile(m_account, this, null, Child(name));
    }

    /// <summary>
    /// Moves the folder to the trash.
    /// </summary>
    public override void Delete(DeleteResourceOptions eventSync)
    {
        m_account.Metadata("PUT", "trash/" + Id, null);
    }
}

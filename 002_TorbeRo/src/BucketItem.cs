using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using TorbeRo.Client.IO;
using TorbeRo.Explorer.Console.Properties;

/// <summary>
/// A vault of an archive account, or with no name the account's root, which lists the vaults. A
/// vault's archives are those of its latest inventory; when it has none, listing asks the service
/// for one.
/// </summary>
// ReSharper disable once CheckNamespace
public class BucketItem : Bucket
{
    private readonly GlacierProvider m_account;
    private DateTime? m_lastInventory;

    public BucketItem(GlacierProvider account, Bucket parent, string vault)
    {
        m_account = account;
        Initialize(account.GetSettings());
        ParentItem = parent;
        Name = vault.Length == 0 ? account.GetSettings().Name : vault;
        Path = vault;
        ItemType = vault.Length == 0 ? ObjectType.Root : ObjectType.Bucket;
    }

    /// <summary>
    /// When the archives listed were taken stock of; null before the first inventory.
    /// </summary>
    public DateTime? LastTimeInventory()
    {
        return m_lastInventory;
    }

    /// <summary>
    /// The bytes the vault holds.
    /// </summary>
    /// <summary>
    /// The storage the vault takes, as its size is sorted.
    /// </summary>
    public long UsageSize
    {
        get { return Size; }
    }

    public long TotalSize()
    {
        return Size;
    }

    public override bool Exists
    {
        get { return ItemType == ObjectType.Root || m_account.ConnectedBucket.GetItems().Any(v => v.Name == Name); }
    }

    public override List<StorageItem> GetItems()
    {
        var items = new List<StorageItem>();
        if (ItemType == ObjectType.Root)
        {
            foreach (Dictionary<string, object> vault in (object[])m_account.Json("GET", "vaults", null)["VaultList"])
            {
                var item = new BucketItem(m_account, this, (string)vault["VaultName"]) { Size = Convert.ToInt64(vault["SizeInBytes"]), TimeStamp = Date(vault["CreationDate"]) };
                items.Add(item);
            }
            return items;
        }
        var jobs = ((object[])m_account.Json("GET", "vaults/" + Path + "/jobs", null)["JobList"]).Cast<Dictionary<string, object>>()
            .Where(j => (string)j["Action"] == "InventoryRetrieval").ToList();
        Dictionary<string, object> done = jobs.Where(j => (string)j["StatusCode"] == "Succeeded").OrderBy(j => Date(j["CompletionDate"])).LastOrDefault();
        if (done == null)
        {
            if (!jobs.Any(j => (string)j["StatusCode"] == "InProgress"))
                m_account.Json("POST", "vaults/" + Path + "/jobs", new Dictionary<string, object> { { "Type", "inventory-retrieval" }, { "Tier", "Expedited" } });
            return items;
        }
        Dictionary<string, object> inventory = m_account.Json("GET", "vaults/" + Path + "/jobs/" + done["JobId"] + "/output", null);
        m_lastInventory = Date(inventory["InventoryDate"]);
        foreach (Dictionary<string, object> archive in (object[])inventory["ArchiveList"])
        {
            items.Add(new GlacierArchive(m_account, this, (string)archive["ArchiveId"], (string)archive["ArchiveDescription"])
            {
                Size = Convert.ToInt64(archive["Size"]),
                TimeStamp = Date(archive["CreationDate"])
            });
        }
        return items;
    }

    /// <summary>
    /// A vault at the root; vaults hold no folders.
    /// </summary>
    public override Bucket CreateFolder(string name)
    {
        if (ItemType != ObjectType.Root)
            throw new NotSupportedException(NotSupported("create a folder in"));
        m_account.Send("PUT", "vaults/" + name, null, null).Close();
        return new BucketItem(m_account, this, name);
    }

    /// <summary>
    /// A new archive described by the name; it gets its id once written.
    /// </summary>
    public override StorageItem CreateItem(string name)
    {
        return new GlacierArchive(m_account, this, null, name);
    }

    public override void Delete(DeleteResourceOptions eventSync)
    {
        m_account.Send("DELETE", "vaults/" + Path, null, null).Close();
    }

    internal static DateTime Date(object value)
    {
        return DateTime.Parse((string)value, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal);
    }
}

using System.Collections.Generic;
using Renci.SshNet.Sftp;
using TorbeRo.Client.IO;

/// <summary>
/// A folder of an SFTP server, or with an empty path the user's home folder.
/// </summary>
// ReSharper disable once CheckNamespace
public class SftpFolder : Bucket
{
    private readonly SftpProvider m_account;

    public SftpFolder(SftpProvider account, Bucket parent, string path)
    {
        m_account = account;
        Initialize(account.GetSettings());
        ParentItem = parent;
        Path = path.Trim('/');
        Name = Path.Length == 0 ? account.GetSettings().Name : Path.Substring(Path.LastIndexOf('/') + 1);
        ItemType = Path.Length == 0 ? ObjectType.Root : ObjectType.Folder;
    }

    private string Child(string name)
    {
        return Path.Length == 0 ? name : Path + "/" + name;
    }

    public override bool Exists
    {
        get { return Path.Length == 0 || m_account.Client.Exists(Path); }
    }

    public override List<StorageItem> GetItems()
    {
        var items = new List<StorageItem>();
        foreach (SftpFile entry in m_account.Client.ListDirectory(Path.Length == 0 ? "." : Path))
        {
            if (entry.Name == "." || entry.Name == "..")
                continue;
            StorageItem item = entry.IsDirectory
                ? (StorageItem)new SftpFolder(m_account, this, Child(entry.Name))
                : new SftpFileItem(m_account, this, Child(entry.Name)) { Size = entry.Length };
            item.TimeStamp = entry.LastWriteTimeUtc;
            items.Add(item);
        }
        return items;
    }

    public override Bucket CreateFolder(string name)
    {
        m_account.Client.CreateDirectory(Child(name));
        return new SftpFolder(m_account, this, Child(name));
    }

    public override StorageItem CreateItem(string name)
    {
        return new SftpFileItem(m_account, this, Child(name));
    }

    /// <summary>
    /// Deletes what the folder holds, then the folder.
    /// </summary>
    public override void Delete(DeleteResourceOptions eventSync)
    {
        foreach (StorageItem item in GetItems())
            item.Delete(eventSync);
        m_account.Client.DeleteDirectory(Path);
    }

    public override void Rename(string newName, DeleteResourceOptions eventSync)
    {
        m_account.Client.RenameFile(Path, Path.Substring(0, Path.Length - Name.Length) + newName);
    }
}

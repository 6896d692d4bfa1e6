using System;
using System.Collections.Generic;
using System.IO;
using TorbeRo.Client.IO;
using TorbeRo.Client.Options;

/// <summary>
/// A folder on the local disk; the empty path stands for the computer and lists its drives.
/// </summary>
// ReSharper disable once CheckNamespace
public class LocalFolder : Bucket
{
    public LocalFolder(Settings settings, Bucket parent, string path)
    {
        Initialize(settings);
        ParentItem = parent;
        Path = path;
        if (string.IsNullOrEmpty(path))
        {
            ItemType = ObjectType.Root;
            Name = settings.Name;
            return;
        }
        var info = new DirectoryInfo(path);
        ItemType = ObjectType.Folder;
        Name = info.Parent == null ? path : info.Name;
        if (info.Exists)
            TimeStamp = info.LastWriteTimeUtc;
    }

    public override bool Exists
    {
        get { return ItemType == ObjectType.Root || Directory.Exists(Path); }
    }

    public override List<StorageItem> GetItems()
    {
        var items = new List<StorageItem>();
        if (ItemType == ObjectType.Root)
        {
            foreach (string drive in Environment.GetLogicalDrives())
                items.Add(new LocalFolder(GetStorage(), this, drive));
            return items;
        }
        foreach (string folder in Directory.GetDirectories(Path))
            items.Add(new LocalFolder(GetStorage(), this, folder));
        foreach (string file in Directory.GetFiles(Path))
            items.Add(new IShellItem(GetStorage(), this, file));
        return items;
    }

    public override Bucket CreateFolder(string name)
    {
        string path = System.IO.Path.Combine(Path, name);
        Directory.CreateDirectory(path);
        return new LocalFolder(GetStorage(), this, path);
    }

    public override StorageItem CreateItem(string name)
    {
        return new IShellItem(GetStorage(), this, System.IO.Path.Combine(Path, name));
    }

    public override void Delete(DeleteResourceOptions eventSync)
    {
        Directory.Delete(Path, true);
    }

    public override void Rename(string newName, DeleteResourceOptions eventSync)
    {
        Directory.Move(Path, System.IO.Path.Combine(System.IO.Path.GetDirectoryName(Path), newName));
    }
}

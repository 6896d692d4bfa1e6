using System;
using System.IO;
using TorbeRo.Client.IO;
using TorbeRo.Client.Options;

/// <summary>
/// A file on the local disk.
/// </summary>
// ReSharper disable once CheckNamespace
public class IShellItem : FileItem2
{
    public IShellItem(Settings settings, Bucket parent, string path)
    {
        Initialize(settings);
        ParentItem = parent;
        Path = path;
        Name = System.IO.Path.GetFileName(path);
        ItemType = ObjectType.File;
        var info = new FileInfo(path);
        if (info.Exists)
        {
            Size = info.Length;
            TimeStamp = info.LastWriteTimeUtc;
        }
    }

    public override bool Exists
    {
        get { return File.Exists(Path); }
    }

    public override Stream GetFileStream(SyncContext sync)
    {
        return File.OpenRead(Path);
    }

    public override void PutFileStream(Stream stream, long length, DateTime modifyDate, DeleteResourceOptions eventSync)
    {
        using (FileStream file = File.Create(Path))
        {
            stream.CopyTo(file);
        }
        if (modifyDate != DateTime.MinValue)
            File.SetLastWriteTimeUtc(Path, modifyDate);
        Size = length;
        TimeStamp = modifyDate;
    }

    public override void Delete(DeleteResourceOptions eventSync)
    {
        File.Delete(Path);
    }

    public override void Rename(string newName, DeleteResourceOptions eventSync)
    {
        File.Move(Path, System.IO.Path.Combine(System.IO.Path.GetDirectoryName(Path), newName));
    }
}

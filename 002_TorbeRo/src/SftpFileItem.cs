using System;
using System.IO;
using TorbeRo.Client.IO;

/// <summary>
/// A file of an SFTP server.
/// </summary>
// ReSharper disable once CheckNamespace
public class SftpFileItem : FileItem2
{
    private readonly SftpProvider m_account;

    public SftpFileItem(SftpProvider account, Bucket parent, string path)
    {
        m_account = account;
        Initialize(account.GetSettings());
        ParentItem = parent;
        Path = path.Trim('/');
        Name = Path.Substring(Path.LastIndexOf('/') + 1);
        ItemType = ObjectType.File;
    }

    public override bool Exists
    {
        get { return m_account.Client.Exists(Path); }
    }

    public override Stream GetFileStream(SyncContext sync)
    {
        return m_account.Client.OpenRead(Path);
    }

    public override void PutFileStream(Stream stream, long length, DateTime modifyDate, DeleteResourceOptions eventSync)
    {
        m_account.Client.UploadFile(stream, Path, true);
        Size = length;
    }

    public override void Delete(DeleteResourceOptions eventSync)
    {
        m_account.Client.DeleteFile(Path);
    }

    public override void Rename(string newName, DeleteResourceOptions eventSync)
    {
        m_account.Client.RenameFile(Path, Path.Substring(0, Path.Length - Name.Length) + newName);
    }
}

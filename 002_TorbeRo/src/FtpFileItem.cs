using System;
using System.IO;
using System.Net;
using TorbeRo.Client.IO;

/// <summary>
/// A file of an FTP server.
/// </summary>
// ReSharper disable once CheckNamespace
public class FtpFileItem : FileItem2
{
    private readonly FtpProvider m_account;

    public FtpFileItem(FtpProvider account, Bucket parent, string path)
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
        get
        {
            try
            {
                using (WebResponse response = m_account.Request(WebRequestMethods.Ftp.GetFileSize, Path).GetResponse())
                    Size = response.ContentLength;
                return true;
            }
            catch (WebException ex)
            {
                if (ex.Response is FtpWebResponse && ((FtpWebResponse)ex.Response).StatusCode == FtpStatusCode.ActionNotTakenFileUnavailable)
                    return false;
                throw;
            }
        }
    }

    public override Stream GetFileStream(SyncContext sync)
    {
        return m_account.Request(WebRequestMethods.Ftp.DownloadFile, Path).GetResponse().GetResponseStream();
    }

    public override void PutFileStream(Stream stream, long length, DateTime modifyDate, DeleteResourceOptions eventSync)
    {
        FtpWebRequest request = m_account.Request(WebRequestMethods.Ftp.UploadFile, Path);
        using (Stream target = request.GetRequestStream())
            stream.CopyTo(target);
        request.GetResponse().Close();
        Size = length;
    }

    public override void Delete(DeleteResourceOptions eventSync)
    {
        m_account.Run(WebRequestMethods.Ftp.DeleteFile, Path);
    }

    public override void Rename(string newName, DeleteResourceOptions eventSync)
    {
        FtpWebRequest request = m_account.Request(WebRequestMethods.Ftp.Rename, Path);
        request.RenameTo = newName;
        request.GetResponse().Close();
    }
}

using System;
using System.Net;
using TorbeRo.Base;
using TorbeRo.Client.Options;

/// <summary>
/// An FTP server account, through the .NET framework's FTP client; its items are the server's
/// folders and files by their path from the root.
/// </summary>
// ReSharper disable once CheckNamespace
public class FtpProvider : CloudAccount
{
    private FtpFolder m_root;

    public FtpProvider(FtpSettings settings)
        : base(settings)
    {
    }

    public override Bucket ConnectedBucket
    {
        get { return m_root ?? (m_root = new FtpFolder(this, null, string.Empty)); }
    }

    /// <summary>
    /// A path from the root, as "folder/file"; a file when the server knows its size, else a folder.
    /// </summary>
    public override StorageItem FindItem(string path)
    {
        if (string.IsNullOrEmpty(path))
            return ConnectedBucket;
        var file = new FtpFileItem(this, null, path);
        return file.Exists ? (StorageItem)file : new FtpFolder(this, null, path);
    }

    /// <summary>
    /// A request of the method for the path, signed in as the account's user (anonymous when it
    /// has none).
    /// </summary>
    internal FtpWebRequest Request(string method, string path)
    {
        var settings = (FtpSettings)GetSettings();
        var request = (FtpWebRequest)WebRequest.Create(new UriBuilder("ftp", settings.Host, settings.Port, "/" + path).Uri);
        request.Method = method;
        // An HTTP proxy carries no FTP commands but downloads.
        request.Proxy = null;
        request.Credentials = string.IsNullOrEmpty(settings.UserName)
            ? new NetworkCredential("anonymous", "anonymous@")
            : new NetworkCredential(settings.UserName, settings.Password);
        return request;
    }

    internal void Run(string method, string path)
    {
        Request(method, path).GetResponse().Close();
    }
}

using Renci.SshNet;
using TorbeRo.Base;
using TorbeRo.Client.Options;

/// <summary>
/// An SFTP server account, through SSH.NET: signed in with the private key file when the account
/// names one, else with the password. Its items are the folders and files under the user's home
/// folder, by their path from there.
/// </summary>
// ReSharper disable once CheckNamespace
public class SftpProvider : CloudAccount
{
    private SftpClient m_client;
    private SftpFolder m_root;

    public SftpProvider(SFTPSettings settings)
        : base(settings)
    {
    }

    /// <summary>
    /// The connected client the account's items share.
    /// </summary>
    internal SftpClient Client
    {
        get
        {
            if (m_client == null || !m_client.IsConnected)
            {
                var settings = (SFTPSettings)GetSettings();
                m_client = string.IsNullOrEmpty(settings.PrivateKeyFile)
                    ? new SftpClient(settings.Host, settings.Port, settings.UserName, settings.Password)
                    : new SftpClient(settings.Host, settings.Port, settings.UserName, new PrivateKeyFile(settings.PrivateKeyFile));
                m_client.Connect();
            }
            return m_client;
        }
    }

    public override Bucket ConnectedBucket
    {
        get { return m_root ?? (m_root = new SftpFolder(this, null, string.Empty)); }
    }

    /// <summary>
    /// A path from the home folder, as "folder/file".
    /// </summary>
    public override StorageItem FindItem(string path)
    {
        if (string.IsNullOrEmpty(path))
            return ConnectedBucket;
        if (!Client.Exists(path))
            return null;
        return Client.Get(path).IsDirectory ? (StorageItem)new SftpFolder(this, null, path) : new SftpFileItem(this, null, path);
    }
}

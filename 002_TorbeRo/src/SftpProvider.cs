using TorbeRo.Base;
using TorbeRo.Client.Options;

/// <summary>
/// An SFTP server account.
/// </summary>
// ReSharper disable once CheckNamespace
public class SftpProvider : CloudAccount
{
    public SftpProvider(SFTPSettings settings)
        : base(settings)
    {
    }
}

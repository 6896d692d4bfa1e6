using TorbeRo.Base;
using TorbeRo.Client.Options;

/// <summary>
/// The local file system as an account: the folders and files of this computer.
/// </summary>
// ReSharper disable once CheckNamespace
public class PhysicalFileProvider : CloudAccount
{
    public PhysicalFileProvider(Settings settings)
        : base(settings)
    {
    }
}

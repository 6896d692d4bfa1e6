using TorbeRo.Base;
using TorbeRo.Client.Options;

/// <summary>
/// An Amazon Cloud Drive account.
/// </summary>
// ReSharper disable once CheckNamespace
public class AmazonCloudDriveProvider : CloudAccount
{
    public AmazonCloudDriveProvider(Settings settings)
        : base(settings)
    {
    }
}

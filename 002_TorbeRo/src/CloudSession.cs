using TorbeRo.Base;
using TorbeRo.Client.Options;

/// <summary>
/// An account on Amazon S3 or on a service that speaks the S3 protocol.
/// </summary>
// ReSharper disable once CheckNamespace
public class CloudSession : CloudAccount
{
    public CloudSession(Settings settings)
        : base(settings)
    {
    }
}

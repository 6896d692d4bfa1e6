using TorbeRo.Base;
using TorbeRo.Client.Options;

/// <summary>
/// A Backblaze B2 account.
/// </summary>
// ReSharper disable once CheckNamespace
public class B2Provider : CloudAccount
{
    public B2Provider(B2Settings settings)
        : base(settings)
    {
    }
}

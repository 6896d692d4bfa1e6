using TorbeRo.Base;
using TorbeRo.Client.Options;

/// <summary>
/// An account on an archive service that speaks the Glacier protocol.
/// </summary>
// ReSharper disable once CheckNamespace
public class GlacierProvider : CloudAccount
{
    public GlacierProvider(GlacierSettings settings, bool option)
        : base(settings)
    {
    }
}

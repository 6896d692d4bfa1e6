using TorbeRo.Base;
using TorbeRo.Client.Options;

/// <summary>
/// An Amazon Glacier account in the GovCloud region.
/// </summary>
// ReSharper disable once CheckNamespace
public class GlacierGovCloudProvider : GlacierProvider
{
    public GlacierGovCloudProvider(AmazonGlacierGovCloudSettings settings, bool option)
        : base(settings, option)
    {
    }

    protected override string Region
    {
        get { return "us-gov-west-1"; }
    }
}

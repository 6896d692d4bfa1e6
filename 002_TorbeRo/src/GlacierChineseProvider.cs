using TorbeRo.Base;
using TorbeRo.Client.Options;

/// <summary>
/// An Amazon Glacier account in the China regions.
/// </summary>
// ReSharper disable once CheckNamespace
public class GlacierChineseProvider : GlacierProvider
{
    public GlacierChineseProvider(AmazonGlacierChineseSettings settings, bool option)
        : base(settings, option)
    {
    }

    protected override string Region
    {
        get { return "cn-north-1"; }
    }
}

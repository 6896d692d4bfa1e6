using Amazon;

/// <summary>
/// One of the S3 regions a session offers: its system name and the name the screens show.
/// </summary>
// ReSharper disable once CheckNamespace
public class ProviderInfo
{
    private readonly RegionEndpoint m_region;

    public ProviderInfo(RegionEndpoint region)
    {
        m_region = region;
    }

    public string GetName()
    {
        return m_region.SystemName;
    }

    public string ShortName()
    {
        return m_region.DisplayName;
    }
}

using System.Configuration;
using TorbeRo.Client.Options;

/// <summary>
/// A LeoNovus archive account: the Glacier protocol at the service the appSettings key
/// LeoNovusServiceUrl names with its scheme.
/// </summary>
// ReSharper disable once CheckNamespace
public class LeoNovusProvider : GlacierProvider
{
    public LeoNovusProvider(LeoNovusSettings settings, bool option)
        : base(settings, option)
    {
    }

    protected override string Endpoint
    {
        get { return ConfigurationManager.AppSettings["LeoNovusServiceUrl"]; }
    }
}

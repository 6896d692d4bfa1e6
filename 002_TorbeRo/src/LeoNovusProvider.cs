using TorbeRo.Base;
using TorbeRo.Client.Options;

/// <summary>
/// A LeoNovus archive account.
/// </summary>
// ReSharper disable once CheckNamespace
public class LeoNovusProvider : GlacierProvider
{
    public LeoNovusProvider(LeoNovusSettings settings, bool option)
        : base(settings, option)
    {
    }
}

using TorbeRo.Client.Options;
using TorbeRo.S3Client.ImportExport;

/// <summary>
/// What the account's Import/Export client is made from.
/// </summary>
// ReSharper disable once CheckNamespace
public partial class CloudSession
{
    public ClientConfig GetS3Model()
    {
        var settings = (S3SettingsBase)GetSettings();
        return new ClientConfig(settings.AWSKey, settings.AWSSecret);
    }
}

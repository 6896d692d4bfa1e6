using Amazon.Runtime;
using TorbeRo.Client.Options;

/// <summary>
/// What the account's IAM client is made from.
/// </summary>
// ReSharper disable once CheckNamespace
public partial class CloudSession
{
    public AWSCredentials GetCredentials()
    {
        var settings = (S3SettingsBase)GetSettings();
        return new BasicAWSCredentials(settings.AWSKey, settings.AWSSecret);
    }

    /// <summary>
    /// The account's S3 client settings (proxy and the like).
    /// </summary>
    public IClientConfig GetConfig()
    {
        return Client.Config;
    }
}

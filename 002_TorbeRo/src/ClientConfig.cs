/// <summary>
/// What a client of an Amazon service signs its requests with: the account's access key and
/// secret.
/// </summary>
// ReSharper disable once CheckNamespace
public class ClientConfig
{
    public ClientConfig(string accessKey, string secretKey)
    {
        AccessKey = accessKey;
        SecretKey = secretKey;
    }

    public string AccessKey { get; private set; }

    public string SecretKey { get; private set; }
}

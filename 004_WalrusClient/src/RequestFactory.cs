/*
 * Creates ChunkStore clients from account settings and the application's current options, and
 * builds signed or unsigned object URLs. BuildSignedUrl goes through CreateClient, has the store
 * presign the URL in virtual-host or path style, and passes the result to FormatUrl to set scheme
 * and host.
 */
using System;
using TorbeRo.Base.Encryption;
using TorbeRo.Base.HttpUtil;
using TorbeRo.Client.Chunks;
using TorbeRo.Client.IO;
using TorbeRo.Client.Options;
using TorbeRo.WalrusClient.Walrus;
using Resources2;

public class RequestFactory
{
    public static ChunkStore CreateClient(Settings settings)
    {
        return CreateClientWithOptions(settings, false);
    }
    
    public static ChunkStore CreateClientWithOptions(Settings settings, bool option)
    {
        // Only WalrusSettings and DunkelSettings are accepted, and both feed the same
        // WalrusRequest constructor; any other settings type throws with its type name in the
        // message.
        WalrusRequest request;
        RequestStyle requestStyle;

        if (settings is WalrusSettings walrusSettings)
        {
            request = new WalrusRequest(walrusSettings.AWSKey, walrusSettings.AWSSecret, walrusSettings.ServicePoint, walrusSettings.UseSSL, WalrusRequest.GetDefaultConfigFactory());
            requestStyle = walrusSettings.RequestStyle;
        }
        else if (settings is DunkelSettings dunkelSettings)
        {
            request = new WalrusRequest(dunkelSettings.AWSKey, dunkelSettings.AWSSecret, dunkelSettings.ServicePoint, dunkelSettings.UseSSL, WalrusRequest.GetDefaultConfigFactory());
            requestStyle = dunkelSettings.RequestStyle;
        }
        else
            throw new Exception(StringTable.GetString96() + settings.GetType());

        // Chunk, compression, MD5 and encryption values are read from the AppConfig singleton on
        // each call, so a store reflects the options current when it is created.
        var chunkSettings = new ChunkSettings(AppConfig.GetInstance().CurrentOptions.AdvancedOptions.UseChunks, AppConfig.GetInstance().CurrentOptions.AdvancedOptions.ChunkSizeKB, AppConfig.GetInstance().CurrentOptions.AdvancedOptions.ChunkTransparency);
        var encryptionSettings = AppConfig.GetInstance().CurrentOptions.AdvancedOptions.EncryptionSettings;
        if (encryptionSettings == null) encryptionSettings = new EncryptionSettings();
        // A missing password falls back to the decryption password; when the settings object came
        // from the options, this assignment also sets it there.
        if (encryptionSettings.Password == null) encryptionSettings.Password = AppConfig.GetInstance().CurrentOptions.AdvancedOptions.DecryptionPassword;

        return new ChunkStore(request, requestStyle, chunkSettings, encryptionSettings, AppConfig.GetInstance().CurrentOptions.AdvancedOptions.UseCompression, AppConfig.GetInstance().CurrentOptions.GeneralOptions.UseMD5);
    }

    public static string BuildSignedUrl(Settings settings, string bucketName, string key, string host, UrlType urlType, DateTime? expires)
    {
        var url = string.Empty;
        // Lifetime is the time from now to expires: an expiry 90 seconds ahead gives 90 s, a past
        // expiry gives a negative span, and no expiry gives zero.
        var lifetime = expires.HasValue ? TimeSpan.FromSeconds((Convert.ToDateTime(expires) - System.DateTime.Now).TotalSeconds) : TimeSpan.Zero;

        var store = CreateClient(settings);
        // Virtual-host style is used only for names that pass the DNS naming check and lack the
        // GetString97 ending; all other names use path style.
        if (store.VerifyBucketName(bucketName, BucketNaming.ValidDNS) && !bucketName.EndsWith(StringTable.GetString97()))
            url = store.GeneratePreSignedUrl(RequestStyle.VHost, bucketName, key, HttpMethods.Get, lifetime);
        else
            url = store.GeneratePreSignedUrl(RequestStyle.Path, bucketName, key, HttpMethods.Get, lifetime);

        if (!expires.HasValue)
        {
            // Without an expiry, the URL is cut at the first '?', which leaves a plain unsigned
            // URL; this relies on the presigned URL containing '?'.
            url = url.Substring(0, url.IndexOf('?'));
        }

        return FormatUrl(url, urlType, host);
    }

    private static string FormatUrl(string url, UrlType urlType, string host)
    {
        var uri = new Uri(url);
        var scheme = string.Empty;

        switch (urlType)
        {
            case UrlType.http:
                scheme = Uri.UriSchemeHttp;
                break;
            case UrlType.https:
                scheme = Uri.UriSchemeHttps;
                break;
            case UrlType.sslPreffered:
                scheme = StringTable.GetString98();
                break;
            default:
                scheme = Uri.UriSchemeHttp;
                break;
        }

        if (string.IsNullOrEmpty(host))
        {
            host = uri.Host;
        }

        // IsDefaultPort refers to the original URL's scheme, so an https URL on 443 drops its port
        // even when urlType switches the scheme to http.
        if (uri.IsDefaultPort)
        {
            return string.Format(StringTable.GetString99(), scheme, host, uri.PathAndQuery);
        }

        // This branch keeps path and query as they are and adds the port.
        return string.Format(StringTable.GetString100(), scheme, host, uri.PathAndQuery, uri.Port);
    }
}

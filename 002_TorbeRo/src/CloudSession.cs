using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using Amazon.Runtime;
using Amazon.S3;
using TorbeRo.Base;
using TorbeRo.Base.HttpUtil;
using TorbeRo.Client.Options;

/// <summary>
/// An account on Amazon S3 or on a service that speaks the S3 protocol.
/// </summary>
// ReSharper disable once CheckNamespace
public partial class CloudSession : CloudAccount
{
    private AmazonS3Client m_client;
    private S3Folder m_root;

    public CloudSession(Settings settings)
        : base(settings)
    {
    }

    /// <summary>
    /// An SDK client signed with the account's key and secret, at the account's own service point
    /// (host, port and path; HGST accounts: their first controller) over SSL as the account says.
    /// Without one, the appSettings key S3ServiceUrl, when set, names the endpoint with its scheme;
    /// otherwise Amazon S3 in the account's region. A bucket goes in the path when the account says
    /// so or when the host is an IP address.
    /// </summary>
    public AmazonS3Client GetClient()
    {
        var settings = (S3SettingsBase)GetSettings();
        var config = new AmazonS3Config();
        var hgst = settings as HGSTSettings;
        string servicePoint = hgst != null && hgst.Controllers != null && hgst.Controllers.Length > 0 ? hgst.Controllers[0].Endpoint : settings.ServicePoint;
        string serviceUrl = ConfigurationManager.AppSettings["S3ServiceUrl"];
        if (!string.IsNullOrEmpty(servicePoint))
        {
            config.ServiceURL = servicePoint.Contains("://") ? servicePoint : (settings.UseSSL ? "https://" : "http://") + servicePoint;
        }
        else if (!string.IsNullOrEmpty(serviceUrl))
        {
            config.ServiceURL = serviceUrl;
        }
        else
        {
            var s3 = settings as S3Settings;
            config.RegionEndpoint = Amazon.RegionEndpoint.GetBySystemName(s3 == null || s3.Region == null ? "us-east-1" : s3.Region);
            config.UseHttp = !settings.UseSSL;
        }
        System.Net.IPAddress address;
        config.ForcePathStyle = settings.RequestStyle == RequestStyle.Path
            || (config.ServiceURL != null && System.Net.IPAddress.TryParse(new System.Uri(config.ServiceURL).Host, out address));
        return new AmazonS3Client(new BasicAWSCredentials(settings.AWSKey, settings.AWSSecret), config);
    }

    /// <summary>
    /// The one client the account's items share.
    /// </summary>
    public AmazonS3Client Client
    {
        get { return m_client ?? (m_client = GetClient()); }
    }

    /// <summary>
    /// The S3 regions the AWS SDK knows, by system name.
    /// </summary>
    public Dictionary<ProviderKey, ProviderInfo> GetProviders()
    {
        return Amazon.RegionEndpoint.EnumerableAllRegions.ToDictionary(r => new ProviderKey(r.SystemName), r => new ProviderInfo(r));
    }

    public ProviderInfo GetDefaultProvider()
    {
        return new ProviderInfo(Amazon.RegionEndpoint.USEast1);
    }

    /// <summary>
    /// The account's buckets.
    /// </summary>
    public override Bucket ConnectedBucket
    {
        get { return m_root ?? (m_root = new S3Folder(this, null, string.Empty, string.Empty)); }
    }

    /// <summary>
    /// "bucket/key": an object when one has that key, else a folder.
    /// </summary>
    public override StorageItem FindItem(string path)
    {
        if (string.IsNullOrEmpty(path))
            return ConnectedBucket;
        int slash = path.IndexOf('/');
        if (slash < 0)
            return new BucketItem2(this, (S3Folder)ConnectedBucket, path);
        var file = new S3FileItem(this, null, path.Substring(0, slash), path.Substring(slash + 1));
        return file.Exists ? (StorageItem)file : new S3Folder(this, null, path.Substring(0, slash), path.Substring(slash + 1));
    }
}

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
public class CloudSession : CloudAccount
{
    private AmazonS3Client m_client;
    private S3Folder m_root;

    public CloudSession(Settings settings)
        : base(settings)
    {
    }

    /// <summary>
    /// An SDK client signed with the account's key and secret. The appSettings key S3ServiceUrl,
    /// when set, names the endpoint with its scheme; otherwise Amazon S3, over SSL as the account
    /// says.
    /// </summary>
    public AmazonS3Client GetClient()
    {
        var settings = (S3Settings)A();
        var config = new AmazonS3Config { ForcePathStyle = settings.RequestStyle == RequestStyle.Path };
        string serviceUrl = ConfigurationManager.AppSettings["S3ServiceUrl"];
        if (!string.IsNullOrEmpty(serviceUrl))
        {
            config.ServiceURL = serviceUrl;
        }
        else
        {
            config.RegionEndpoint = Amazon.RegionEndpoint.USEast1;
            config.UseHttp = !settings.UseSSL;
        }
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

using System.Configuration;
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
}

using System.Linq;
using System.Xml.Linq;
using TorbeRo.S3Client.CloudFront;

/// <summary>
/// A CloudFront distribution as the service gives it: its id, domain name, status, ETag and
/// configuration (the XML the API reads and writes). Its access log is read from the bucket its
/// logging names, from the files whose names start with its id.
/// </summary>
// ReSharper disable once CheckNamespace
public abstract class Distribution2 : CloudFrontDistribution
{
	private readonly XElement m_distribution;
	private readonly string m_etag;

	protected Distribution2(CloudSession session, XElement distribution, string etag)
		: base(session, null)
	{
		m_distribution = distribution;
		m_etag = etag;
	}

	private string Value(string name)
	{
		return (string)m_distribution.Element(CloudFrontClient.Xmlns + name);
	}

	public string GetId()
	{
		return Value("Id");
	}

	public string GetName()
	{
		return GetId();
	}

	public string GetDomainName()
	{
		return Value("DomainName");
	}

	public string GetStatus()
	{
		return Value("Status");
	}

	/// <summary>
	/// The version the configuration was read at, which an update or delete must name.
	/// </summary>
	public string GetETag()
	{
		return m_etag;
	}

	public DistributionDetails GetConfig()
	{
		return new DistributionDetails(m_distribution.Elements().Single(e => e.Name.LocalName.EndsWith("Config")));
	}

	public string GetOriginName()
	{
		return GetConfig().GetOrigin();
	}

	public string GetComment()
	{
		return GetConfig().GetComment();
	}

	/// <summary>
	/// The bucket of an S3 origin ("name.s3.amazonaws.com" gives "name").
	/// </summary>
	public override string GetBucketName()
	{
		return DistributionDetails.BucketOf(GetConfig().GetOrigin());
	}

	protected override string[] GetLogLocation()
	{
		LoggingSettings logging = GetConfig().GetLoggingSettings();
		if (!logging.IsEnabled())
			return null;
		return new[] { DistributionDetails.BucketOf(logging.GetBucket()), logging.GetPrefix() + GetId() + "." };
	}

	/// <summary>
	/// The default cache behavior; a streaming distribution has none, and its own configuration
	/// holds its trusted signers.
	/// </summary>
	public CloudFrontCacheBehavior GetCacheBehaviour()
	{
		XElement config = GetConfig().GetXml();
		return new CloudFrontCacheBehavior(config.Element(CloudFrontClient.Xmlns + "DefaultCacheBehavior") ?? config, config);
	}

	public virtual bool SupportsTrustedSigners()
	{
		return true;
	}

	/// <summary>
	/// An S3 origin can be reached through an origin access identity.
	/// </summary>
	public bool SupportsOAI()
	{
		return GetConfig().GetOrigin().EndsWith(".amazonaws.com");
	}
}

/// <summary>
/// A web distribution.
/// </summary>
// ReSharper disable once CheckNamespace
public partial class CloudFrontDistribution2 : Distribution2
{
	public CloudFrontDistribution2(CloudSession session, XElement distribution, string etag)
		: base(session, distribution, etag)
	{
	}
}

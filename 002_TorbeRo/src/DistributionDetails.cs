using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using TorbeRo.S3Client.CloudFront;

/// <summary>
/// The configuration of a distribution (web or streaming) as its XML holds it.
/// </summary>
// ReSharper disable once CheckNamespace
public class DistributionDetails
{
	private static readonly XNamespace Ns = CloudFrontClient.Xmlns;
	private readonly XElement m_config;

	public DistributionDetails(XElement config)
	{
		m_config = config;
	}

	public XElement GetXml()
	{
		return m_config;
	}

	/// <summary>
	/// "name.s3.amazonaws.com" gives "name"; another name stays as it is.
	/// </summary>
	public static string BucketOf(string domainName)
	{
		int at = (domainName ?? string.Empty).IndexOf(".s3.amazonaws.com");
		return at < 0 ? domainName : domainName.Substring(0, at);
	}

	public List<string> GetCnames()
	{
		return m_config.Element(Ns + "Aliases").Descendants(Ns + "CNAME").Select(e => e.Value).ToList();
	}

	/// <summary>
	/// The domain name of the (first) origin.
	/// </summary>
	public string GetOrigin()
	{
		return m_config.Descendants(Ns + "DomainName").Select(e => e.Value).FirstOrDefault() ?? string.Empty;
	}

	public bool IsEnabled()
	{
		return (bool)m_config.Element(Ns + "Enabled");
	}

	public string GetComment()
	{
		return (string)m_config.Element(Ns + "Comment") ?? string.Empty;
	}

	public bool HasTrustedSigners()
	{
		return m_config.Descendants(Ns + "TrustedSigners").Descendants(Ns + "AwsAccountNumber").Any();
	}

	public string GetDefaultRoot()
	{
		return (string)m_config.Element(Ns + "DefaultRootObject") ?? string.Empty;
	}

	public long GetTtl()
	{
		return (long?)m_config.Descendants(Ns + "MinTTL").FirstOrDefault() ?? 0;
	}

	/// <summary>
	/// The origins of a web distribution.
	/// </summary>
	public List<DistributionOrigin> GetOrigins()
	{
		return m_config.Descendants(Ns + "Origin").Select(o => new DistributionOrigin(o)).ToList();
	}

	/// <summary>
	/// The cache behaviors of a web distribution for its path patterns.
	/// </summary>
	public List<PathCacheBehavior> GetCacheBehaviors()
	{
		return m_config.Descendants(Ns + "CacheBehavior").Select(b => new PathCacheBehavior(b, m_config)).ToList();
	}

	public LoggingSettings GetLoggingSettings()
	{
		return new LoggingSettings(m_config.Element(Ns + "Logging"));
	}
}

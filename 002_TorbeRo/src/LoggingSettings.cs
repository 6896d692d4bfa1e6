using System.Xml.Linq;
using TorbeRo.S3Client.CloudFront;

/// <summary>
/// The access logging of a distribution: on or off, the bucket ("name.s3.amazonaws.com") and the
/// prefix of the log files.
/// </summary>
// ReSharper disable once CheckNamespace
public class LoggingSettings
{
	private readonly XElement m_logging;

	public LoggingSettings(XElement logging)
	{
		m_logging = logging;
	}

	public bool IsEnabled()
	{
		return m_logging != null && (bool)m_logging.Element(CloudFrontClient.Xmlns + "Enabled");
	}

	public string GetBucket()
	{
		return m_logging == null ? string.Empty : (string)m_logging.Element(CloudFrontClient.Xmlns + "Bucket") ?? string.Empty;
	}

	public string GetPrefix()
	{
		return m_logging == null ? string.Empty : (string)m_logging.Element(CloudFrontClient.Xmlns + "Prefix") ?? string.Empty;
	}
}

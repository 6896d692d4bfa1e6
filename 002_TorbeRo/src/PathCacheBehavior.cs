using System.Xml.Linq;
using TorbeRo.S3Client.CloudFront;

/// <summary>
/// A cache behavior of a web distribution for the requests whose path matches its pattern.
/// </summary>
// ReSharper disable once CheckNamespace
public class PathCacheBehavior : CloudFrontCacheBehavior
{
	private string m_pathPattern;

	public PathCacheBehavior()
	{
	}

	public PathCacheBehavior(XElement behavior, XElement config)
		: base(behavior, config)
	{
		m_pathPattern = (string)behavior.Element(CloudFrontClient.Xmlns + "PathPattern");
	}

	public string GetPathPattern() { return m_pathPattern; }
	public void SetPathPattern(string value) { m_pathPattern = value; }

	public override XElement ToXml(string name)
	{
		XElement behavior = base.ToXml(name);
		behavior.AddFirst(new XElement(CloudFrontClient.Xmlns + "PathPattern", m_pathPattern));
		return behavior;
	}
}

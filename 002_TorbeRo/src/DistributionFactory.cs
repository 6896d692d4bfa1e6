using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using TorbeRo.S3Client.CloudFront;

/// <summary>
/// Reads, creates, changes and deletes an account's distributions through the CloudFront API.
/// </summary>
// ReSharper disable once CheckNamespace
public class DistributionFactory
{
	private static readonly XNamespace Ns = CloudFrontClient.Xmlns;
	private readonly CloudSession m_session;
	private readonly CloudFrontClient m_client;

	public DistributionFactory(CloudSession session)
	{
		m_session = session;
		m_client = new CloudFrontClient(session.GetSettings());
	}

	/// <summary>
	/// The web distribution of that id, else the streaming distribution of that id.
	/// </summary>
	public Distribution2 GetDistribution(string id)
	{
		try
		{
			return Get(id, false);
		}
		catch (ApplicationException ex) when (ex.Message == "NoSuchDistribution")
		{
			return Get(id, true);
		}
	}

	private Distribution2 Get(string id, bool streaming)
	{
		string etag;
		XElement answer = m_client.Send("GET", Path(streaming) + "/" + id, null, null, out etag).Root;
		return streaming ? (Distribution2)new StreamingDistribution(m_session, answer, etag) : new CloudFrontDistribution2(m_session, answer, etag);
	}

	/// <summary>
	/// The account's distributions (web, or streaming) whose origin is the bucket.
	/// </summary>
	public List<Distribution2> GetDistributions(string bucketName, bool streaming)
	{
		string etag;
		XDocument list = m_client.Send("GET", Path(streaming), null, null, out etag);
		return list.Descendants(Ns + (streaming ? "StreamingDistributionSummary" : "DistributionSummary"))
			.Select(s => Get((string)s.Element(Ns + "Id"), streaming)).Where(d => d.GetBucketName() == bucketName).ToList();
	}

	private static string Path(bool streaming)
	{
		return streaming ? "streaming-distribution" : "distribution";
	}

	/// <summary>
	/// Creates a distribution of the request's settings; the new one.
	/// </summary>
	public Distribution2 Create(DistributionUpdateRequest request, bool streaming)
	{
		var config = new XElement(Ns + (streaming ? "StreamingDistributionConfig" : "DistributionConfig"),
			new XElement(Ns + "CallerReference", Guid.NewGuid().ToString()));
		Apply(config, request, streaming);
		string etag;
		XDocument answer = m_client.Send("POST", Path(streaming), config, null, out etag);
		return streaming ? (Distribution2)new StreamingDistribution(m_session, answer.Root, etag) : new CloudFrontDistribution2(m_session, answer.Root, etag);
	}

	/// <summary>
	/// Changes a distribution to the request's settings.
	/// </summary>
	public void Update(string id, DistributionUpdateRequest request, bool streaming)
	{
		string etag;
		XElement config = m_client.Send("GET", Path(streaming) + "/" + id + "/config", null, null, out etag).Root;
		Apply(config, request, streaming);
		m_client.Send("PUT", Path(streaming) + "/" + id + "/config", config, etag, out etag);
	}

	/// <summary>
	/// Disables a distribution where it is enabled, then deletes it.
	/// </summary>
	public void Delete(string id, bool streaming)
	{
		string etag;
		XElement config = m_client.Send("GET", Path(streaming) + "/" + id + "/config", null, null, out etag).Root;
		if ((bool)config.Element(Ns + "Enabled"))
		{
			config.Element(Ns + "Enabled").Value = "false";
			m_client.Send("PUT", Path(streaming) + "/" + id + "/config", config, etag, out etag);
		}
		m_client.Send("DELETE", Path(streaming) + "/" + id, null, etag, out etag);
	}

	private static XElement Items(string name, string itemName, System.Collections.Generic.IEnumerable<string> values)
	{
		string[] items = (values ?? new string[0]).ToArray();
		return new XElement(Ns + name, new XElement(Ns + "Quantity", items.Length),
			items.Length == 0 ? null : new XElement(Ns + "Items", items.Select(v => new XElement(Ns + itemName, v))));
	}

	/// <summary>
	/// Writes the request into a configuration, in the order the API reads it. The basic settings
	/// only when the request has them (CNAMEs given); logging and signers always.
	/// </summary>
	private static void Apply(XElement config, DistributionUpdateRequest r, bool streaming)
	{
		XElement Set(string name, object value)
		{
			XElement element = config.Element(Ns + name);
			if (element == null)
				config.Add(element = new XElement(Ns + name));
			element.ReplaceWith(element = value as XElement ?? new XElement(Ns + name, value));
			return element;
		}
		bool create = config.Element(Ns + "Enabled") == null;
		var signers = new System.Collections.Generic.List<string>();
		if (r.RequireSigning)
			signers.Add("self");
		if (r.TrustedSigners != null)
			signers.AddRange(r.TrustedSigners);
		if (streaming)
		{
			if (r.DistributionCname != null || create)
			{
				Set("S3Origin", new XElement(Ns + "S3Origin", new XElement(Ns + "DomainName", r.Origin), new XElement(Ns + "OriginAccessIdentity", string.Empty)));
				Set("Aliases", Items("Aliases", "CNAME", r.DistributionCname));
				Set("Comment", r.Comment ?? string.Empty);
			}
			Set("Logging", new XElement(Ns + "Logging", new XElement(Ns + "Enabled", r.LogsBucket != null),
				new XElement(Ns + "Bucket", r.LogsBucket ?? string.Empty), new XElement(Ns + "Prefix", r.LogsPrefix ?? string.Empty)));
			Set("TrustedSigners", new XElement(Ns + "TrustedSigners", new XElement(Ns + "Enabled", signers.Count > 0), Items("x", "AwsAccountNumber", signers).Elements()));
			Set("PriceClass", "PriceClass_All");
			if (r.DistributionCname != null || create)
				Set("Enabled", r.DistributionEnabled);
			return;
		}
		if (r.DistributionCname != null || create)
		{
			Set("Aliases", Items("Aliases", "CNAME", r.DistributionCname));
			Set("DefaultRootObject", r.DefaultRootObject ?? string.Empty);
			XElement origin = config.Descendants(Ns + "Origin").FirstOrDefault();
			string originId = origin == null ? "origin-" + r.Origin : (string)origin.Element(Ns + "Id");
			var target = new DistributionOrigin();
			target.SetId(originId);
			target.SetDomainName(r.Origin);
			if (r.Origin.EndsWith(".amazonaws.com"))
			{
				var s3 = new S3OriginSettings();
				s3.SetOriginAccessIdentity(r.SignerName ?? string.Empty);
				target.SetS3OriginConfig(s3);
			}
			else
				target.SetCustomOriginConfig(r.CustomOrigin ?? (origin == null ? null : new DistributionOrigin(origin).GetCustomOriginConfig()) ?? new CustomOriginSettings());
			Set("Origins", new XElement(Ns + "Origins", new XElement(Ns + "Quantity", 1), new XElement(Ns + "Items", target.ToXml())));
		}
		XElement behavior = config.Element(Ns + "DefaultCacheBehavior");
		var cache = behavior == null ? new CloudFrontCacheBehavior() : new CloudFrontCacheBehavior(behavior, config);
		cache.SetTargetOriginId((string)config.Descendants(Ns + "Origin").First().Element(Ns + "Id"));
		if (r.DistributionCname != null || create)
			cache.SetMinTTL(r.DefaultTtl);
		cache.SetTrustedSigners(new TorbeRo.S3Client.CloudFront.XmlSyntax.TrustedSignersConfig());
		cache.GetTrustedSigners().SetSigners(signers);
		Set("DefaultCacheBehavior", cache.ToXml("DefaultCacheBehavior"));
		if (r.CacheBehaviors != null || config.Element(Ns + "CacheBehaviors") == null)
		{
			List<PathCacheBehavior> behaviors = r.CacheBehaviors ?? new List<PathCacheBehavior>();
			Set("CacheBehaviors", new XElement(Ns + "CacheBehaviors", new XElement(Ns + "Quantity", behaviors.Count),
				behaviors.Count == 0 ? null : new XElement(Ns + "Items", behaviors.Select(b => b.ToXml("CacheBehavior")))));
		}
		Set("Comment", (string)config.Element(Ns + "Comment") ?? string.Empty);
		Set("Logging", new XElement(Ns + "Logging", new XElement(Ns + "Enabled", r.LogsBucket != null), new XElement(Ns + "IncludeCookies", false),
			new XElement(Ns + "Bucket", r.LogsBucket ?? string.Empty), new XElement(Ns + "Prefix", r.LogsPrefix ?? string.Empty)));
		Set("PriceClass", (string)config.Element(Ns + "PriceClass") ?? "PriceClass_All");
		if (r.DistributionCname != null || create)
			Set("Enabled", r.DistributionEnabled);
	}
}

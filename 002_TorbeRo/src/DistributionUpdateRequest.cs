using System.Collections.Generic;

/// <summary>
/// What a distribution's properties dialog asks to create or change: the distribution (null for
/// a new one), its basic settings (CNAMEs null when the basic page is unchanged), its logging (no
/// bucket: off) and its signers.
/// </summary>
// ReSharper disable once CheckNamespace
public class DistributionUpdateRequest : DistributionRequestBase
{
	public DistributionUpdateRequest()
		: base(null, null)
	{
	}

	/// <summary>
	/// The bucket path the distribution serves.
	/// </summary>
	public string TargetEndPoint { get; set; }

	public Distribution2 LoggingSetting { get; set; }

	public string[] DistributionCname { get; set; }

	/// <summary>
	/// The origin's domain name ("bucket.s3.amazonaws.com" or a custom origin's).
	/// </summary>
	public string Origin { get; set; }

	/// <summary>
	/// The ports and protocol of a custom origin; null keeps those it has.
	/// </summary>
	public TorbeRo.S3Client.CloudFront.CustomOriginSettings CustomOrigin { get; set; }

	/// <summary>
	/// The cache behaviors of the path patterns; null keeps those it has.
	/// </summary>
	public List<PathCacheBehavior> CacheBehaviors { get; set; }

	public string Comment { get; set; }

	public bool DistributionEnabled { get; set; }

	public bool DistributionPrivate { get; set; }

	public string DefaultRootObject { get; set; }

	public long DefaultTtl { get; set; }

	public string LogsBucket { get; set; }

	public string LogsPrefix { get; set; }

	/// <summary>
	/// The origin access identity the S3 origin is read through.
	/// </summary>
	public string SignerName { get; set; }

	public List<string> TrustedSigners { get; set; }

	/// <summary>
	/// The account itself signs ("self" among the trusted signers).
	/// </summary>
	public bool RequireSigning { get; set; }
}

/// <summary>
/// A command's account and the id of the distribution it works on.
/// </summary>
// ReSharper disable once CheckNamespace
public class DistributionRequestBase
{
	public DistributionRequestBase(CloudSession context, string id)
	{
		Context = context;
		Id = id;
	}

	public CloudSession Context { get; set; }

	public string Id { get; private set; }
}

using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using TorbeRo.S3Client.CloudFront;

/// <summary>
/// The CloudFront distributions of the bucket, whose origin access identities may be granted
/// access in its policy.
/// </summary>
// ReSharper disable once CheckNamespace
public partial class BucketItem2
{
    private Dictionary<string, CloudFrontDistribution2> m_accessIdentities;

    /// <summary>
    /// The bucket's region, as S3 gives its location.
    /// </summary>
    public string Region
    {
        get { return m_session.Client.GetBucketLocation(BucketName).Location.Value; }
    }

    /// <summary>
    /// The web distributions from the bucket, by id.
    /// </summary>
    public Dictionary<string, CloudFrontDistribution2> CloudFrontAccessIdentities
    {
        get
        {
            return m_accessIdentities ?? (m_accessIdentities = Distributions("distribution")
                .ToDictionary(id => id, id => (CloudFrontDistribution2)new DistributionFactory(m_session).GetDistribution(id)));
        }
    }

    public bool HasCloudFrontAccessIdentities()
    {
        return CloudFrontAccessIdentities.Count > 0;
    }

    /// <summary>
    /// The origin access identity of the first streaming distribution from the bucket; null
    /// when none is.
    /// </summary>
    public OriginAccessIdentity StreamingDistributionAccessIdentity
    {
        get
        {
            string id = Distributions("streaming-distribution").FirstOrDefault();
            return id == null ? null : OriginAccessIdentity.Of(m_session, new DistributionFactory(m_session).GetDistribution(id));
        }
    }

    /// <summary>
    /// The ids of the distributions (of the path's kind) whose origin is this bucket.
    /// </summary>
    private IEnumerable<string> Distributions(string path)
    {
        string etag;
        XDocument list = new CloudFrontClient(m_session.GetSettings()).Send("GET", path, null, null, out etag);
        return list.Descendants().Where(e => e.Name.LocalName.EndsWith("Summary"))
            .Where(s => s.Descendants(CloudFrontClient.Xmlns + "DomainName").Skip(1).Any(d => DistributionDetails.BucketOf(d.Value) == BucketName))
            .Select(s => (string)s.Element(CloudFrontClient.Xmlns + "Id")).ToList();
    }
}

/// <summary>
/// A web distribution's origin access identity.
/// </summary>
// ReSharper disable once CheckNamespace
public partial class CloudFrontDistribution2
{
    private OriginAccessIdentity m_accessIdentity;

    public bool HasDistributionOriginAccessIdentities()
    {
        return GetConfig().GetXml().Descendants(CloudFrontClient.Xmlns + "OriginAccessIdentity").Any(e => e.Value.Length > 0);
    }

    /// <summary>
    /// Prepares the identity of the distribution's origin for reading.
    /// </summary>
    public void SetDistributionClient(string region)
    {
        m_accessIdentity = OriginAccessIdentity.Of(GetSession(), this);
    }

    public OriginAccessIdentity DistributionAccessIdentity
    {
        get { return m_accessIdentity; }
    }

    public bool HasDistributionOriginAccessIdentity()
    {
        return m_accessIdentity != null && m_accessIdentity.HasDistributionOriginAccessIdentity();
    }
}

/// <summary>
/// An origin access identity as a distribution names it ("origin-access-identity/cloudfront/ID").
/// </summary>
// ReSharper disable once CheckNamespace
public class OriginAccessIdentity
{
    private readonly CloudSession m_session;
    private readonly string m_id;

    private OriginAccessIdentity(CloudSession session, string id)
    {
        m_session = session;
        m_id = id;
    }

    public static OriginAccessIdentity Of(CloudSession session, Distribution2 distribution)
    {
        string name = distribution.GetConfig().GetXml().Descendants(CloudFrontClient.Xmlns + "OriginAccessIdentity").Select(e => e.Value).FirstOrDefault(v => v.Length > 0);
        return new OriginAccessIdentity(session, name == null ? null : name.Substring(name.LastIndexOf('/') + 1));
    }

    public bool HasDistributionOriginAccessIdentity()
    {
        return !string.IsNullOrEmpty(m_id);
    }

    /// <summary>
    /// The identity: its caller reference and the canonical id of its S3 user (CloudFront is one
    /// service for all regions).
    /// </summary>
    public KeyPairCreateResult GetDistributionClientConfig(string region)
    {
        string etag;
        XElement identity = new CloudFrontClient(m_session.GetSettings()).Send("GET", "origin-access-identity/cloudfront/" + m_id, null, null, out etag).Root;
        var config = new KeyPairCreateResult();
        config.SetId(m_id);
        config.SetCanonicalUserId((string)identity.Element(CloudFrontClient.Xmlns + "S3CanonicalUserId"));
        config.CallerReference = (string)identity.Descendants(CloudFrontClient.Xmlns + "CallerReference").FirstOrDefault();
        return config;
    }
}

using System.Linq;
using System.Xml.Linq;

namespace TorbeRo.S3Client.CloudFront
{
    /// <summary>
    /// Which protocol CloudFront speaks to a custom origin.
    /// </summary>
    public enum OriginProtocolPolicy
    {
        MatchViewer,
        HttpOnly,
        HttpsOnly
    }

    /// <summary>
    /// An origin of a web distribution: its id (which cache behaviors name), its domain name, and
    /// either the origin access identity of an S3 bucket or the ports and protocol of a custom
    /// origin. Read from an Origin element, or filled in to write one.
    /// </summary>
    public class DistributionOrigin
    {
        private static readonly XNamespace Ns = CloudFrontClient.Xmlns;
        private string m_id;
        private string m_domainName;
        private CustomOriginSettings m_custom;
        private S3OriginSettings m_s3;

        public DistributionOrigin()
        {
        }

        public DistributionOrigin(XElement origin)
        {
            m_id = (string)origin.Element(Ns + "Id");
            m_domainName = (string)origin.Element(Ns + "DomainName");
            XElement custom = origin.Element(Ns + "CustomOriginConfig");
            if (custom != null)
            {
                m_custom = new CustomOriginSettings();
                m_custom.SetHttpPort((int)custom.Element(Ns + "HTTPPort"));
                m_custom.SetHttpsPort((int)custom.Element(Ns + "HTTPSPort"));
                m_custom.SetProtocolPolicy(CustomOriginSettings.Parse((string)custom.Element(Ns + "OriginProtocolPolicy")));
            }
            else
            {
                string identity = (string)origin.Descendants(Ns + "OriginAccessIdentity").FirstOrDefault() ?? string.Empty;
                m_s3 = new S3OriginSettings();
                m_s3.SetOriginAccessIdentity(identity.Substring(identity.LastIndexOf('/') + 1));
            }
        }

        public string GetId() { return m_id; }
        public void SetId(string value) { m_id = value; }
        public string GetDomainName() { return m_domainName; }
        public void SetDomainName(string value) { m_domainName = value; }
        public CustomOriginSettings GetCustomOriginConfig() { return m_custom; }
        public void SetCustomOriginConfig(CustomOriginSettings value) { m_custom = value; m_s3 = null; }
        public S3OriginSettings GetS3OriginConfig() { return m_s3; }
        public void SetS3OriginConfig(S3OriginSettings value) { m_s3 = value; m_custom = null; }

        public XElement ToXml()
        {
            return new XElement(Ns + "Origin", new XElement(Ns + "Id", m_id), new XElement(Ns + "DomainName", m_domainName),
                m_custom != null ? m_custom.ToXml() : new XElement(Ns + "S3OriginConfig", new XElement(Ns + "OriginAccessIdentity", m_s3 == null || m_s3.GetOriginAccessIdentity().Length == 0 ? string.Empty : "origin-access-identity/cloudfront/" + m_s3.GetOriginAccessIdentity())));
        }
    }

    /// <summary>
    /// The ports and protocol of a custom origin (80, 443 and HTTP only unless set).
    /// </summary>
    public class CustomOriginSettings
    {
        private int m_httpPort = 80;
        private int m_httpsPort = 443;
        private OriginProtocolPolicy m_policy = OriginProtocolPolicy.HttpOnly;

        public int GetHttpPort() { return m_httpPort; }
        public void SetHttpPort(int value) { m_httpPort = value; }
        public int GetHttpsPort() { return m_httpsPort; }
        public void SetHttpsPort(int value) { m_httpsPort = value; }
        public OriginProtocolPolicy GetProtocolPolicy() { return m_policy; }
        public void SetProtocolPolicy(OriginProtocolPolicy value) { m_policy = value; }

        public static OriginProtocolPolicy Parse(string text)
        {
            return text == "match-viewer" ? OriginProtocolPolicy.MatchViewer : text == "https-only" ? OriginProtocolPolicy.HttpsOnly : OriginProtocolPolicy.HttpOnly;
        }

        public XElement ToXml()
        {
            XNamespace ns = CloudFrontClient.Xmlns;
            return new XElement(ns + "CustomOriginConfig", new XElement(ns + "HTTPPort", m_httpPort), new XElement(ns + "HTTPSPort", m_httpsPort),
                new XElement(ns + "OriginProtocolPolicy", m_policy == OriginProtocolPolicy.MatchViewer ? "match-viewer" : m_policy == OriginProtocolPolicy.HttpsOnly ? "https-only" : "http-only"));
        }
    }

    /// <summary>
    /// The origin access identity (its id) an S3 origin is read through; empty for none.
    /// </summary>
    public class S3OriginSettings
    {
        private string m_originAccessIdentity = string.Empty;

        public string GetOriginAccessIdentity() { return m_originAccessIdentity; }
        public void SetOriginAccessIdentity(string value) { m_originAccessIdentity = value; }
    }
}

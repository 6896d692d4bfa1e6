using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using TorbeRo.S3Client.CloudFront.XmlSyntax;

namespace TorbeRo.S3Client.CloudFront
{
	/// <summary>
	/// How a distribution serves requests from an origin: the origin, the viewer protocol, the
	/// minimum time to live, whether query strings are forwarded, and the trusted signers. Read from
	/// a (Default)CacheBehavior element, or filled in to write one.
	/// </summary>
	public class CloudFrontCacheBehavior
	{
		private static readonly XNamespace Ns = CloudFrontClient.Xmlns;
		private string m_targetOriginId;
		private ViewerProtocolPolicy m_viewerProtocolPolicy;
		private long m_minTTL;
		private QueryStringSettings m_queryStringSettings;
		private TrustedSignersConfig m_trustedSigners;
		private KeyPair m_signer;

		public CloudFrontCacheBehavior()
		{
		}

		/// <summary>
		/// The behavior an element holds; the signer is the origin access identity of its S3 origin.
		/// </summary>
		public CloudFrontCacheBehavior(XElement behavior, XElement config)
		{
			m_targetOriginId = (string)behavior.Element(Ns + "TargetOriginId");
			m_viewerProtocolPolicy = ViewerProtocolPolicyXml.Parse((string)behavior.Element(Ns + "ViewerProtocolPolicy"));
			m_minTTL = (long?)behavior.Element(Ns + "MinTTL") ?? 0;
			m_queryStringSettings = new QueryStringSettings();
			m_queryStringSettings.SetForward((bool?)behavior.Descendants(Ns + "QueryString").FirstOrDefault() ?? false);
			List<string> signers = behavior.Descendants(Ns + "AwsAccountNumber").Select(e => e.Value).ToList();
			if (signers.Count > 0)
			{
				m_trustedSigners = new TrustedSignersConfig();
				m_trustedSigners.SetSigners(signers);
			}
			string identity = config.Descendants(Ns + "Origin").Where(o => (string)o.Element(Ns + "Id") == m_targetOriginId)
				.Select(o => (string)o.Descendants(Ns + "OriginAccessIdentity").FirstOrDefault()).FirstOrDefault();
			if (!string.IsNullOrEmpty(identity))
			{
				m_signer = new KeyPair();
				m_signer.SetName(identity.Substring(identity.LastIndexOf('/') + 1));
			}
		}

		public string GetTargetOriginId() { return m_targetOriginId; }
		public void SetTargetOriginId(string value) { m_targetOriginId = value; }
		public ViewerProtocolPolicy GetViewerProtocolPolicy() { return m_viewerProtocolPolicy; }
		public void SetViewerProtocolPolicy(ViewerProtocolPolicy value) { m_viewerProtocolPolicy = value; }
		public long GetMinTTL() { return m_minTTL; }
		public void SetMinTTL(long value) { m_minTTL = value; }
		public QueryStringSettings GetQueryStringSettings() { return m_queryStringSettings; }
		public void SetQueryStringSettings(QueryStringSettings value) { m_queryStringSettings = value; }
		public TrustedSignersConfig GetTrustedSigners() { return m_trustedSigners; }
		public void SetTrustedSigners(TrustedSignersConfig value) { m_trustedSigners = value; }

		/// <summary>
		/// The origin access identity the origin is read through (its id as the name); null when none.
		/// </summary>
		public KeyPair GetSigner() { return m_signer; }

		/// <summary>
		/// True when the account itself ("self") is a trusted signer.
		/// </summary>
		public bool GetRequireSigner()
		{
			return m_trustedSigners != null && m_trustedSigners.GetSigners().Contains("self");
		}

		/// <summary>
		/// The behavior's elements, in the order the API reads them, under the given name.
		/// </summary>
		public virtual XElement ToXml(string name)
		{
			List<string> signers = m_trustedSigners == null ? new List<string>() : m_trustedSigners.GetSigners();
			return new XElement(Ns + name,
				new XElement(Ns + "TargetOriginId", m_targetOriginId),
				new XElement(Ns + "TrustedSigners",
					new XElement(Ns + "Enabled", signers.Count > 0),
					new XElement(Ns + "Quantity", signers.Count),
					signers.Count == 0 ? null : new XElement(Ns + "Items", signers.Select(s => new XElement(Ns + "AwsAccountNumber", s)))),
				new XElement(Ns + "ViewerProtocolPolicy", ViewerProtocolPolicyXml.ToText(m_viewerProtocolPolicy)),
				new XElement(Ns + "MinTTL", m_minTTL),
				new XElement(Ns + "ForwardedValues",
					new XElement(Ns + "QueryString", m_queryStringSettings != null && m_queryStringSettings.GetForward()),
					new XElement(Ns + "Cookies", new XElement(Ns + "Forward", "none"))));
		}
	}
}

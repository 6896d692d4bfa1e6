using System.Collections;
using System.Collections.Generic;

namespace TorbeRo.S3Client.CloudFront.XmlSyntax
{
	/// <summary>
	/// Which protocols a distribution accepts from viewers.
	/// </summary>
	public enum ViewerProtocolPolicy
	{
		ALLOW_ALL,
		HTTPS_ONLY,
		REDIRECT_TO_HTTPS
	}

	/// <summary>
	/// The API's words for ViewerProtocolPolicy.
	/// </summary>
	public static class ViewerProtocolPolicyXml
	{
		public static string ToText(ViewerProtocolPolicy policy)
		{
			return policy == ViewerProtocolPolicy.HTTPS_ONLY ? "https-only" : policy == ViewerProtocolPolicy.REDIRECT_TO_HTTPS ? "redirect-to-https" : "allow-all";
		}

		public static ViewerProtocolPolicy Parse(string text)
		{
			return text == "https-only" ? ViewerProtocolPolicy.HTTPS_ONLY : text == "redirect-to-https" ? ViewerProtocolPolicy.REDIRECT_TO_HTTPS : ViewerProtocolPolicy.ALLOW_ALL;
		}
	}

	/// <summary>
	/// Whether query strings are forwarded to the origin.
	/// </summary>
	public class QueryStringSettings
	{
		private bool m_forward;

		public bool GetForward() { return m_forward; }
		public void SetForward(bool value) { m_forward = value; }
	}

	/// <summary>
	/// The accounts whose key pairs may sign URLs ("self" for the distribution's own account);
	/// enumerating it gives the other accounts.
	/// </summary>
	public class TrustedSignersConfig : IEnumerable<string>
	{
		private List<string> m_signers = new List<string>();

		public List<string> GetSigners() { return m_signers; }
		public void SetSigners(List<string> value) { m_signers = value; }

		public IEnumerator<string> GetEnumerator()
		{
			return m_signers.FindAll(s => s != "self").GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}
}

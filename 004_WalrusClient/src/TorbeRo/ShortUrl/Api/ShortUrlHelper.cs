using System;
using System.Configuration;
using System.IO;
using System.Net;

namespace TorbeRo.ShortUrl.Api
{
	/// <summary>
	/// Shortens links through a link-shortening service with the bit.ly v3 interface
	/// (GET /v3/shorten?longUrl=...&amp;format=txt answers the short link as text). The service's
	/// address is the ShortUrlServiceUrl setting of the program's .config.
	/// </summary>
	public class ShortUrlHelper
	{
		public enum ShortenUrlSite
		{
			Bitly
		}

		private readonly WebProxy m_proxy;

		public ShortUrlHelper(WebProxy proxy)
		{
			m_proxy = proxy;
		}

		public string GetShortUrl(string url, ShortenUrlSite site)
		{
			string service = ConfigurationManager.AppSettings["ShortUrlServiceUrl"];
			if (string.IsNullOrEmpty(service))
				throw new InvalidOperationException("No link-shortening service is set (ShortUrlServiceUrl).");
			WebRequest request = WebRequest.Create(service.TrimEnd('/') + "/v3/shorten?format=txt&longUrl=" + Uri.EscapeDataString(url));
			request.Proxy = m_proxy;
			using (WebResponse response = request.GetResponse())
			using (var reader = new StreamReader(response.GetResponseStream()))
				return reader.ReadToEnd().Trim();
		}
	}
}

using System;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Linq;
using TorbeRo.Client.Options;

namespace TorbeRo.S3Client.CloudFront
{
	/// <summary>
	/// The CloudFront REST API (version 2020-05-31, XML bodies) for an account, each request signed
	/// with Signature Version 4. The appSettings key CloudFrontServiceUrl names the endpoint of
	/// distributions; CloudFrontStandInUrl the one of streaming distributions, origin access
	/// identities and key pairs (stubs/cloudfront_server.py). Without them, Amazon's.
	/// </summary>
	public class CloudFrontClient
	{
		public static readonly XNamespace Xmlns = "http://cloudfront.amazonaws.com/doc/2020-05-31/";
		private const string Version = "/2020-05-31/";
		private readonly S3Settings m_settings;

		public CloudFrontClient(Settings settings)
		{
			m_settings = (S3Settings)settings;
		}

		/// <summary>
		/// Sends a request; returns the answer's XML (null when it has none) and its ETag.
		/// </summary>
		public XDocument Send(string method, string path, XElement body, string ifMatch, out string etag)
		{
			string setting = path.StartsWith("distribution") ? "CloudFrontServiceUrl" : "CloudFrontStandInUrl";
			string endpoint = ConfigurationManager.AppSettings[setting] ?? "https://cloudfront.amazonaws.com";
			var uri = new Uri(endpoint.TrimEnd('/') + Version + path);
			byte[] payload = body == null ? new byte[0] : Encoding.UTF8.GetBytes(body.ToString(SaveOptions.DisableFormatting));
			var request = (HttpWebRequest)WebRequest.Create(uri);
			request.Method = method;
			if (ifMatch != null)
				request.Headers["If-Match"] = ifMatch;
			Sign(request, uri, payload);
			if (body != null)
			{
				request.ContentType = "text/xml";
				using (Stream stream = request.GetRequestStream())
					stream.Write(payload, 0, payload.Length);
			}
			try
			{
				using (var response = (HttpWebResponse)request.GetResponse())
				using (var reader = new StreamReader(response.GetResponseStream()))
				{
					etag = response.Headers["ETag"];
					string text = reader.ReadToEnd();
					return text.Length == 0 ? null : XDocument.Parse(text);
				}
			}
			catch (WebException ex) when (ex.Response != null)
			{
				string text;
				using (var reader = new StreamReader(ex.Response.GetResponseStream()))
					text = reader.ReadToEnd();
				string code = text.StartsWith("<") && !text.StartsWith("<!") ? XDocument.Parse(text).Descendants().Where(e => e.Name.LocalName == "Code").Select(e => e.Value).FirstOrDefault() : null;
				if (code == "OptInRequired" || code == "NotSignedUp")
					throw new NotSignedInCloudFrontException(text);
				throw new ApplicationException(code ?? ((HttpWebResponse)ex.Response).StatusDescription, ex);
			}
		}

		/// <summary>
		/// Signature Version 4 for the service "cloudfront" in us-east-1.
		/// </summary>
		private void Sign(HttpWebRequest request, Uri uri, byte[] payload)
		{
			DateTime now = DateTime.UtcNow;
			string date = now.ToString("yyyyMMdd", CultureInfo.InvariantCulture);
			string time = now.ToString("yyyyMMdd'T'HHmmss'Z'", CultureInfo.InvariantCulture);
			string payloadHash = Hex(SHA256.Create().ComputeHash(payload));
			string host = uri.IsDefaultPort ? uri.Host : uri.Host + ":" + uri.Port;
			request.Headers["X-Amz-Date"] = time;
			request.Headers["X-Amz-Content-SHA256"] = payloadHash;
			string canonical = request.Method + "\n" + uri.AbsolutePath + "\n" + uri.Query.TrimStart('?') + "\n" +
				"host:" + host + "\nx-amz-content-sha256:" + payloadHash + "\nx-amz-date:" + time + "\n\n" +
				"host;x-amz-content-sha256;x-amz-date\n" + payloadHash;
			string scope = date + "/us-east-1/cloudfront/aws4_request";
			string toSign = "AWS4-HMAC-SHA256\n" + time + "\n" + scope + "\n" + Hex(SHA256.Create().ComputeHash(Encoding.UTF8.GetBytes(canonical)));
			byte[] key = Encoding.UTF8.GetBytes("AWS4" + m_settings.AWSSecret);
			foreach (string part in new[] { date, "us-east-1", "cloudfront", "aws4_request" })
				key = new HMACSHA256(key).ComputeHash(Encoding.UTF8.GetBytes(part));
			string signature = Hex(new HMACSHA256(key).ComputeHash(Encoding.UTF8.GetBytes(toSign)));
			request.Headers["Authorization"] = "AWS4-HMAC-SHA256 Credential=" + m_settings.AWSKey + "/" + scope +
				", SignedHeaders=host;x-amz-content-sha256;x-amz-date, Signature=" + signature;
		}

		private static string Hex(byte[] bytes)
		{
			var text = new StringBuilder();
			foreach (byte b in bytes)
				text.Append(b.ToString("x2"));
			return text.ToString();
		}
	}

	/// <summary>
	/// The account has not signed up for CloudFront.
	/// </summary>
	public class NotSignedInCloudFrontException : Exception
	{
		public NotSignedInCloudFrontException(string message)
			: base(message)
		{
		}
	}
}

using System;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml.Linq;
using Amazon.Runtime;
using Amazon.Runtime.Internal.Auth;
using Amazon.Util;

namespace TorbeRo.S3Client.IAM
{
	/// <summary>
	/// The IAM Query API (version 2010-05-08): form-encoded POSTs, each signed with Signature
	/// Version 4 for the service "iam" in us-east-1. The appSettings key IamServiceUrl names the
	/// endpoint; without it, Amazon's.
	/// </summary>
	public class IamClient
	{
		public static readonly XNamespace Xmlns = "https://iam.amazonaws.com/doc/2010-05-08/";
		private readonly ImmutableCredentials m_credentials;
		private readonly ClientConfig m_config;

		public IamClient(AWSCredentials credentials, ClientConfig config)
		{
			m_credentials = credentials.GetCredentials();
			m_config = config;
		}

		/// <summary>
		/// Runs an action with its parameters (name, value, name, value, ...); returns the answer.
		/// </summary>
		public XElement Call(string action, params string[] parameters)
		{
			var body = new StringBuilder("Action=" + action + "&Version=2010-05-08");
			for (int i = 0; i + 1 < parameters.Length; i += 2)
				body.Append("&" + parameters[i] + "=" + Uri.EscapeDataString(parameters[i + 1]));
			byte[] payload = Encoding.UTF8.GetBytes(body.ToString());
			var uri = new Uri((ConfigurationManager.AppSettings["IamServiceUrl"] ?? "https://iam.amazonaws.com").TrimEnd('/') + "/");
			var request = (HttpWebRequest)WebRequest.Create(uri);
			request.Method = "POST";
			request.ContentType = "application/x-www-form-urlencoded; charset=utf-8";
			if (m_config != null && !string.IsNullOrEmpty(m_config.ProxyHost))
				request.Proxy = new WebProxy(m_config.ProxyHost, m_config.ProxyPort);
			Sign(request, uri, payload);
			using (Stream stream = request.GetRequestStream())
				stream.Write(payload, 0, payload.Length);
			try
			{
				using (var response = (HttpWebResponse)request.GetResponse())
				using (var reader = new StreamReader(response.GetResponseStream()))
					return XDocument.Parse(reader.ReadToEnd()).Root;
			}
			catch (WebException ex) when (ex.Response != null)
			{
				string text;
				using (var reader = new StreamReader(ex.Response.GetResponseStream()))
					text = reader.ReadToEnd();
				XElement error = text.StartsWith("<") ? XDocument.Parse(text).Descendants().FirstOrDefault(e => e.Name.LocalName == "Error") : null;
				if (error == null)
					throw new IamException(ErrorCode.Unknown, ((HttpWebResponse)ex.Response).StatusDescription, ex);
				string code = error.Elements().Where(e => e.Name.LocalName == "Code").Select(e => e.Value).FirstOrDefault();
				ErrorCode errorCode;
				if (!Enum.TryParse(code, out errorCode))
					errorCode = ErrorCode.Unknown;
				throw new IamException(errorCode, error.Elements().Where(e => e.Name.LocalName == "Message").Select(e => e.Value).FirstOrDefault() ?? code, ex);
			}
		}

		private void Sign(HttpWebRequest request, Uri uri, byte[] payload)
		{
			DateTime now = DateTime.UtcNow;
			string time = now.ToString("yyyyMMdd'T'HHmmss'Z'", CultureInfo.InvariantCulture);
			string host = uri.IsDefaultPort ? uri.Host : uri.Host + ":" + uri.Port;
			const string signedHeaders = "content-type;host;x-amz-date";
			string canonical = "POST\n" + uri.AbsolutePath + "\n\ncontent-type:" + request.ContentType + "\nhost:" + host +
				"\nx-amz-date:" + time + "\n\n" + signedHeaders + "\n" + AWSSDKUtils.ToHex(AWS4Signer.ComputeHash(payload), true);
			request.Headers["X-Amz-Date"] = time;
			if (m_credentials.UseToken)
				request.Headers["X-Amz-Security-Token"] = m_credentials.Token;
			request.Headers["Authorization"] = AWS4Signer.ComputeSignature(m_credentials.AccessKey, m_credentials.SecretKey, "us-east-1", now, "iam", signedHeaders, canonical).ForAuthorizationHeader;
		}
	}

	public enum ErrorCode
	{
		Unknown,
		EntityAlreadyExists,
		NoSuchEntity,
		MalformedPolicyDocument,
		LimitExceeded,
		DeleteConflict
	}

	/// <summary>
	/// An error IAM answered, with its code.
	/// </summary>
	public class IamException : Exception
	{
		public IamException(ErrorCode code, string message, Exception inner)
			: base(message, inner)
		{
			Code = code;
		}

		public ErrorCode Code { get; private set; }
	}
}

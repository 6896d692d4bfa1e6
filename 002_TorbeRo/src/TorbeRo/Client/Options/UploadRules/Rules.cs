using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using Amazon.S3;
using Amazon.S3.Model;
using TorbeRo.Explorer.Console.Properties;
using TorbeRo.Explorer.Console.UploadRules;

namespace TorbeRo.Client.Options.UploadRules
{
	/// <summary>
	/// Uploads the file gzip-compressed, marked with Content-Encoding: gzip.
	/// </summary>
	[Serializable]
	public class CompressionRules : BaseRules
	{
		public override void Apply(PutObjectRequest request)
		{
			var packed = new FileStream(Path.GetTempFileName(), FileMode.Create, FileAccess.ReadWrite, FileShare.None, 4096, FileOptions.DeleteOnClose);
			using (var gzip = new GZipStream(packed, CompressionMode.Compress, true))
			{
				request.InputStream.CopyTo(gzip);
			}
			packed.Position = 0;
			request.InputStream = packed;
			request.Headers.ContentLength = packed.Length;
			request.Headers.ContentEncoding = "gzip";
		}

		public override string ToString()
		{
			return Resources.strRuleCompress;
		}
	}

	/// <summary>
	/// Has the storage encrypt the file (server-side, AES-256).
	/// </summary>
	[Serializable]
	public class EncryptionRules : BaseRules
	{
		public override void Apply(PutObjectRequest request)
		{
			request.ServerSideEncryptionMethod = ServerSideEncryptionMethod.AES256;
		}

		public override string ToString()
		{
			return Resources.strRuleEncrypt;
		}
	}

	/// <summary>
	/// One HTTP header a rule sets.
	/// </summary>
	[Serializable]
	public class HttpHeader
	{
		public string Name { get; set; }

		public string Value { get; set; }
	}

	/// <summary>
	/// Sends the file with the rule's HTTP headers.
	/// </summary>
	[Serializable]
	public class HttpHeaderRules : BaseRules
	{
		private List<HttpHeader> m_headers = new List<HttpHeader>();

		public List<HttpHeader> Headers
		{
			get { return m_headers; }
			set { m_headers = value ?? new List<HttpHeader>(); }
		}

		public override void Apply(PutObjectRequest request)
		{
			foreach (HttpHeader header in Headers)
			{
				request.Headers[header.Name] = header.Value;
			}
		}

		public override string ToString()
		{
			return Resources.strRuleHttpHeaders;
		}
	}
}

using System;
using System.Xml.Serialization;
using TorbeRo.Base.HttpUtil;

namespace TorbeRo.Client.Options
{
	/// <summary>
	/// Settings of an account on Amazon S3 or on a service that speaks the S3 protocol; the secret is
	/// kept only in encrypted form. ServicePoint is the host (and port, and base path) of an
	/// S3-compatible service.
	/// </summary>
	[Serializable]
	public class S3SettingsBase : Settings
	{
		public string AWSKey { get; set; }

		public override string UniqueName
		{
			get { return AWSKey; }
		}

		public string AWSSecretEncrypted { get; set; }

		public bool UseSSL { get; set; }

		public RequestStyle RequestStyle { get; set; }

		public string ServicePoint { get; set; }

		public bool IsMultipartSupported { get; set; }

		/// <summary>
		/// True when the service keeps access lists of buckets and objects.
		/// </summary>
		public bool IsAclSupported { get; set; } = true;

		[XmlIgnore]
		public string AWSSecret
		{
			get { return Decrypt(AWSSecretEncrypted); }
			set { AWSSecretEncrypted = Encrypt(value); }
		}
	}
}

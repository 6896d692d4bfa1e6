using System;
using System.Xml.Serialization;

namespace TorbeRo.Client.Options
{
	/// <summary>
	/// Settings of an account on an archive service that speaks the Glacier protocol; the secret is
	/// kept only in encrypted form.
	/// </summary>
	[Serializable]
	public class GlacierSettings : Settings
	{
		public string AWSKey { get; set; }

		public string AWSSecretEncrypted { get; set; }

		public AmazonAuthTypes AuthType { get; set; }

		public bool UseSSL { get; set; }

		[XmlIgnore]
		public string AWSSecret
		{
			get { return Decrypt(AWSSecretEncrypted); }
			set { AWSSecretEncrypted = Encrypt(value); }
		}
	}
}

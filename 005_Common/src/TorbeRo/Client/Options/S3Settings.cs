using System;
using System.Xml.Serialization;
using TorbeRo.Base.HttpUtil;

namespace TorbeRo.Client.Options
{
	/// <summary>
	/// Amazon S3 account settings; the secret is kept only in encrypted form.
	/// </summary>
	[Serializable]
	public partial class S3Settings : S3SettingsBase
	{
		public string AWSKey { get; set; }

		public string AWSSecretEncrypted { get; set; }

		public bool UseSSL { get; set; }

		public RequestStyle RequestStyle { get; set; }

		[XmlIgnore]
		public string AWSSecret
		{
			get { return Decrypt(AWSSecretEncrypted); }
			set { AWSSecretEncrypted = Encrypt(value); }
		}
	}
}

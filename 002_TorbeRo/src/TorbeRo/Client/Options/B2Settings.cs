using System;
using System.Xml.Serialization;
using TorbeRo.Base;

namespace TorbeRo.Client.Options
{
	/// <summary>
	/// Settings of a Backblaze B2 account; the application key is kept only in encrypted form.
	/// </summary>
	[Serializable]
	public class B2Settings : Settings
	{
		public B2Settings()
		{
			CloudType = CloudType.B2;
		}

		public string AccountId { get; set; }

		public string ApplicationKeyEncrypted { get; set; }

		[XmlIgnore]
		public string ApplicationKey
		{
			get { return Decrypt(ApplicationKeyEncrypted); }
			set { ApplicationKeyEncrypted = Encrypt(value); }
		}
	}
}

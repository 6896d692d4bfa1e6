using System;
using System.Xml.Serialization;
using TorbeRo.Base;

namespace TorbeRo.Client.Options
{
	/// <summary>
	/// Settings of a Nirvanix storage account; the password is kept only in encrypted form.
	/// </summary>
	[Serializable]
	public class NirvanixSettings : Settings
	{
		public NirvanixSettings()
		{
			CloudType = CloudType.Nirvanix;
		}

		public string ApplicationKey { get; set; }

		public string UserName { get; set; }

		public string PasswordEncrypted { get; set; }

		public bool UseSSL { get; set; }

		[XmlIgnore]
		public string Password
		{
			get { return Decrypt(PasswordEncrypted); }
			set { PasswordEncrypted = Encrypt(value); }
		}
	}
}

using System;
using System.Xml.Serialization;
using TorbeRo.Base;

namespace TorbeRo.Client.Options
{
	/// <summary>
	/// Settings of an FTP server account; the password is kept only in encrypted form.
	/// </summary>
	[Serializable]
	public class FtpSettings : Settings
	{
		public FtpSettings()
		{
			CloudType = CloudType.Ftp;
		}

		public string Host { get; set; }

		public int Port { get; set; }

		public string UserName { get; set; }

		public string PasswordEncrypted { get; set; }

		[XmlIgnore]
		public string Password
		{
			get { return Decrypt(PasswordEncrypted); }
			set { PasswordEncrypted = Encrypt(value); }
		}
	}
}

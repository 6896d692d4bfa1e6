using System;
using System.Xml.Serialization;

namespace TorbeRo.Client.Options
{
	/// <summary>
	/// Settings of an account on the SG users service; the password is kept only in encrypted form.
	/// </summary>
	[Serializable]
	public class SGSettings : Settings
	{
		public string AccountID { get; set; }

		public string Login { get; set; }

		public string PasswordEncrypted { get; set; }

		public bool UseSSL { get; set; }

		public string ServiceUrl { get; set; }

		public bool UseWindowsAuthentication { get; set; }

		[XmlIgnore]
		public string Password
		{
			get { return Decrypt(PasswordEncrypted); }
			set { PasswordEncrypted = Encrypt(value); }
		}
	}
}

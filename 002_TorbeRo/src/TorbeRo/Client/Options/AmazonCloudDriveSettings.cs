using System;
using System.Xml.Serialization;
using TorbeRo.Base;

namespace TorbeRo.Client.Options
{
	/// <summary>
	/// Settings of an Amazon Cloud Drive account: the access token its sign-in gave, kept only in
	/// encrypted form.
	/// </summary>
	[Serializable]
	public class AmazonCloudDriveSettings : Settings
	{
		public AmazonCloudDriveSettings()
		{
			CloudType = CloudType.AmazonCloudDrive;
		}

		public string TokenEncrypted { get; set; }

		[XmlIgnore]
		public string Token
		{
			get { return Decrypt(TokenEncrypted); }
			set { TokenEncrypted = Encrypt(value); }
		}
	}
}

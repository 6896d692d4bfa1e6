using System;
using TorbeRo.Base;

namespace TorbeRo.Client.Options
{
	/// <summary>
	/// Settings of an SFTP server account, which signs in with a password or a private key file.
	/// </summary>
	[Serializable]
	public class SFTPSettings : FtpSettings
	{
		public SFTPSettings()
		{
			CloudType = CloudType.Sftp;
		}

		public string PrivateKeyFile { get; set; }
	}
}

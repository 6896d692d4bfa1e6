using System;
using TorbeRo.Base;

namespace TorbeRo.Client.Options
{
	/// <summary>
	/// Settings of a NetApp storage account, which speaks the S3 protocol.
	/// </summary>
	[Serializable]
	public class NetAppSettings : S3SettingsBase
	{
		public NetAppSettings()
		{
			CloudType = CloudType.NetApp;
		}
	}
}

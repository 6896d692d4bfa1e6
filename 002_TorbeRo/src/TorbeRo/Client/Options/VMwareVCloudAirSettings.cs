using System;
using TorbeRo.Base;

namespace TorbeRo.Client.Options
{
	/// <summary>
	/// Settings of a vCloud Air storage account, which speaks the S3 protocol.
	/// </summary>
	[Serializable]
	public class VMwareVCloudAirSettings : S3SettingsBase
	{
		public VMwareVCloudAirSettings()
		{
			CloudType = CloudType.vCloudAir;
		}
	}
}

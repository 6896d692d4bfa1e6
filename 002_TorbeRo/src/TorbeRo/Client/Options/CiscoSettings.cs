using System;
using TorbeRo.Base;

namespace TorbeRo.Client.Options
{
	/// <summary>
	/// Settings of a Cisco storage account, which speaks the S3 protocol.
	/// </summary>
	[Serializable]
	public class CiscoSettings : S3SettingsBase
	{
		public CiscoSettings()
		{
			CloudType = CloudType.Cisco;
		}
	}
}

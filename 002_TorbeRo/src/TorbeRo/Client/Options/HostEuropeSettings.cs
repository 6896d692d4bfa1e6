using System;
using TorbeRo.Base;

namespace TorbeRo.Client.Options
{
	/// <summary>
	/// Settings of a Host Europe storage account, which speaks the S3 protocol.
	/// </summary>
	[Serializable]
	public class HostEuropeSettings : S3SettingsBase
	{
		public HostEuropeSettings()
		{
			CloudType = CloudType.HostEurope;
		}
	}
}

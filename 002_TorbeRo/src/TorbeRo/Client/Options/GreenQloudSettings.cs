using System;
using TorbeRo.Base;

namespace TorbeRo.Client.Options
{
	/// <summary>
	/// Settings of a GreenQloud storage account, which speaks the S3 protocol.
	/// </summary>
	[Serializable]
	public class GreenQloudSettings : S3SettingsBase
	{
		public GreenQloudSettings()
		{
			CloudType = CloudType.GreenQloud;
		}
	}
}

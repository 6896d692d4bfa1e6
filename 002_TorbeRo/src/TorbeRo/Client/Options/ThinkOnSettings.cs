using System;
using TorbeRo.Base;

namespace TorbeRo.Client.Options
{
	/// <summary>
	/// Settings of a ThinkOn storage account, which speaks the S3 protocol.
	/// </summary>
	[Serializable]
	public class ThinkOnSettings : S3SettingsBase
	{
		public ThinkOnSettings()
		{
			CloudType = CloudType.ThinkOn;
		}
	}
}

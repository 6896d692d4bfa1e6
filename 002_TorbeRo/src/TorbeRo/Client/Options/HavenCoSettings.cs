using System;
using TorbeRo.Base;

namespace TorbeRo.Client.Options
{
	/// <summary>
	/// Settings of a HavenCo storage account, which speaks the S3 protocol.
	/// </summary>
	[Serializable]
	public class HavenCoSettings : S3SettingsBase
	{
		public HavenCoSettings()
		{
			CloudType = CloudType.HavenCo;
		}
	}
}

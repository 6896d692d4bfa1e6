using System;
using TorbeRo.Base;

namespace TorbeRo.Client.Options
{
	/// <summary>
	/// Settings of a Hitachi storage account, which speaks the S3 protocol.
	/// </summary>
	[Serializable]
	public class HitachiSettings : S3SettingsBase
	{
		public HitachiSettings()
		{
			CloudType = CloudType.HitachiCloud;
		}
	}
}

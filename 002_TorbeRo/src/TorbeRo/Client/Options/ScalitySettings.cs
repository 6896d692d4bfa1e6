using System;
using TorbeRo.Base;

namespace TorbeRo.Client.Options
{
	/// <summary>
	/// Settings of a Scality S3-compatible storage account.
	/// </summary>
	[Serializable]
	public class ScalitySettings : S3SettingsBase
	{
		public ScalitySettings()
		{
			CloudType = CloudType.Scality;
		}
	}
}

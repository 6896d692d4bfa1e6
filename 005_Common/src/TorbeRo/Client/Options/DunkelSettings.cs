using System;
using TorbeRo.Base;

namespace TorbeRo.Client.Options
{
	/// <summary>
	/// Settings of a Dunkel S3-compatible storage account.
	/// </summary>
	[Serializable]
	public class DunkelSettings : S3SettingsBase
	{
		public DunkelSettings()
		{
			CloudType = CloudType.Dunkel;
		}
	}
}

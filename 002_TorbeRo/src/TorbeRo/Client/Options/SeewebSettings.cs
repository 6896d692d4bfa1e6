using System;
using TorbeRo.Base;

namespace TorbeRo.Client.Options
{
	/// <summary>
	/// Settings of a Seeweb storage account, which speaks the S3 protocol.
	/// </summary>
	[Serializable]
	public class SeewebSettings : S3SettingsBase
	{
		public SeewebSettings()
		{
			CloudType = CloudType.Seeweb;
		}
	}
}

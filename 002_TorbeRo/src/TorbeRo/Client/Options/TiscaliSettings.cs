using System;
using TorbeRo.Base;

namespace TorbeRo.Client.Options
{
	/// <summary>
	/// Settings of a Tiscali storage account, which speaks the S3 protocol.
	/// </summary>
	[Serializable]
	public class TiscaliSettings : S3SettingsBase
	{
		public TiscaliSettings()
		{
			CloudType = CloudType.Tiscali;
		}
	}
}

using System;
using TorbeRo.Base;

namespace TorbeRo.Client.Options
{
	/// <summary>
	/// Settings of an Akaza storage account, which speaks the S3 protocol.
	/// </summary>
	[Serializable]
	public class AkazaSettings : S3SettingsBase
	{
		public AkazaSettings()
		{
			CloudType = CloudType.Akaza;
		}
	}
}

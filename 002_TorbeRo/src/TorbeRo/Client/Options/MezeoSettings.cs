using System;
using TorbeRo.Base;

namespace TorbeRo.Client.Options
{
	/// <summary>
	/// Settings of a Mezeo storage account, which speaks the S3 protocol.
	/// </summary>
	[Serializable]
	public class MezeoSettings : S3SettingsBase
	{
		public MezeoSettings()
		{
			CloudType = CloudType.Mezeo;
		}
	}
}

using System;
using TorbeRo.Base;

namespace TorbeRo.Client.Options
{
	/// <summary>
	/// Settings of a Numergy storage account, which speaks the S3 protocol.
	/// </summary>
	[Serializable]
	public class NumergySettings : S3SettingsBase
	{
		public NumergySettings()
		{
			CloudType = CloudType.Numergy;
		}
	}
}

using System;
using TorbeRo.Base;

namespace TorbeRo.Client.Options
{
	/// <summary>
	/// Settings of a Caringo storage account, which speaks the S3 protocol.
	/// </summary>
	[Serializable]
	public class CaringoSettings : S3SettingsBase
	{
		public CaringoSettings()
		{
			CloudType = CloudType.Caringo;
		}
	}
}

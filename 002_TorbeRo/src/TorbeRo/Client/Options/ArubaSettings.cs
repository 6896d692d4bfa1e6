using System;
using TorbeRo.Base;

namespace TorbeRo.Client.Options
{
	/// <summary>
	/// Settings of an Aruba storage account, which speaks the S3 protocol.
	/// </summary>
	[Serializable]
	public class ArubaSettings : S3SettingsBase
	{
		public ArubaSettings()
		{
			CloudType = CloudType.Aruba;
		}
	}
}

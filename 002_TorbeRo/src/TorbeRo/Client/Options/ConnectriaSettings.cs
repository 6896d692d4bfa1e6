using System;
using TorbeRo.Base;

namespace TorbeRo.Client.Options
{
	/// <summary>
	/// Settings of a Connectria storage account, which speaks the S3 protocol.
	/// </summary>
	[Serializable]
	public class ConnectriaSettings : S3SettingsBase
	{
		public ConnectriaSettings()
		{
			CloudType = CloudType.Connectria;
		}
	}
}

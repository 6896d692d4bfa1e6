using System;
using TorbeRo.Base;

namespace TorbeRo.Client.Options
{
	/// <summary>
	/// Settings of a Verizon storage account, which speaks the S3 protocol.
	/// </summary>
	[Serializable]
	public class VerizonSettings : S3SettingsBase
	{
		public VerizonSettings()
		{
			CloudType = CloudType.Verizon;
		}
	}
}

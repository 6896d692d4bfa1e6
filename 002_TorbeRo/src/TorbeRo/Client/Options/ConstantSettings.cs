using System;
using TorbeRo.Base;

namespace TorbeRo.Client.Options
{
	/// <summary>
	/// Settings of a Constant storage account, which speaks the S3 protocol.
	/// </summary>
	[Serializable]
	public class ConstantSettings : S3SettingsBase
	{
		public ConstantSettings()
		{
			CloudType = CloudType.Constant;
		}
	}
}

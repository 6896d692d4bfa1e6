using System;
using TorbeRo.Base;

namespace TorbeRo.Client.Options
{
	/// <summary>
	/// Settings of an S3-compatible storage account, which speaks the S3 protocol.
	/// </summary>
	[Serializable]
	public class S3CompatibleSettings : S3SettingsBase
	{
		public S3CompatibleSettings()
		{
			CloudType = CloudType.S3Compatible;
		}
	}
}

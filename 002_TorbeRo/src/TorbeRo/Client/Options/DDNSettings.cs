using System;
using TorbeRo.Base;

namespace TorbeRo.Client.Options
{
	/// <summary>
	/// Settings of a DDN storage account, which speaks the S3 protocol.
	/// </summary>
	[Serializable]
	public class DDNSettings : S3SettingsBase
	{
		public DDNSettings()
		{
			CloudType = CloudType.ddn;
		}
	}
}

using System;
using TorbeRo.Base;

namespace TorbeRo.Client.Options
{
	/// <summary>
	/// Settings of an IDC Frontier storage account, which speaks the S3 protocol.
	/// </summary>
	[Serializable]
	public class IDCFrontierSettings : S3SettingsBase
	{
		public IDCFrontierSettings()
		{
			CloudType = CloudType.IDCFrontier;
		}
	}
}

using System;
using TorbeRo.Base;

namespace TorbeRo.Client.Options
{
	/// <summary>
	/// Settings of a Mandic storage account, which speaks the S3 protocol.
	/// </summary>
	[Serializable]
	public class MandicSettings : S3SettingsBase
	{
		public MandicSettings()
		{
			CloudType = CloudType.Mandic;
		}
	}
}

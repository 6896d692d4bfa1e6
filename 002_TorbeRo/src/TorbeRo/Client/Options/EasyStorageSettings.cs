using System;
using TorbeRo.Base;

namespace TorbeRo.Client.Options
{
	/// <summary>
	/// Settings of an EasyStorage storage account, which speaks the S3 protocol.
	/// </summary>
	[Serializable]
	public class EasyStorageSettings : S3SettingsBase
	{
		public EasyStorageSettings()
		{
			CloudType = CloudType.EasyStorage;
		}
	}
}

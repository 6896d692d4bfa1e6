using System;
using TorbeRo.Base;

namespace TorbeRo.Client.Options
{
	/// <summary>
	/// Settings of a DreamObjects storage account, which speaks the S3 protocol.
	/// </summary>
	[Serializable]
	public class DreamObjectsSettings : S3SettingsBase
	{
		public DreamObjectsSettings()
		{
			CloudType = CloudType.DreamObjects;
		}
	}
}

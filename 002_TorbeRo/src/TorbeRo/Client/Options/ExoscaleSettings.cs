using System;
using TorbeRo.Base;

namespace TorbeRo.Client.Options
{
	/// <summary>
	/// Settings of an Exoscale storage account, which speaks the S3 protocol.
	/// </summary>
	[Serializable]
	public class ExoscaleSettings : S3SettingsBase
	{
		public ExoscaleSettings()
		{
			CloudType = CloudType.Exoscale;
		}
	}
}

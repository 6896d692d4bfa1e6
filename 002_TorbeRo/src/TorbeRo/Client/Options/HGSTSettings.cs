using System;
using TorbeRo.Base;
using TorbeRo.Client.Options.HGST;

namespace TorbeRo.Client.Options
{
	/// <summary>
	/// Settings of an HGST storage account, which speaks the S3 protocol through one of several
	/// controllers.
	/// </summary>
	[Serializable]
	public class HGSTSettings : S3SettingsBase
	{
		public HGSTSettings()
		{
			CloudType = CloudType.HGST;
		}

		public HGSTController[] Controllers { get; set; }
	}
}

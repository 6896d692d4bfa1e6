using System;
using TorbeRo.Base;

namespace TorbeRo.Client.Options
{
	/// <summary>
	/// Settings of a Zettagrid storage account, which speaks the S3 protocol.
	/// </summary>
	[Serializable]
	public class ZettagridSettings : S3SettingsBase
	{
		public ZettagridSettings()
		{
			CloudType = CloudType.ZettaGrid;
		}
	}
}

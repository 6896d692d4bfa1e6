using System;

namespace TorbeRo.Client.Options
{
	/// <summary>
	/// Settings of a Walrus (Eucalyptus) storage account.
	/// </summary>
	[Serializable]
	public partial class WalrusSettings : S3SettingsBase
	{
	}
}

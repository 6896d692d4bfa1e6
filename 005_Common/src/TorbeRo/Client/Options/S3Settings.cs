using System;

namespace TorbeRo.Client.Options
{
	/// <summary>
	/// Amazon S3 account settings.
	/// </summary>
	[Serializable]
	public partial class S3Settings : S3SettingsBase
	{
	}
}

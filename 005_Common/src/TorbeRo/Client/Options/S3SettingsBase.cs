using System;

namespace TorbeRo.Client.Options
{
	/// <summary>
	/// Settings of an account on Amazon S3 or on a service that speaks the S3 protocol.
	/// </summary>
	[Serializable]
	public class S3SettingsBase : Settings
	{
	}
}

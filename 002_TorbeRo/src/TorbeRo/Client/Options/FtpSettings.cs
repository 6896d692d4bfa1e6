using System;

namespace TorbeRo.Client.Options
{
	/// <summary>
	/// Settings of an FTP server account.
	/// </summary>
	[Serializable]
	public class FtpSettings : Settings
	{
	}
}

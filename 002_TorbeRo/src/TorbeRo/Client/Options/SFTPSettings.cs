using System;

namespace TorbeRo.Client.Options
{
	/// <summary>
	/// Settings of an SFTP server account.
	/// </summary>
	[Serializable]
	public class SFTPSettings : Settings
	{
	}
}

using System;

namespace TorbeRo.Client.Options
{
	/// <summary>
	/// Settings of a Backblaze B2 account.
	/// </summary>
	[Serializable]
	public class B2Settings : Settings
	{
	}
}

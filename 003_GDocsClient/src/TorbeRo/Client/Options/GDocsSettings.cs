using System;

namespace TorbeRo.Client.Options
{
	/// <summary>
	/// Settings of a Google Drive (Google Docs) account.
	/// </summary>
	[Serializable]
	public class GDocsSettings : Settings
	{
	}
}

using System;
using TorbeRo.Base;

namespace TorbeRo.Client.Options
{
	/// <summary>
	/// A sync folder pair: the local folder whose files are copied to a folder of an account (a
	/// bucket, or a folder in one: "bucket/folder").
	/// </summary>
	[Serializable]
	public class SyncFolderSettings : Settings
	{
		public SyncFolderSettings()
		{
			CloudType = CloudType.FileSystem;
		}

		public string LocalFolder { get; set; }

		/// <summary>
		/// The name of the account the files go to.
		/// </summary>
		public string AccountName { get; set; }

		public string RemoteFolder { get; set; }
	}
}

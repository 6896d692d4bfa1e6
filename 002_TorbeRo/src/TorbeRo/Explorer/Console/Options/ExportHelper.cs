using System.IO;

namespace TorbeRo.Explorer.Console.Options
{
	/// <summary>
	/// Settings to import from another edition: its settings file and the lists kept beside it
	/// (sync folders, upload rules, favorites), under the names a settings folder gives them.
	/// </summary>
	public class ExportHelper
	{
		public Serializer Serializer { get; private set; }

		public SyncFolders SyncFolders { get; private set; }

		public UploadRules UploadRules { get; private set; }

		public Favorites Favorites { get; private set; }

		public static ExportHelper Load(string settingsFile)
		{
			string folder = Path.GetDirectoryName(Path.GetFullPath(settingsFile));
			return new ExportHelper
			{
				Serializer = Serializer.Load(settingsFile),
				SyncFolders = SyncFolders.Load(Path.Combine(folder, "sync.list")),
				UploadRules = UploadRules.Load(Path.Combine(folder, "rules.list")),
				Favorites = Favorites.Load(Path.Combine(folder, "favorites.xml"))
			};
		}
	}
}

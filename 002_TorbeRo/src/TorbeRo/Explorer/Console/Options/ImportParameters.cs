using System;
using TorbeRo.Shared.Dialogs;

namespace TorbeRo.Explorer.Console.Options
{
	/// <summary>
	/// Import options to custom import dialog
	/// </summary>
	public class ImportParameters
	{
		/// <summary>
		/// Import accounts in present
		/// </summary>
		public bool ImportAccounts;
		/// <summary>
		/// Merge with the current ones, otherwise replace
		/// </summary>
		public bool MergeAccounts;
		/// <summary>
		/// Holds the imported account settings used when ImportAccounts is set.
		/// </summary>
		public Serializer Serializer;
		public SyncFolders SyncFolders;
		public bool ImportUploadRules;
		/// <summary>
		/// Merge with the current ones, otherwise replace
		/// </summary>
		public bool MergeUploadRules;
		/// <summary>
		/// Upload rules
		/// </summary>
		public UploadRules UploadRules;
		public bool ImportFavorites;
		/// <summary>
		/// Merge with the current ones, otherwise replace
		/// </summary>
		public bool MergeFavorites;
		public Favorites Favorites;
		/// <summary>
		/// Master key handler
		/// </summary>
		public OptionsFactory.MasterKeyHandler MasterKeyHandler;
		/// <summary>
		/// Settings exported from free version
		/// </summary>
		public bool FromFree { get; set; }
	}
}

using System.Collections.Generic;

namespace TorbeRo.Client.IO
{
	/// <summary>
	/// Where a command can list, create folders and put files.
	/// </summary>
	public interface IStorageFolder
	{
		List<StorageItem> GetItems();

		Bucket CreateFolder(string name);

		/// <summary>
		/// The child of that name, whether or not it exists yet, to test or write.
		/// </summary>
		StorageItem CreateItem(string name);
	}
}

using TorbeRo.Client.IO;

namespace DavService.DAL
{
	/// <summary>
	/// A storage account opened for the service: its root and its folders by path.
	/// </summary>
	public interface IStorageSession
	{
		DavCollection GetRoot();

		DavCollection GetFolder(string path);
	}
}

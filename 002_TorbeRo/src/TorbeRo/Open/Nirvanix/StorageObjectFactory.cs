using TorbeRo.Client.Options;

namespace TorbeRo.Open.Nirvanix
{
	/// <summary>
	/// Makes the storage of a Nirvanix account's settings.
	/// </summary>
	public static class StorageObjectFactory
	{
		public static IStorage Create(NirvanixSettings settings)
		{
			return new NirvanixStorage(settings);
		}
	}
}

using TorbeRo.Client.Options;

namespace TorbeRo.Client
{
	/// <summary>
	/// The account a screen works on, by its settings.
	/// </summary>
	public class StorageUrl
	{
		public StorageUrl(Settings settings)
		{
			Settings = settings;
		}

		public Settings Settings { get; private set; }
	}
}

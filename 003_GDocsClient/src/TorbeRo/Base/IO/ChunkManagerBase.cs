using TorbeRo.Client.Chunks;

namespace TorbeRo.Base.IO
{
	/// <summary>
	/// Base of the stores that keep the manifests of chunked uploads beside the files of an account.
	/// </summary>
	public abstract class ChunkManagerBase
	{
		/// <param name="connection">The account the store works through; a store keeps its own.</param>
		/// <param name="settings">How uploads are chunked.</param>
		protected ChunkManagerBase(object connection, ChunkSettings settings)
		{
			ChunkSettings = settings;
		}

		protected ChunkSettings ChunkSettings { get; private set; }
	}
}

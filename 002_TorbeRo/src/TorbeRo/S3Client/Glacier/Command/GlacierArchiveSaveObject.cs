using TorbeRo.Client.Command.CommandQueue.SerializationItems;

namespace TorbeRo.S3Client.Glacier.Command
{
	/// <summary>
	/// The saved form of a Glacier archive retrieval.
	/// </summary>
	public abstract class GlacierArchiveSaveObject : QueueSerializationItemBase
	{
	}
}

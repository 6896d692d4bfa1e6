using TorbeRo.Client.Command.CommandQueue.SerializationItems;

namespace TorbeRo.S3Client.Glacier.Command.SerializationItems
{
	/// <summary>
	/// The saved form of a copy to or from a Glacier vault.
	/// </summary>
	public abstract class CommandGlacierCopyQueueSerializationItem : QueueSerializationItemBase
	{
	}
}

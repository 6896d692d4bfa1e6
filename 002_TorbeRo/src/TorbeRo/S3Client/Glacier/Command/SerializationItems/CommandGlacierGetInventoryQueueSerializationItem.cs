using TorbeRo.Client.Command.CommandQueue.SerializationItems;

namespace TorbeRo.S3Client.Glacier.Command.SerializationItems
{
	/// <summary>
	/// The saved form of a Glacier inventory request.
	/// </summary>
	public abstract class CommandGlacierGetInventoryQueueSerializationItem : QueueSerializationItemBase
	{
	}
}

using TorbeRo.Client.Command.CommandQueue.SerializationItems;

namespace TorbeRo.Client.Backblaze.Command.SerializationItems
{
	/// <summary>
	/// The saved form of a copy to or from B2.
	/// </summary>
	public abstract class CommandB2CopyQueueSerializationItem : QueueSerializationItemBase
	{
	}
}

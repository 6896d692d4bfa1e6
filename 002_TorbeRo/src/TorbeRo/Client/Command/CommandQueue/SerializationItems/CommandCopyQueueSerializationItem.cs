namespace TorbeRo.Client.Command.CommandQueue.SerializationItems
{
	/// <summary>
	/// The saved form of a copy between storages; each storage's copy command gives its own kind.
	/// </summary>
	public abstract class CommandCopyQueueSerializationItem : QueueSerializationItemBase
	{
	}
}

using TorbeRo.Client.Command.CommandQueue.SerializationItems;

namespace TorbeRo.Client.SFTPClient.Command.SerializationItems
{
	/// <summary>
	/// The saved form of a copy to or from an SFTP server.
	/// </summary>
	public abstract class CommandSFTPCopyQueueSerializationItem : QueueSerializationItemBase
	{
	}
}

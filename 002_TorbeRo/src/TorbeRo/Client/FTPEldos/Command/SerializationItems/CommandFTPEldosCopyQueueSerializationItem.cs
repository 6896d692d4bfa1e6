using TorbeRo.Client.Command.CommandQueue.SerializationItems;

namespace TorbeRo.Client.FTPEldos.Command.SerializationItems
{
	/// <summary>
	/// The saved form of a copy to or from an FTP server.
	/// </summary>
	public abstract class CommandFTPEldosCopyQueueSerializationItem : QueueSerializationItemBase
	{
	}
}

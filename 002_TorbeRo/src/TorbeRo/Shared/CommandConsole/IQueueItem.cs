using TorbeRo.Client.Command;

namespace TorbeRo.Shared.CommandConsole
{
	/// <summary>
	/// One entry of a command queue.
	/// </summary>
	public interface IQueueItem
	{
		ICloudCommand GetCommand();

		TorbeRo.Client.Command.CommandQueue.QueueItemStatus GetStatus();
	}
}

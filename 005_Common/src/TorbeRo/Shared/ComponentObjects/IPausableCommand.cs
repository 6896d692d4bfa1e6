using TorbeRo.Base;
using TorbeRo.Client.Command.CommandQueue.SerializationItems;

namespace TorbeRo.Shared.ComponentObjects
{
	/// <summary>
	/// A command that can be saved with the queue and restored from what it saved.
	/// </summary>
	public interface IPausableCommand
	{
		bool IsInProgress();

		/// <summary>
		/// What to save of the command, or null when it cannot be saved.
		/// </summary>
		QueueSerializationItemBase GetSerializationItem(AccountList accounts);

		void AttachSerializationItem(QueueSerializationItemBase item);
	}
}

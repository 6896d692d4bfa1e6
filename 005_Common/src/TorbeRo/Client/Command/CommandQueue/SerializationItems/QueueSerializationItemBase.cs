using TorbeRo.Base;
using TorbeRo.Shared.ComponentObjects;

namespace TorbeRo.Client.Command.CommandQueue.SerializationItems
{
	/// <summary>
	/// What a saved queue keeps of one command.
	/// </summary>
	public abstract class QueueSerializationItemBase
	{
		/// <summary>
		/// Makes the command again on the given accounts; null when it cannot be restored.
		/// </summary>
		public abstract IPausableCommand ToQueueSerializable(AccountList accounts, AclOptions cancelable);
	}
}

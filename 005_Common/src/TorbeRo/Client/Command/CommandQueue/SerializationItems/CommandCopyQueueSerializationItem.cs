using TorbeRo.Base;
using TorbeRo.Shared.ComponentObjects;

namespace TorbeRo.Client.Command.CommandQueue.SerializationItems
{
	/// <summary>
	/// The saved form of a copy or move between storages: the accounts by name and the paths. It
	/// is restored when both accounts still exist and the destination is still a folder.
	/// </summary>
	public class CommandCopyQueueSerializationItem : QueueSerializationItemBase
	{
		public CommandType CommandType { get; set; }

		public string SourceAccount { get; set; }

		public string SourcePath { get; set; }

		public string DestinationAccount { get; set; }

		public string DestinationPath { get; set; }

		public override IPausableCommand ToQueueSerializable(AccountList accounts, AclOptions cancelable)
		{
			CloudAccount source = accounts.Find(SourceAccount);
			CloudAccount destination = accounts.Find(DestinationAccount);
			if (source == null || destination == null)
				return null;
			StorageItem item = source.FindItem(SourcePath);
			var folder = destination.FindItem(DestinationPath) as Bucket;
			if (item == null || folder == null)
				return null;
			var factory = new CommandFactoryBase();
			return (IPausableCommand)factory.CreateCommandStub(item, folder, null, CommandType, null);
		}
	}
}

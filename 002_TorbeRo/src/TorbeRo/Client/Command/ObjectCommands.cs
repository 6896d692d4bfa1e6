using System.Collections.Generic;

namespace TorbeRo.Client.Command
{
	/// <summary>
	/// Writes the access list the ACL editor made (Parameters: an AclPrincipalMap) onto an item, and
	/// with ModifyACLRecursive onto everything under a bucket or folder too.
	/// </summary>
	public class AclCommand : ExecutableCommand
	{
		public AclCommand(CommandType commandType, StorageItem source)
			: base(commandType, source, null)
		{
		}

		protected override void RunInternal()
		{
			var acl = (AclPrincipalMap)Parameters;
			var items = new List<StorageItem> { Source };
			for (int i = 0; i < items.Count && !IsCancelled; i++)
			{
				var folder = items[i] as Bucket;
				if (folder != null && CommandType == CommandType.ModifyACLRecursive)
					items.AddRange(folder.GetItems());
				if (folder == null || folder.ItemType == IO.ObjectType.Bucket)
					acl.ApplyTo(items[i]);
			}
		}
	}
}

using System.Collections.Generic;
using System.IO;
using TorbeRo.Explorer.Console;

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

	/// <summary>
	/// Writes the HTTP headers of the headers dialog (Parameters: HttpHeaderData) onto a file.
	/// </summary>
	public class SetHttpHeadersCommand : ExecutableCommand
	{
		public SetHttpHeadersCommand(StorageItem source)
			: base(CommandType.SetHttpHeaders, source, null)
		{
		}

		protected override void RunInternal()
		{
			((FileItem2)Source).Headers = ((HttpHeaderData)Parameters).Headers;
		}
	}

	/// <summary>
	/// Makes an older version of an S3 object its current one.
	/// </summary>
	public class RestoreVersionCommand : ExecutableCommand
	{
		public RestoreVersionCommand(StorageItem source)
			: base(CommandType.RestoreVersion, source, null)
		{
		}

		protected override void RunInternal()
		{
			((S3FileItem)Source).Restore();
		}
	}

	/// <summary>
	/// Opens a file (or one version of it) with the program the desktop opens its kind of file
	/// with, from a copy in the temporary folder.
	/// </summary>
	public class OpenCommand : ExecutableCommand
	{
		public OpenCommand(StorageItem source)
			: base(CommandType.Open, source, null)
		{
		}

		protected override void RunInternal()
		{
			string path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Source.Name);
			using (Stream input = Source.GetFileStream(this))
			using (Stream output = File.Create(path))
				input.CopyTo(output);
			BrowserLauncher.Open(path);
		}
	}
}

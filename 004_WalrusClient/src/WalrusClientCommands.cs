/*
 * Supplies the Walrus command set and the strategy that picks among it.
 * CloudCopyStrategy.CreateCommandStub maps each command type to a command class. Most of these
 * classes run in the same order: build an optional ACL follow-up with
 * CopyCommandHelper.CreateCopyCommand, apply the header policy, run the base transfer, then run
 * the follow-up. CloudCopyStrategy also decides when a copy can stay on the server, batches list
 * and copy commands behind ManualResetEvents, and hands out a new SharedWalrusStrategy per run.
 * CopyCommandHelper chooses which ACL to reapply on the destination from the copy options and the
 * destination's existence, and merges headers per the keep-headers policy.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;

using TorbeRo.Base.HttpUtil;
using TorbeRo.Base.Options;
using TorbeRo.Client.Command;
using TorbeRo.Client.Command.Parameters;
using TorbeRo.Client.IO;
using TorbeRo.Client.Options;
using TorbeRo.Client.Security;

#region Commands
public class RemoveSharedItemCommand : CopyCommandContext
{
	public RemoveSharedItemCommand(FileSystemEntry source, DirectoryEntry destination) : base(source, destination)
	{
		this.CommandType = CommandType.Custom;
	}
	public RemoveSharedItemCommand(object p) : base(p)
	{
		this.CommandType = CommandType.Custom;
	}
	protected override void RunInternal()
	{
		// For an account whose settings are not WalrusSettings the command does nothing.
		if(Account.GetSettings() is WalrusSettings)
		{
			((WalrusSettings)Account.GetSettings()).SharedToMe.Remove(this.Account.DisplayName);
		}
	}
}
/// <summary>
/// Class CreateFileCommand.
/// </summary>
public class CreateFileCommand : CopyCommandContext
{
	/// <summary>
	/// Initializes a new instance of the <see cref="CreateFileCommand"/> class.
	/// </summary>
	/// <param name="source">The source.</param>
	/// <param name="destination">The destination.</param>
	public CreateFileCommand(FileSystemEntry source, DirectoryEntry destination)
		: base(source, destination)
	{
	}
	/// <summary>
	/// Initializes a new instance of the <see cref="CreateFileCommand"/> class.
	/// </summary>
	/// <param name="parameters">The parameters.</param>
	public CreateFileCommand(object parameters)
		: base(parameters)
	{
	}

	/// <summary>
	/// Runs the actual command.
	/// </summary>
	protected override void RunInternal()
	{
		// The new entry takes its name from the source's D(). The cast below throws
		// InvalidCastException when the source is not a ChunkedEntry.
		var file = this.Destination.CreateFileInfo(this.Source.D());
		var chunkedSource = (ChunkedEntry)this.Source;
		chunkedSource.Upload(file, this);
	}
}
public class PrepareAndRunCommand : GK
{
	public PrepareAndRunCommand(FileSystemEntry source, DirectoryEntry destination, gh strategy) : base(source, destination, strategy)
	{
	}

	protected override void RunInternal()
	{
		// When Account is a DirectoryEntry whose l() has any elements, nothing runs at all, not
		// even the base transfer.
		if (Account is DirectoryEntry && ((DirectoryEntry)Account).l().Length > 0)
			return;

		// Built before the transfer, so the destination's existence and current ACL are read as
		// they were before base.RunInternal writes to it.
		ByteCountingSource aclCommand = CopyCommandHelper.CreateCopyCommand(this);
		CopyCommandHelper.ApplyHeaderPolicy(this);
		base.RunInternal();
		// The ACL follow-up is null when CreateCopyCommand found nothing to reapply.
		if (aclCommand != null)
			aclCommand.Run();
	}
}
public class PrepareOrSkipCommand : GP
{
	public PrepareOrSkipCommand(FileSystemEntry source, DirectoryEntry destination, gh strategy) : base(source, destination, strategy)
	{
	}
	protected override void RunInternal()
	{
		// Unlike PrepareAndRunCommand, this case hands control to base.A() instead of returning
		// with nothing done.
		if (Account is DirectoryEntry && ((DirectoryEntry)Account).l().Length > 0)
		{
			base.A();
			return;
		}

		ByteCountingSource aclCommand = CopyCommandHelper.CreateCopyCommand(this);
		CopyCommandHelper.ApplyHeaderPolicy(this);
		base.RunInternal();
		if (aclCommand != null)
			aclCommand.Run();
	}
}

public class ExistenceAwareCommand : gb
{
	public ExistenceAwareCommand(FileSystemEntry source, DirectoryEntry destination, gh strategy) : base(source, destination, strategy)
	{
	}

	protected override void RunInternal()
	{
		// Passing true ignores the upload option and copies a BlobFile source's ACL onto the
		// destination instead.
		ByteCountingSource aclCommand = CopyCommandHelper.CreateCopyCommand(this, true);
		CopyCommandHelper.ApplyHeaderPolicy(this);
		base.RunInternal();
		if (aclCommand != null)
			aclCommand.Run();
	}
}

public class PostRunCommand : gG
{
	public PostRunCommand(FileSystemEntry source, DirectoryEntry destination, gh strategy) : base(source, destination, strategy)
	{
	}

	protected override void RunInternal()
	{
		// No header policy is applied on this path, only the ACL follow-up.
		ByteCountingSource aclCommand = CopyCommandHelper.CreateCopyCommand(this);
		base.RunInternal();
		if (aclCommand != null)
			aclCommand.Run();
	}

}

public class MoveToFolderCommand : gd
{
	public MoveToFolderCommand(FileSystemEntry source, DirectoryEntry destination, gh strategy) : base(source, destination, strategy)
	{
	}

	protected override void RunInternal()
	{
		Eh fileAcl = new Eh(this.Source.FullName);
		// The cast inside throws when a() is true and the source is not a ChunkTarget.
		if (((EG)fileAcl).a())
		{
			((ChunkTarget)this.Source).A(fileAcl.h());
		}


		ByteCountingSource command = null;
		// The follow-up CopyCommand is prepared only for a Walrus destination, and it runs after
		// the base transfer.
		if (this.Destination is WalrusFolder)
		{
			FileSystemEntry destination = this.Destination;
			if (this.Source is ChunkTarget)
			{
				// The file name comes from the parameters' a() when that yields a value, else from
				// the source's DisplayName.
				var sourceName = (CommandParameters as gI ?? new gI()).a() ?? this.Source.DisplayName;
				destination = new BlobFile(((FileSystemEntry)this.Destination).GetSettings(), null, ((WalrusFolder)this.Destination).GetBucketName(), string.Format(Resources2.StringTable.GetString0(), destination.FullName, sourceName), 0L, DateTime.MinValue);
			}
			command = new CopyCommand(destination, null);
			command.Parameters = this.Parameters;
		}
		
		base.RunInternal();

		if (command != null)
		    command.Run();
	}
}
public class DeferredRunCommand : gG
{
	public DeferredRunCommand(FileSystemEntry source, DirectoryEntry destination, gh strategy) : base(source, destination, strategy)
	{
	}

	protected override void RunInternal()
	{
		ByteCountingSource aclCommand = CopyCommandHelper.CreateCopyCommand(this);

		base.RunInternal();
		
		if (aclCommand != null)
			aclCommand.Run();
	}

}
#endregion

public class CloudCopyStrategy : GM
{
	/// <summary>
	/// A public delegate field rather than an event; a handler that sets Cancel stops the
	/// server-side path and the base work.
	/// </summary>
	public CancelEventHandler CancelRequested;

	public CloudCopyStrategy() : base()
	{

	}

	/// <summary>
	/// Checks if we could just copy data on the server side
	/// </summary>
	/// <param name="o"></param>
	/// <returns>true - only server copy, false otherwise</returns>
	public bool IsServerSideCopyAllowed(CommandArgs o)
	{
		// Each check below returns false on failure. True needs all of these: both B() and b() are
		// WalrusFolders, CompareWalrusCredential is false, the command is Copy or Move, the server
		// copy option is on, and B()'s item info is a Root that reports public.
		if (o == null) return false;
		// Check if it is walrus client
		if (!(o.B() is WalrusFolder) || !(o.b() is WalrusFolder))
			return false;

		// When B() has no WalrusSettings the credential check is skipped. Otherwise the cast of
		// b()'s settings throws if they are not WalrusSettings.
		if ((((FileSystemEntry)o.B()).GetSettings() as WalrusSettings) != null)
		{
			if (((WalrusSettings)((FileSystemEntry)o.B()).GetSettings()).CompareWalrusCredential((WalrusSettings)((FileSystemEntry)o.b()).GetSettings()))
				return false;
		}

		// Check if it copy or move command
		if (o.a() != CommandType.Copy && o.a() != CommandType.Move)
			return false;

		// Check if the server side copy/move are enabled
		if (SettingsProvider.A().a().CopyMoveOptions.B() == false)
			return false;

		var folder = ((WalrusFolder)o.B()).GetItemInfo();
		// Check if it the root folder
		if (folder == null || ((FileSystemEntry)folder).d() != ObjectType.Root) return false;
		return folder.IsPublic();
	}

	/// <summary>
	/// Runs this command.
	/// </summary>
	protected override void A(Object sender, DoWorkEventArgs i)
	{
		CommandArgs command = (CommandArgs)i.Argument;

		// When allowed, b()'s item info is marked external before base.A runs; with no handler
		// attached the work is never cancelled.
		if (IsServerSideCopyAllowed(command))
		{
			var cancellationComplete = false;
			if (CancelRequested != null)
			{
				var args = new CancelEventArgs(false);
				CancelRequested(this, args);
				cancellationComplete = args.Cancel;
			}

			if (cancellationComplete) return; // work was cancelled
			((WalrusFolder)command.b()).GetItemInfo().SetExternal(true);
		}

		base.A(sender, i);
	}

	/// <summary>
	/// Creates the remove external bucket command.
	/// </summary>
	/// <param name="account">The account.</param>
	protected override ByteCountingSource CreateRemoveExternalBucket(FileSystemEntry account)
	{
		// The cast to object selects the parameters constructor, which sets CommandType to Custom.
		return new RemoveSharedItemCommand((object)account);
	}

	protected override void a(CommandArgs args)
	{
		// Each directory gets its own event. They are set only after
		// the list and the rename steps have been handed to base.
		ManualResetEvent dependency = null;
		var dependencies = new List<ManualResetEvent>();
		var finish = new ManualResetEvent(false);
		var list = new List<ByteCountingSource>();
		// The first command is given the shared finish event, as is every plain file copy below.
		list.Add(new Go(args.C(), finish));
		foreach (FileSystemEntry item in args.A())
		{
			if (item is DirectoryEntry)
			{
				dependency = new ManualResetEvent(false);
				dependencies.Add(dependency);
				// A directory that is not an ObjectClient contributes no command, but its event is
				// still created and later set.
				list.AddRange(this.A(item, dependency, finish));
			}
			else
			{
				var copy = new CopyCommand(item, null);
				copy.A(finish);
				list.Add(copy);
			}
		}

		base.A(list, args);

		if (args.a() == CommandType.Rename)
		{
			foreach (FileSystemEntry item in args.A())
			{
				// The cast runs for every item, directories or not, and throws if args.C() is not
				// a ho.
				var parameter = (ho)args.C();
				if (item is DirectoryEntry)
				{
					var itemFinished = new ManualResetEvent(false);
					try
					{
						base.A(item, itemFinished, args);
						// dependency here is the event created for the last directory of the first
						// loop, or null when there was none.
						base.A((DirectoryEntry)item, (object)parameter, args, dependency);
					}
					finally
					{
						// Set in finally, so the event is signalled even when either base call
						// throws.
						itemFinished.Set();
					}
				}
			}
		}

		foreach (ManualResetEvent dependencyEvent in dependencies)
			dependencyEvent.Set();
	}

	/// <summary>
	/// Creates the command.
	/// </summary>
	/// <param name="account">The account.</param>
	/// <param name="destination">The destination.</param>
	/// <param name="strategy">The strategy.</param>
	/// <param name="commandType">Type of the command.</param>
	/// <param name="parameters">The parameters.</param>
	public override ByteCountingSource CreateCommandStub(FileSystemEntry account, DirectoryEntry destination, gh strategy, CommandType commandType, Object parameters)
	{
		ByteCountingSource command = null;
		switch (commandType)
		{
			case CommandType.Delete:
				// For Delete, Move, Copy and Preserve, null is returned when ObjectTypeChecks.IsOneOf
				// matches the entry's type against Folder or Object. Callers must accept a null
				// command.
				if (ObjectTypeChecks.IsOneOf(account.d(), new object[] { ObjectType.Folder, ObjectType.Object }))
					return null;
				command = base.CreateCommandStub(account, destination, strategy, commandType, parameters);
				break;
			case CommandType.Move:
				if (ObjectTypeChecks.IsOneOf(account.d(), new object[] { ObjectType.Folder, ObjectType.Object }))
					return null;
				command = new PrepareAndRunCommand(account, destination, strategy);
				break;
			case CommandType.Copy:
				if (ObjectTypeChecks.IsOneOf(account.d(), new object[] { ObjectType.Folder, ObjectType.Object }))
					return null;
				command = new PrepareOrSkipCommand(account, destination, strategy);
				break;
			case CommandType.Preserve:
				if (ObjectTypeChecks.IsOneOf(account.d(), new object[] { ObjectType.Folder, ObjectType.Object }))
					return null;
				command = new ExistenceAwareCommand(account, destination, strategy);
				break;
			// CreateFolder, Restore, RestoreVersion, Custom and Download are built whatever the
			// entry's type.
			case CommandType.CreateFolder:
				command = new CreateFileCommand(account, destination);
				break;
			case CommandType.Restore:
				command = new PostRunCommand(account, destination, strategy);
				break;
			case CommandType.RestoreVersion:
				command = new DeferredRunCommand(account, destination, strategy);
				break;
			case CommandType.Custom:
				command = new RemoveSharedItemCommand(account, null);
				break;
			case CommandType.Download:
				command = new MoveToFolderCommand(account, destination, strategy);
				break;
			// These two types use a plain CopyCommand with no destination and no strategy.
			case CommandType.Synchronize:
			case CommandType.SyncToCloud:
				command = new CopyCommand(account, null);
				break;
			default:
				command = base.CreateCommandStub(account, destination, strategy, commandType, parameters);
				break;
		}
		// Only reached after the switch, so the early null returns skip this assignment.
		command.Parameters = parameters;
		return command;
	}

	protected override void A(CommandArgs args)
	{
		var list = new List<ByteCountingSource>();
		// The first command is built from the parent B() and the new name C().
		list.Add(new Gh(args.B(), (string)args.C()));
		var copyAclOption = SettingsProvider.A().a().CopyMoveOptions.C();
		// When inheritance is not Enable, a copy command for the new folder reapplies an ACL found
		// from the parent upward. For example, FullName "docs/" and name "new" give "docs/new"
		// plus the folder suffix. The command is queued only when such an ACL exists.
		if (copyAclOption != PermissionsInheritance.Enable)
		{
			var folderPath = ((FileSystemEntry)args.B()).FullName + (string)args.C() + Resources2.StringTable.GetString1();
			FileSystemEntry folder = new WalrusFolder(((FileSystemEntry)args.B()).GetSettings(), ((WalrusFolder)args.B()).GetBucketName(), folderPath);
			ByteCountingSource command = new CopyCommand(folder, null);
			var destinationAcl = CloudCopyStrategy.A(args.B() as WalrusFolder);
			if (destinationAcl != null)
			{
				command.Parameters = destinationAcl;
				list.Add(command);
			}
		}

		base.A(list, args);
	}

	private List<ByteCountingSource> A(FileSystemEntry source, ManualResetEvent dependency, ManualResetEvent finish)
	{
		// Only ObjectClient sources get a command; it receives the directory's event through a()
		// and the shared finish event through A().
		var result = new List<ByteCountingSource>();
		if (source is ObjectClient)
		{
			var command = new CopyCommand(source, null);
			command.a(dependency);
			command.A(finish);
			result.Add(command);
		}
		return result;
	}

	/// <summary>
	/// Gets the acl.
	/// </summary>
	/// <param name="folder"></param>
	/// <returns>CloudClientACL.</returns>
	private static CloudClientACL A(WalrusFolder folder)
	{
		// Recursion ends at null, which happens once a parent is not a WalrusFolder.
		if (folder == null) return null;

		CloudClientACL acl;
		try
		{
			// If reading this folder's ACL throws, the same lookup is retried on its parent J().
			// So a failing folder under a readable parent yields the parent's ACL.
			acl = FakeCloudClientACL.Clone(((FileSystemEntry)folder).C());
		}
		catch (Exception)
		{
			// do not report an exception
			acl = A(((DirectoryEntry)folder).J() as WalrusFolder);
		}
		return acl;
	}

	/// <summary>
	/// Gets the strategy.
	/// </summary>
	protected override CopyStrategy GetStrategy()
	{
		// A new instance per call keeps the per-run fields of SharedWalrusStrategy apart; only its
		// static event is shared.
		return (new SharedWalrusStrategy());
	}

	protected override object a(FileSystemEntry source)
	{
		object result;
		try
		{
			// A BlobFile yields its cloned ACL with its headers; any exception is logged and gives
			// null instead of propagating.
			if (source is BlobFile)
			{
				result = new gl((CloudClientACL)FakeCloudClientACL.Clone(source.C()), ((BlobFile)source).Headers);
			}
			else
			{
				result = base.a(source);
			}
		}
		catch (Exception er)
		{
			LogFacade.Warn(Resources2.StringTable.GetString2(), er);
			result = null;
		}
		return result;
	}
	protected override Boolean A(DirectoryEntry target)
	{
		// False only for a WalrusFolder whose D() equals the folder suffix string; every other
		// target gives true.
		if (target is WalrusFolder && ((FileSystemEntry)target).D() == Resources2.StringTable.GetString1())
		{
			return false;
		}
		return true;
	}

}

internal static class CopyCommandHelper
{
	public static ByteCountingSource CreateCopyCommand(CopyCommandContext dataToGet)
	{
		return CreateCopyCommand(dataToGet, false);
	}

	public static ByteCountingSource CreateCopyCommand(CopyCommandContext dataToGet, Boolean copyPermissionsPreserve)
	{
		ByteCountingSource command = null;
		// When CommandParameters is not a gI, the fallback object is not stored. The existence
		// state recorded below is then lost, and ApplyHeaderPolicy computes it again.
		gI walrusParameters = dataToGet.CommandParameters as gI ?? new gI();

		// These defaults apply only to Walrus destinations; any other destination returns null.
		Boolean copyAclUploadYN = true;
		Boolean copyAclDownloadYN = false;
		Boolean copyAclPrevent = false;

		if (dataToGet.Destination is WalrusFolder)
		{

			var copyAclOption = SettingsProvider.A().a().CopyMoveOptions.C();
			// Preserve mode always takes the download branch below.
			if (copyPermissionsPreserve)
			{
				copyAclUploadYN = false;
				copyAclDownloadYN = true;
				copyAclPrevent = false;
			}
			else
			{
				copyAclDownloadYN = SettingsProvider.A().a().CopyMoveOptions.c();
				copyAclUploadYN = SettingsProvider.A().a().CopyMoveOptions.D();
				copyAclPrevent = copyAclOption != PermissionsInheritance.Enable;
			}

			FileSystemEntry destination = dataToGet.Destination;
			// For a ChunkTarget source the checks use the destination file entry, named from the
			// parameters' a() or else the source's D().
			if (dataToGet.Source is ChunkTarget)
			{
				String destinationName = String.IsNullOrEmpty(walrusParameters.a()) ? dataToGet.Source.D() : walrusParameters.a();
				destination = dataToGet.Destination.CreateFileInfo(destinationName);
			}

			if (copyAclUploadYN)
			{
				// An existing destination records Set, and its own current ACL is reapplied after
				// the transfer. A missing one records Skip and leaves copyAclPrevent as the
				// options set it.
				walrusParameters.A(destination.Exists ? ExistState.Set : ExistState.Skip);
				if (walrusParameters.A() == ExistState.Set)
				{
					command = new CopyCommand(destination, null);
					command.Parameters = FakeCloudClientACL.Clone(destination.C());
					copyAclPrevent = false;
				}
			}
			else if (copyAclDownloadYN && dataToGet.Source is BlobFile)
			{
				command = new CopyCommand(destination, null);
				command.Parameters = FakeCloudClientACL.Clone(dataToGet.Source.C());
				copyAclPrevent = false;
			}

			// Example: upload on, destination missing, inheritance not Enable. The state is Skip,
			// so this block runs and uses the folder ACL from B() or the existing destination
			// folder, but only if that ACL is not default.
			if (copyAclPrevent)
			{
				DirectoryEntry destinationACL = walrusParameters.B();
				if (dataToGet.Source is ChunkTarget && ((FileSystemEntry)dataToGet.Destination).Exists)
					destinationACL = dataToGet.Destination;

				if (destinationACL == null)
				{
					LogFacade.Warn(Resources2.StringTable.GetString3());
				}
				else if (destinationACL is IWebItemUrls)
				{
					var data = FakeCloudClientACL.Clone(destinationACL.D());
					if (!data.IsDefault)
					{
						command = new CopyCommand(destination, null);
						command.Parameters = data;
					}
				}
			}
		}
		return command;
	}

	public static void ApplyHeaderPolicy(CopyCommandContext dataToGet)
	{
		KeepHeadersType keepHeaders;
		// A missing or Default policy becomes Merge or None according to the g() option.
		if (dataToGet.Headers == null || dataToGet.Headers.A() == KeepHeadersType.Default)
			keepHeaders = SettingsProvider.A().a().CopyMoveOptions.g() ? KeepHeadersType.Merge : KeepHeadersType.None;
		else
			keepHeaders = dataToGet.Headers.A();

		// None and any other value stop here; only Overwrite and Merge touch headers.
		if (keepHeaders != KeepHeadersType.Overwrite && keepHeaders != KeepHeadersType.Merge)
			return;
		if (!(dataToGet.Destination is WalrusFolder) || !(dataToGet.Source is ChunkTarget))
			return;

		gI walrusParameters = dataToGet.CommandParameters as gI ?? new gI();
		String destinationName = String.IsNullOrEmpty(walrusParameters.a()) ? dataToGet.Source.D() : walrusParameters.a();
		var file = (BlobFile)dataToGet.Destination.CreateFileInfo(destinationName);
		// Only an Unknown state is computed here. When the same gI was passed to CreateCopyCommand
		// first, the state it recorded is reused.
		if (walrusParameters.A() == ExistState.Unknown)
			walrusParameters.A(((FileSystemEntry)file).Exists ? ExistState.Set : ExistState.Skip);
		if (walrusParameters.A() != ExistState.Set)
			return;

		if (dataToGet.Headers == null)
		{
			// With no headers of its own, the command takes the destination file's headers wrapped
			// with the chosen policy.
			dataToGet.Headers = new @do(file.Headers, keepHeaders);
			return;
		}

		var headers = (Dictionary<string, HttpFileHeader>)dataToGet.Headers;
		// Headers missing from the command are always added. An existing name is replaced only
		// under Overwrite. For example, command X=1 and file X=2, Y=3 give X=1, Y=3 under Merge
		// and X=2, Y=3 under Overwrite.
		foreach (HttpFileHeader header in ((Dictionary<string, HttpFileHeader>)file.Headers).Values)
		{
			if (!headers.ContainsKey(header.Name))
				headers.Add(header.Name, header);
			else if (keepHeaders == KeepHeadersType.Overwrite)
				headers[header.Name] = header;
		}
	}
}

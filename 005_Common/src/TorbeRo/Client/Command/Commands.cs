using TorbeRo.Client.Command.Parameters;
using TorbeRo.Client.IO;

namespace TorbeRo.Client.Command
{
	/// <summary>
	/// What a command is created with besides its items; storage kinds add their own.
	/// </summary>
	public class CommandParametersBase
	{
		/// <summary>
		/// What is known or decided about the target that may exist already.
		/// </summary>
		public ExistState ExistingPolicy { get; set; }

		/// <summary>
		/// True while the command runs again after it failed.
		/// </summary>
		public bool IsRetried { get; set; }

		/// <summary>
		/// Set when the command is to run its transfer again from the start.
		/// </summary>
		public bool IsDownload { get; set; }

		/// <summary>
		/// The name the copied item gets in the destination; null keeps its own name.
		/// </summary>
		public string TargetName { get; set; }
	}

	/// <summary>
	/// A copy that deletes the source once everything is copied.
	/// </summary>
	public class MoveCommand : CopyCommandBase
	{
		public MoveCommand(StorageItem source, IStorageFolder destination, CommandParametersBase commandParameters)
			: base(CommandType.Move, source, destination, commandParameters)
		{
		}

		protected override void RunInternal()
		{
			base.RunInternal();
			if (!IsCancelled)
				Source.Delete(this);
		}
	}

	/// <summary>
	/// Deletes a file, or a folder with everything in it.
	/// </summary>
	public class DeleteCommand : ExecutableCommand
	{
		public DeleteCommand(StorageItem source)
			: base(CommandType.Delete, source, null)
		{
		}

		protected override void RunInternal()
		{
			Source.Delete(this);
		}
	}

	/// <summary>
	/// Gives an item the name in Parameters, in the folder it is in.
	/// </summary>
	public class RenameCommand : ExecutableCommand
	{
		public RenameCommand(StorageItem source)
			: base(CommandType.Rename, source, null)
		{
		}

		protected override void RunInternal()
		{
			Source.Rename((string)Parameters, this);
		}
	}

	/// <summary>
	/// Makes a folder of the name in Parameters in the destination.
	/// </summary>
	public class CreateFolderCommand : ExecutableCommand
	{
		public CreateFolderCommand(IStorageFolder destination)
			: base(CommandType.CreateFolder, null, destination)
		{
		}

		protected override void RunInternal()
		{
			destination.CreateFolder((string)Parameters);
		}

		public override string ToString()
		{
			return CommandType + " " + Parameters;
		}
	}

	/// <summary>
	/// Makes the command of a type for one item; each kind of storage can make its own.
	/// </summary>
	public class CommandFactoryBase
	{
		public virtual ExecutableCommand CreateCommandStub(StorageItem source, IStorageFolder destination, CommandParametersBase commandParameters, CommandType commandType, object parameters)
		{
			ExecutableCommand command;
			switch (commandType)
			{
				case CommandType.Copy:
					command = new CopyCommandBase(source, destination, commandParameters);
					break;
				case CommandType.Move:
					command = new MoveCommand(source, destination, commandParameters);
					break;
				case CommandType.Delete:
					command = new DeleteCommand(source);
					break;
				case CommandType.Rename:
					command = new RenameCommand(source);
					break;
				case CommandType.CreateFolder:
					command = new CreateFolderCommand(destination);
					break;
				default:
					throw new System.NotSupportedException(string.Format("{0} makes no {1} command", GetType().Name, commandType));
			}
			command.Parameters = parameters;
			return command;
		}

		/// <summary>
		/// The name a copy of the item gets when its own name lacks the extension of its content;
		/// null to keep the name.
		/// </summary>
		protected virtual string AddExtensionIfNecessary(IStorageItem source)
		{
			return null;
		}

		protected virtual CommandStrategy GetStrategy()
		{
			return new CommandStrategy();
		}
	}
}

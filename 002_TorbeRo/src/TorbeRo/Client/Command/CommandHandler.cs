using System.Collections.Generic;
using TorbeRo.Client.IO;
using TorbeRo.S3Client.CloudFront;

namespace TorbeRo.Client.Command
{
	/// <summary>
	/// Makes the commands of one kind of storage; OptionsFactory.GetCommandFactory picks one by the
	/// command and the items it works on.
	/// </summary>
	public abstract class CommandHandler : CommandFactoryBase
	{
		/// <summary>
		/// One command per item of the request; a new folder is one command on the destination.
		/// </summary>
		public List<ICloudCommand> Create(CommandRequest request)
		{
			var commands = new List<ICloudCommand>();
			if (request.GetCommandType() == CommandType.CreateFolder)
			{
				commands.Add(CreateCommandStub(null, request.GetDestination(), null, CommandType.CreateFolder, request.GetUserData()));
				return commands;
			}
			if (DistributionCommand.IsDistributionCommand(request.GetCommandType()))
			{
				commands.Add(CreateCommandStub(request.GetSourceFolder(), null, null, request.GetCommandType(), request.GetUserData()));
				return commands;
			}
			// A copy named after its root replaces it (an edited local copy going back).
			CommandParametersBase parameters = request.GetRoot() == null ? null
				: new CommandParametersBase { TargetName = request.GetRoot(), ExistingPolicy = Parameters.ExistState.Overwrite };
			foreach (StorageItem item in request.GetItems())
				commands.Add(CreateCommandStub(item, request.GetDestination(), parameters, request.GetCommandType(), request.GetUserData()));
			return commands;
		}

		public override ExecutableCommand CreateCommandStub(StorageItem source, IStorageFolder destination, CommandParametersBase commandParameters, CommandType commandType, object parameters)
		{
			ExecutableCommand objectCommand = CreateObjectCommand(source, commandType);
			if (objectCommand != null)
			{
				objectCommand.Parameters = parameters;
				return objectCommand;
			}
			if (AzureServicePropertiesCommand.IsAzureCommand(commandType))
				return new AzureServicePropertiesCommand(commandType, source) { Parameters = parameters };
			if (!DistributionCommand.IsDistributionCommand(commandType))
				return base.CreateCommandStub(source, destination, commandParameters, commandType, parameters);
			return new DistributionCommand(commandType, source) { Parameters = parameters };
		}

		/// <summary>
		/// The commands of the object dialogs and the versions pane; null for the others.
		/// </summary>
		private static ExecutableCommand CreateObjectCommand(StorageItem source, CommandType commandType)
		{
			switch (commandType)
			{
				case CommandType.ModifyACL:
				case CommandType.ModifyACLRecursive:
					return new AclCommand(commandType, source);
				case CommandType.SetHttpHeaders:
					return new SetHttpHeadersCommand(source);
				case CommandType.RestoreVersion:
					return new RestoreVersionCommand(source);
				case CommandType.Open:
					return new OpenCommand(source);
				default:
					return null;
			}
		}
	}

	/// <summary>
	/// Commands that need no storage-specific handling, and local files.
	/// </summary>
	public class LocalCommandFactory : CommandHandler
	{
	}

	/// <summary>
	/// Items that no specific factory claims.
	/// </summary>
	public class DefaultCommandFactory : CommandHandler
	{
	}

	/// <summary>
	/// Items of SFTP accounts.
	/// </summary>
	public class SftpCommandFactory : CommandHandler
	{
	}

	/// <summary>
	/// Items of Glacier accounts.
	/// </summary>
	public class GlacierCommandFactory : CommandHandler
	{
	}

	/// <summary>
	/// Local endpoints of an object store.
	/// </summary>
	public class ObjectStoreCommandFactory : CommandHandler
	{
	}

	/// <summary>
	/// Remote endpoints reached as a file system.
	/// </summary>
	public class FileSystemCommandFactory : CommandHandler
	{
	}
}

namespace TorbeRo.Client.Command
{
	/// <summary>
	/// Makes the commands of one kind of storage; OptionsFactory.GetCommandFactory picks one by the
	/// command and the items it works on.
	/// </summary>
	public abstract class CommandHandler
	{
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

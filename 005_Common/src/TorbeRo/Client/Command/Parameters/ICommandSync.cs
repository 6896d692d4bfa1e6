namespace TorbeRo.Client.Command.Parameters
{
	/// <summary>
	/// The context a command hands to the storage, carrying what the command was created with.
	/// </summary>
	public interface ICommandSync
	{
		CommandParametersBase CommandParameters { get; }
	}
}

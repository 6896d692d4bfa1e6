namespace TorbeRo.Client.Command
{
	/// <summary>
	/// How a command factory's commands are run; each kind of storage may give its own.
	/// </summary>
	public class CommandStrategy
	{
	}
}

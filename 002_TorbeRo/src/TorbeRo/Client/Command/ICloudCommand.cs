namespace TorbeRo.Client.Command
{
	/// <summary>
	/// A command the dispatcher queues and runs.
	/// </summary>
	public interface ICloudCommand
	{
	}
}

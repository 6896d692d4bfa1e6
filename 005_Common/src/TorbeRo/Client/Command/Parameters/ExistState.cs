namespace TorbeRo.Client.Command.Parameters
{
	/// <summary>
	/// What a command found, or decided, about a target that may exist already.
	/// </summary>
	public enum ExistState
	{
		Unknown,
		Set,
		Skip,
		Overwrite
	}
}

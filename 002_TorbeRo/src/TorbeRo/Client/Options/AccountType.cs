namespace TorbeRo.Client.Options
{
	/// <summary>
	/// The Rackspace cloud an account is in.
	/// </summary>
	public enum AccountType
	{
		US,
		Europe
	}
}

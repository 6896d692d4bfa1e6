namespace TorbeRo.GDocsClient.Data
{
	/// <summary>
	/// Which accounts a ClientLogin sign-in looks in: Google accounts, hosted (Apps) accounts, or
	/// both.
	/// </summary>
	public enum GDocAccountType
	{
		GoogleOrHosted,
		Google,
		Hosted
	}
}

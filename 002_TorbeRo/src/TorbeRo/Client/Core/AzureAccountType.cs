namespace TorbeRo.Client.Core
{
	/// <summary>
	/// Which Azure cloud an Azure account is in, or the local development storage.
	/// </summary>
	public enum AzureAccountType
	{
		Default,
		AzureInGermany,
		AzureInChina,
		Government,
		DevStorage
	}
}

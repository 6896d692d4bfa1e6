namespace TorbeRo.GDocsClient.Data
{
	/// <summary>
	/// How an account signs in: Google's ClientLogin with e-mail and password, or an OAuth token.
	/// </summary>
	public enum AuthenticationType
	{
		ClientLogin,
		OAuth,
		OAuth2
	}
}

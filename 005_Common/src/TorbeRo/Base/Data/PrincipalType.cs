namespace TorbeRo.Base.Data
{
	/// <summary>
	/// The well-known kind of an access-control principal; Unknown for an ordinary user. The
	/// explorer names everyone SystemEveryone and signed-in users AuthenticatedUser.
	/// </summary>
	public enum PrincipalType
	{
		Unknown,
		Anonymous,
		Authenticated,
		ServerLog,
		SystemEveryone = Anonymous,
		AuthenticatedUser = Authenticated
	}
}

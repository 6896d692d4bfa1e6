namespace TorbeRo.Base.Data
{
	/// <summary>
	/// The well-known kind of an access-control principal; Unknown for an ordinary user. The
	/// explorer names everyone SystemEveryone and signed-in users AuthenticatedUser; the ACL
	/// editor names the three groups Group, AuthUsers and Canon (log delivery), and the item's
	/// owner Owner.
	/// </summary>
	public enum PrincipalType
	{
		Unknown,
		Anonymous,
		Authenticated,
		ServerLog,
		SystemEveryone = Anonymous,
		AuthenticatedUser = Authenticated,
		Owner = ServerLog + 1,
		Group = Anonymous,
		AuthUsers = Authenticated,
		Canon = ServerLog
	}
}

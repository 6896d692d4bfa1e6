namespace TorbeRo.Base.Data
{
	/// <summary>
	/// The well-known kind of an access-control principal; Unknown for an ordinary user.
	/// </summary>
	public enum PrincipalType
	{
		Unknown,
		Anonymous,
		Authenticated,
		ServerLog
	}
}

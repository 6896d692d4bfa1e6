namespace TorbeRo.Base.Options
{
	/// <summary>
	/// How permissions of copied or moved items are set.
	/// </summary>
	public enum PermissionsInheritance
	{
		Enable,
		MergeOldAndNewPermissions
	}
}

/// <summary>
/// Access levels, where zero is Unset, so a default value means no mode was chosen.
/// </summary>
internal enum AccessMode {
	Unset = 0,
	Readonly = 1,
	Shared = 2
}

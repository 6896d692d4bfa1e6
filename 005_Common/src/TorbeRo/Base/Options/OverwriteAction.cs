namespace TorbeRo.Base.Options
{
	/// <summary>
	/// What a copy or move does when the target already exists.
	/// </summary>
	public enum OverwriteAction
	{
		Ask,
		Overwrite,
		Skip
	}
}

namespace TorbeRo.Base.HttpUtil
{
	/// <summary>
	/// What happens to the headers an object has when a set of headers is written to it: Keep
	/// leaves the ones it has and adds only those it lacks, Merge overwrites and adds, Replace makes
	/// the set its only headers. Default is the object's own set read back and edited, Custom a new
	/// set before a choice is made, None no choice; these write the set as it is, like Replace.
	/// </summary>
	public enum KeepHeadersType
	{
		None,
		Default,
		Custom,
		Keep,
		Replace,
		Merge
	}
}

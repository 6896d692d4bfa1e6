namespace TorbeRo.Client.Options
{
	/// <summary>
	/// The character that separates folder names in the account's paths.
	/// </summary>
	public partial class Settings
	{
		public virtual char DefaultPathDelimiter
		{
			get { return '/'; }
		}
	}
}

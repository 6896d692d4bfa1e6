namespace TorbeRo.Client.Options
{
	/// <summary>
	/// An account's settings as the account forms and pages handle them.
	/// </summary>
	public interface ISettings
	{
		string Name { get; set; }

		/// <summary>
		/// Takes every value of the other settings, which are of the same kind.
		/// </summary>
		void PopulateFrom(ISettings other);
	}
}

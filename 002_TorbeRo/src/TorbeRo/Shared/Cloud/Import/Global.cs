namespace TorbeRo.Shared.Cloud.Import
{
	/// <summary>
	/// How the Import/Export service's texts are written: the line break of its status texts, and
	/// what the packing slip shows in the logo's place.
	/// </summary>
	public static class Global
	{
		public const string StatusNewLine = "\n";

		public static string LogoString
		{
			get { return AccountFilterSettings.ProductName; }
		}
	}
}

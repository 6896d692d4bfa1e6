namespace TorbeRo.Explorer.Console.Properties
{
	/// <summary>
	/// Texts shared by the explorer's dialogs.
	/// </summary>
	internal static partial class CmnResources
	{
		internal static string strGlacierSmartRestore
		{
			get { return "Glacier smart restore"; }
		}
	}
}

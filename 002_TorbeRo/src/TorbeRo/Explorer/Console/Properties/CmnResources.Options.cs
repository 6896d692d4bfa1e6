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

		internal static string strAt
		{
			get { return "@"; }
		}

		internal static string strAnErrorOccurredWhileTryingToRetrieveProductRegistrationCode
		{
			get { return "An error occurred while trying to retrieve the product registration code."; }
		}
	}
}

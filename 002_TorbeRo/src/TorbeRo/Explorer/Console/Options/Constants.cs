namespace TorbeRo.Explorer.Console.Options
{
	/// <summary>
	/// Fixed values of the product that the dialogs show to the user.
	/// </summary>
	internal class Constants
	{
		public string SupportEmail
		{
			get { return "support@product-site.example"; }
		}
	}
}

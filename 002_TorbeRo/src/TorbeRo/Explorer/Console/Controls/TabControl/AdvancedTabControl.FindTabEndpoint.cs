using System.Windows.Forms;
using TorbeRo.Base;
using TorbeRo.Explorer.Console.Options;

namespace TorbeRo.Explorer.Console.Controls.TabControl
{
	public partial class AdvancedTabControl : UserControl
	{
		/// <summary>
		/// Returns the cloud account with the given name, or the first one if none matches
		/// </summary>
		/// <param name="cloudName"></param>
		/// <returns></returns>
		public static CloudAccount FindTabEndpoint(string cloudName)
		{
			CloudAccount foundAccount = null;

			foreach (CloudAccount account in OptionsFactory.Factory.Instances)
			{
				var accountName = account.GetSettings().Name;
				if (accountName.Equals(cloudName))
				{
					foundAccount = account;
					break;
				}
			}

			// Instances[0] is read without a check, so an empty account list makes this throw.
			return foundAccount ?? OptionsFactory.Factory.Instances[0];
		}
	}
}

using System.Windows.Forms;
using TorbeRo.Base;

namespace TorbeRo.Explorer.Console.Controls
{
	/// <summary>
	/// A drop-down list of accounts, each shown by its name.
	/// </summary>
	public class AccountComboBox : ComboBox
	{
		public AccountComboBox()
		{
			DropDownStyle = ComboBoxStyle.DropDownList;
		}

		public void Initialize(AccountList accounts)
		{
			Items.Clear();
			foreach (CloudAccount account in accounts)
				Items.Add(account);
		}

		/// <summary>
		/// The chosen account; null when none.
		/// </summary>
		public CloudAccount SelectedCloudOption
		{
			get { return SelectedItem as CloudAccount; }
			set { SelectedItem = value; }
		}
	}
}

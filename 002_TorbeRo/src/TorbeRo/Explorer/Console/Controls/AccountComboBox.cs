using System.Collections.Generic;
using System.Windows.Forms;
using TorbeRo.Base;

namespace TorbeRo.Explorer.Console.Controls
{
	/// <summary>
	/// A drop-down list of the accounts of some cloud types.
	/// </summary>
	public class AccountComboBox : ComboBox
	{
		public AccountComboBox()
		{
			DropDownStyle = ComboBoxStyle.DropDownList;
		}

		/// <summary>
		/// Lists the accounts whose type is one of these, in their order.
		/// </summary>
		public void Init(IEnumerable<CloudAccount> accounts, List<CloudType> cloudTypes)
		{
			Items.Clear();
			foreach (CloudAccount account in accounts)
			{
				if (cloudTypes.Contains(account.GetSettings().CloudType))
					Items.Add(account);
			}
		}

		/// <summary>
		/// Lists all the accounts, in their order.
		/// </summary>
		public void Initialize(AccountList accounts)
		{
			Items.Clear();
			foreach (CloudAccount account in accounts)
				Items.Add(account);
		}

		/// <summary>
		/// The chosen account; null while none is chosen.
		/// </summary>
		public CloudAccount SelectedProfile
		{
			get { return SelectedItem as CloudAccount; }
			set { SelectedItem = value; }
		}
	}
}

using System.Windows.Forms;
using TorbeRo.Base;
using TorbeRo.Explorer.Console.Options;

namespace TorbeRo.Explorer.Console.Wizard.Base
{
	/// <summary>
	/// The first step of a wizard: what it does, and the S3 account it works on.
	/// </summary>
	public class WelcomeWithAccount : WizardStep
	{
		private readonly ComboBox m_accounts = new ComboBox { Dock = DockStyle.Top, DropDownStyle = ComboBoxStyle.DropDownList };

		public WelcomeWithAccount()
		{
			Controls.Add(m_accounts);
			foreach (CloudAccount account in OptionsFactory.Factory.Instances)
			{
				if (account is CloudSession)
					m_accounts.Items.Add(account);
			}
			if (m_accounts.Items.Count > 0)
				m_accounts.SelectedIndex = 0;
			m_accounts.SelectedIndexChanged += delegate { OnStepChanged(); };
		}

		public CloudSession Account
		{
			get { return (CloudSession)m_accounts.SelectedItem; }
			set { m_accounts.SelectedItem = value; }
		}

		public override bool IsValid
		{
			get { return m_accounts.SelectedItem != null; }
		}
	}
}

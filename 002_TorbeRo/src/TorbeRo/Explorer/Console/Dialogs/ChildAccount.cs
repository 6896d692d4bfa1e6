using System;
using System.Drawing;
using System.Windows.Forms;
using TorbeRo.Client.Options;
using TorbeRo.Explorer.Console.Properties;
using TorbeRo.Open.Nirvanix;

namespace TorbeRo.Explorer.Console.Dialogs
{
	/// <summary>
	/// A child account of a Nirvanix account: a new one (name and password) or the new password of
	/// one (SetSettings with its name).
	/// </summary>
	public class ChildAccount : Form
	{
		private readonly TextBox m_name;
		private readonly TextBox m_password;
		private readonly TextBox m_confirm;
		private readonly Button m_ok;

		public ChildAccount()
		{
			Text = Resources.strChildAccounts;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterParent;
			MaximizeBox = MinimizeBox = false;
			ClientSize = new Size(360, 140);
			m_name = new TextBox { Name = "nameTextBox", Bounds = new Rectangle(120, 12, 228, 20) };
			m_password = new TextBox { Name = "passwordTextBox", UseSystemPasswordChar = true, Bounds = new Rectangle(120, 42, 228, 20) };
			m_confirm = new TextBox { Name = "confirmTextBox", UseSystemPasswordChar = true, Bounds = new Rectangle(120, 72, 228, 20) };
			m_ok = new Button { Name = "okButton", Text = "OK", DialogResult = DialogResult.OK, Bounds = new Rectangle(166, 106, 88, 25), Enabled = false };
			var cancel = new Button { Name = "cancelButton", Text = Resources.strCancel, DialogResult = DialogResult.Cancel, Bounds = new Rectangle(260, 106, 88, 25) };
			Controls.Add(new Label { Text = Resources.strUserName, Bounds = new Rectangle(12, 15, 104, 20) });
			Controls.Add(new Label { Text = Resources.strPassword, Bounds = new Rectangle(12, 45, 104, 20) });
			Controls.AddRange(new Control[] { m_name, m_password, m_confirm, m_ok, cancel });
			foreach (TextBox box in new[] { m_name, m_password, m_confirm })
				box.TextChanged += (s, e) => m_ok.Enabled = m_name.Text.Trim().Length > 0 && m_password.Text.Length > 0 && m_password.Text == m_confirm.Text;
			AcceptButton = m_ok;
			CancelButton = cancel;
		}

		/// <summary>
		/// The parent account.
		/// </summary>
		public NirvanixSettings Settings { get; set; }

		/// <summary>
		/// The child account to change (its name then stays), or null for a new one.
		/// </summary>
		public void SetSettings(string name)
		{
			m_name.Text = name ?? string.Empty;
			m_name.ReadOnly = name != null;
		}

		public NirvanixAccount.Login User
		{
			get { return NirvanixAccount.Login.FromStringMail(m_name.Text.Trim()); }
		}

		public NirvanixAccount.Password Password
		{
			get { return new NirvanixAccount.Password(m_password.Text); }
		}
	}
}

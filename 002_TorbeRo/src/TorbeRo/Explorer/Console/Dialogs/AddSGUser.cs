using System.Drawing;
using System.Windows.Forms;
using TorbeRo.Explorer.Console.Properties;

namespace TorbeRo.Explorer.Console.Dialogs
{
	/// <summary>
	/// The e-mail address and password of a new user of an SG account.
	/// </summary>
	public class AddSGUser : Form
	{
		private readonly TextBox m_email;
		private readonly TextBox m_password;

		public AddSGUser()
		{
			Text = Resources.strManageUsers;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterParent;
			MaximizeBox = MinimizeBox = false;
			ClientSize = new Size(360, 110);
			m_email = new TextBox { Name = "emailTextBox", Bounds = new Rectangle(120, 12, 228, 20) };
			m_password = new TextBox { Name = "passwordTextBox", UseSystemPasswordChar = true, Bounds = new Rectangle(120, 42, 228, 20) };
			var ok = new Button { Name = "okButton", Text = "OK", DialogResult = DialogResult.OK, Bounds = new Rectangle(166, 76, 88, 25), Enabled = false };
			var cancel = new Button { Name = "cancelButton", Text = Resources.strCancel, DialogResult = DialogResult.Cancel, Bounds = new Rectangle(260, 76, 88, 25) };
			Controls.Add(new Label { Text = Resources.strEmail, Bounds = new Rectangle(12, 15, 104, 20) });
			Controls.Add(new Label { Text = Resources.strPassword, Bounds = new Rectangle(12, 45, 104, 20) });
			Controls.AddRange(new Control[] { m_email, m_password, ok, cancel });
			m_email.TextChanged += (s, e) => ok.Enabled = m_email.Text.Trim().Length > 0;
			AcceptButton = ok;
			CancelButton = cancel;
		}

		public string NewUserEmail
		{
			get { return m_email.Text.Trim(); }
		}

		public string NewUserPassword
		{
			get { return m_password.Text; }
		}
	}
}

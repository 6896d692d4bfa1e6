using System.Drawing;
using System.Windows.Forms;

namespace TorbeRo.Shared.Dialogs
{
	/// <summary>
	/// Asks for the e-mail address of the stored-settings account whose password is forgotten.
	/// </summary>
	public class ForgotPasswordDlg : BaseDialog
	{
		private readonly TextBox m_email = new TextBox();

		public ForgotPasswordDlg()
		{
			Text = AccountFilterSettings.ProductName;
			var label = new Label { Text = "E-mail:", Location = new Point(12, 15), Size = new Size(100, 20) };
			m_email.SetBounds(118, 12, 278, 20);
			Controls.AddRange(new Control[] { label, m_email });
		}

		public string EMail
		{
			get { return m_email.Text.Trim(); }
			set { m_email.Text = value; }
		}
	}
}

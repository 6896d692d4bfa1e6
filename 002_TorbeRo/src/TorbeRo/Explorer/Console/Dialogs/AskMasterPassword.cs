using System.Windows.Forms;
using TorbeRo.Explorer.Console.Properties;
using TorbeRo.Shared.Dialogs;

namespace TorbeRo.Explorer.Console.Dialogs
{
    /// <summary>
    /// Asks for the master password at start and closes with OK only when it matches the stored
    /// check value (HashCode: salt, colon, hash; see ArrayUtils.CalculateHashCode).
    /// </summary>
    public class AskMasterPassword : BaseDialog
    {
        private readonly TextBox m_password = new TextBox();

        public string HashCode { get; set; }

        public string Password
        {
            get { return m_password.Text; }
        }

        public AskMasterPassword()
        {
            m_password.SetBounds(12, 12, ClientSize.Width - 24, 20);
            m_password.UseSystemPasswordChar = true;
            Controls.Add(m_password);
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (DialogResult == DialogResult.OK && HashCode != null)
            {
                string salt = HashCode.Substring(0, HashCode.IndexOf(':'));
                if (ArrayUtils.CalculateHashCode(salt, Password) != HashCode)
                {
                    MessageBox.Show(this, Resources.strErrorMasterPassword, Text, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    m_password.SelectAll();
                    e.Cancel = true;
                }
            }
            base.OnFormClosing(e);
        }
    }
}

using System;
using System.Drawing;
using System.Windows.Forms;
using TorbeRo.Client.MIVEVO;

namespace TorbeRo.Shared.Dialogs
{
    /// <summary>
    /// Signs in to the stored-settings account with e-mail and password, or asks for the password
    /// that encrypts the stored settings. Sign-in goes through AccountService.
    /// </summary>
    public class MIVEVOAccountForm : Form
    {
        private readonly Label m_emailLabel = new Label();
        private readonly TextBox m_email = new TextBox();
        private readonly Label m_passwordLabel = new Label();
        private readonly TextBox m_password = new TextBox();
        private readonly Button m_ok = new Button();
        private readonly Button m_cancel = new Button();
        private bool m_encryptionPasswordOnly;

        public event EventHandler SignedIn;

        public string EMail
        {
            get { return m_email.Text.Trim(); }
            set { m_email.Text = value; }
        }

        public string Password
        {
            get { return m_password.Text; }
            set { m_password.Text = value; }
        }

        public MIVEVOAccountForm()
        {
            m_emailLabel.SetBounds(12, 15, 100, 20);
            m_emailLabel.Text = "E-mail:";
            m_email.SetBounds(118, 12, 250, 20);
            m_passwordLabel.SetBounds(12, 41, 100, 20);
            m_passwordLabel.Text = "Password:";
            m_password.SetBounds(118, 38, 250, 20);
            m_password.UseSystemPasswordChar = true;
            m_ok.SetBounds(212, 72, 75, 23);
            m_ok.Text = "OK";
            m_ok.Click += OnOkClick;
            m_cancel.SetBounds(293, 72, 75, 23);
            m_cancel.Text = "Cancel";
            m_cancel.DialogResult = DialogResult.Cancel;
            ClientSize = new Size(380, 107);
            Controls.AddRange(new Control[] { m_emailLabel, m_email, m_passwordLabel, m_password, m_ok, m_cancel });
            AcceptButton = m_ok;
            CancelButton = m_cancel;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = AccountFilterSettings.ProductName;
        }

        /// <summary>
        /// Asks for the settings encryption password and keeps it in the general options.
        /// </summary>
        public void RequestMIVEVOEncryptionPassword(IWin32Window owner)
        {
            m_encryptionPasswordOnly = true;
            m_emailLabel.Visible = false;
            m_email.Visible = false;
            m_passwordLabel.Text = "Settings encryption password:";
            if (ShowDialog(owner) == DialogResult.OK)
            {
                TorbeRo.Base.Options.GeneralOptions.Instance.MIVEVOSettingsEncryptionPassword = Password;
            }
        }

        private void OnOkClick(object sender, EventArgs e)
        {
            if (!m_encryptionPasswordOnly)
            {
                try
                {
                    AccountService.GetInstance().SignIn(EMail, Password);
                }
                catch (MIVEVOAuthenticationFailedException ex)
                {
                    MessageBox.Show(this, ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return;
                }
                if (SignedIn != null)
                {
                    SignedIn(this, EventArgs.Empty);
                }
            }
            DialogResult = DialogResult.OK;
        }
    }
}

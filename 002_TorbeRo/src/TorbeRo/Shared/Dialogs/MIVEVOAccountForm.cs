using System;
using System.Drawing;
using System.Windows.Forms;
using TorbeRo.Shared.Controls;

namespace TorbeRo.Shared.Dialogs
{
    /// <summary>
    /// The stored-settings account form: its panels sign in (with the forgotten-password link),
    /// register a new account, or ask for the password that encrypts the stored settings. Sign-in
    /// and registration go through AccountService.
    /// </summary>
    public class MIVEVOAccountForm : Form
    {
        private readonly SignInToMIVEVOAccount m_signIn = new SignInToMIVEVOAccount { Dock = DockStyle.Fill };
        private readonly RegisterMIVEVOAccount m_register = new RegisterMIVEVOAccount { Dock = DockStyle.Fill, Visible = false };
        private readonly SpecifySettingsEncryptionPassword m_encryptionPassword = new SpecifySettingsEncryptionPassword { Dock = DockStyle.Fill, Visible = false };
        private readonly Panel m_buttons = new Panel { Dock = DockStyle.Bottom, Height = 36 };
        private readonly Button m_ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Visible = false };
        private readonly Button m_cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };

        public event EventHandler SignedIn;

        /// <summary>
        /// The window account dialogs opened meanwhile take as their parent (the stored accounts
        /// list while it is open).
        /// </summary>
        public static IWin32Window DefaultParentWindow { get; set; }

        public string EMail
        {
            get { return m_signIn.GetEmail(); }
            set { m_signIn.SetEmail(value); }
        }

        public string Password
        {
            get { return m_signIn.GetPassword(); }
            set { m_signIn.SetPassword(value); }
        }

        public MIVEVOAccountForm()
        {
            m_ok.SetBounds(262, 6, 75, 23);
            m_cancel.SetBounds(343, 6, 75, 23);
            m_buttons.Controls.AddRange(new Control[] { m_ok, m_cancel });
            Controls.AddRange(new Control[] { m_signIn, m_register, m_encryptionPassword, m_buttons });
            ClientSize = new Size(430, 250);
            CancelButton = m_cancel;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = AccountFilterSettings.ProductName;

            m_signIn.AddSignedInHandler(OnSignedIn);
            m_signIn.AddCreateAccountHandler((sender, e) => Show(m_register));
            m_register.AddCreatedHandler(OnRegistered);
            m_encryptionPassword.AddChangedHandler((sender, e) => m_ok.Enabled = m_encryptionPassword.CanProceed());
        }

        /// <summary>
        /// Asks for the settings encryption password and keeps it in the general options.
        /// </summary>
        public void RequestMIVEVOEncryptionPassword(IWin32Window owner)
        {
            Show(m_encryptionPassword);
            m_ok.Visible = true;
            m_ok.Enabled = m_encryptionPassword.CanProceed();
            AcceptButton = m_ok;
            if (ShowDialog(owner) == DialogResult.OK)
            {
                TorbeRo.Base.Options.GeneralOptions.Instance.MIVEVOSettingsEncryptionPassword = m_encryptionPassword.GetPasswordControl().GetPassword();
            }
        }

        private void Show(Control panel)
        {
            foreach (Control other in new Control[] { m_signIn, m_register, m_encryptionPassword })
                other.Visible = other == panel;
        }

        private void OnSignedIn(object sender, EventArgs e)
        {
            if (SignedIn != null)
            {
                SignedIn(this, EventArgs.Empty);
            }
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Back to sign-in, with the registered address filled in.
        /// </summary>
        private void OnRegistered(object sender, AccountEventArgs e)
        {
            if (!string.IsNullOrEmpty(e.Email))
                m_signIn.SetEmail(e.Email);
            Show(m_signIn);
        }
    }
}

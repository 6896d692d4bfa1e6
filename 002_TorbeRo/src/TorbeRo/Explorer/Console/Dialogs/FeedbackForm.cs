using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using TorbeRo.Explorer.Console.Options;

namespace TorbeRo.Explorer.Console.Dialogs
{
    /// <summary>
    /// Lets the user write to support: the message goes out through the e-mail program, in
    /// licence mode with the licence details added.
    /// </summary>
    public class FeedbackForm : Form
    {
        private readonly TextBox txtMessage = new TextBox { Multiline = true, ScrollBars = ScrollBars.Vertical };
        private bool m_licenseMode;

        public FeedbackForm()
        {
            Text = "Feedback";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = false;
            ClientSize = new Size(420, 260);
            Controls.Add(new Label { Text = "Your message to " + OptionsFactory.Factory.Constants.SupportEmail + ":", Location = new Point(12, 12), Size = new Size(396, 18) });
            txtMessage.Location = new Point(12, 34);
            txtMessage.Size = new Size(396, 180);
            Controls.Add(txtMessage);
            var btnSend = new Button { Text = "&Send", Location = new Point(252, 225) };
            btnSend.Click += btnSend_Click;
            var btnCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(333, 225) };
            Controls.Add(btnSend);
            Controls.Add(btnCancel);
            CancelButton = btnCancel;
        }

        public void SetMessage(string message)
        {
            txtMessage.Text = message;
        }

        /// <summary>
        /// In licence mode the e-mail carries product, version and the licence e-mail and state.
        /// </summary>
        public void SetLicenseMode(bool licenseMode)
        {
            m_licenseMode = licenseMode;
        }

        private void btnSend_Click(object sender, EventArgs e)
        {
            string body = txtMessage.Text;
            if (m_licenseMode)
            {
                LicenseManager licence = LicenseChecker<ActivationProduct>.GetCurrent();
                body += string.Format("{0}{0}{1} {2}{0}Licence e-mail: {3}{0}Licence state: {4}", Environment.NewLine, licence.GetProductName(),
                    licence.GetVersion(), licence.GetLicenseEmail(), licence.GetStatusText());
            }
            string mail = string.Format("mailto:{0}?subject={1}&body={2}", OptionsFactory.Factory.Constants.SupportEmail,
                Uri.EscapeDataString(OptionsFactory.ProductName + " feedback"), Uri.EscapeDataString(body));
            try
            {
                BrowserLauncher.Open(mail);
                DialogResult = DialogResult.OK;
                Close();
            }
            catch (Win32Exception ex)
            {
                MessageBox.Show(this, string.Format("The e-mail program could not be started ({0}). Please write to {1}.", ex.Message,
                    OptionsFactory.Factory.Constants.SupportEmail), Text, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }
    }
}

using System.Drawing;
using System.Windows.Forms;
using TorbeRo.Explorer.Console;

namespace TorbeRo.Shared.Dialogs
{
    /// <summary>
    /// Asks the user for an Amazon Cloud Drive access token, over the main window. The sign-in
    /// service itself is not rebuilt here, so the token is pasted in by hand.
    /// </summary>
    public class InteractiveAuthenticationForm : Form
    {
        private readonly Label m_prompt = new Label();
        private readonly TextBox m_token = new TextBox();
        private readonly Button m_ok = new Button();
        private readonly Button m_cancel = new Button();

        public ConsoleForm ConsoleForm { get; set; }

        public InteractiveAuthenticationForm()
        {
            m_prompt.SetBounds(12, 12, 396, 40);
            m_token.SetBounds(12, 56, 396, 20);
            m_ok.SetBounds(252, 90, 75, 23);
            m_ok.Text = "OK";
            m_ok.DialogResult = DialogResult.OK;
            m_cancel.SetBounds(333, 90, 75, 23);
            m_cancel.Text = "Cancel";
            m_cancel.DialogResult = DialogResult.Cancel;
            ClientSize = new Size(420, 125);
            Controls.AddRange(new Control[] { m_prompt, m_token, m_ok, m_cancel });
            AcceptButton = m_ok;
            CancelButton = m_cancel;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
        }

        /// <summary>
        /// Returns the token entered for this client and scope, or null when cancelled. Runs on
        /// the main window's thread.
        /// </summary>
        public string GetAmazonCloudDriveAuthToken(string clientId, string clientSecret, string scope)
        {
            if (ConsoleForm != null && ConsoleForm.InvokeRequired)
            {
                return (string)ConsoleForm.Invoke(new System.Func<string>(() => GetAmazonCloudDriveAuthToken(clientId, clientSecret, scope)));
            }
            m_prompt.Text = "Access token for client " + clientId + ", scope " + scope + ":";
            m_token.Text = string.Empty;
            return ShowDialog(ConsoleForm) == DialogResult.OK ? m_token.Text.Trim() : null;
        }
    }
}

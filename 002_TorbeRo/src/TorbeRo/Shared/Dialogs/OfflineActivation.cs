using System;
using System.Drawing;
using System.Windows.Forms;

namespace TorbeRo.Shared.Dialogs
{
    /// <summary>
    /// Offline activation: shows the request code of the e-mail and key, to be sent to the
    /// vendor, and activates with the response code pasted back, which the activation service
    /// checks. Closes with Yes once activated.
    /// </summary>
    public class OfflineActivation : Form
    {
        private readonly TextBox txtEmail = new TextBox();
        private readonly TextBox txtKey = new TextBox();
        private readonly TextBox txtRequest = new TextBox { ReadOnly = true, Multiline = true, ScrollBars = ScrollBars.Vertical };
        private readonly TextBox txtResponse = new TextBox { Multiline = true, ScrollBars = ScrollBars.Vertical };
        private readonly Button btnActivate = new Button { Text = "&Activate" };

        public static AppInfo Logger { get; set; }

        public static LicenseManager LicenseActivation { get; set; }

        /// <summary>
        /// Resource base name of the caller's texts.
        /// </summary>
        public string BaseName { get; set; }

        /// <summary>
        /// The editions the caller offers, and the one chosen; the request code names neither.
        /// </summary>
        public System.Collections.Generic.List<string> AvailableEditions { get; set; }

        public TorbeRo.Shared.Controls.Activation.ProductEditionInfo ProductEdition { get; set; }

        public string Email
        {
            get { return txtEmail.Text.Trim(); }
            set { txtEmail.Text = value; }
        }

        public string LicenseKey
        {
            get { return txtKey.Text.Trim(); }
            set { txtKey.Text = value; }
        }

        public OfflineActivation()
        {
            Text = "Offline activation";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = false;
            ClientSize = new Size(480, 340);
            AddRow("&E-mail:", txtEmail, 12, 20);
            AddRow("&Key:", txtKey, 40, 20);
            AddRow("Request code (send it to the vendor):", txtRequest, 68, 90);
            AddRow("&Response code:", txtResponse, 182, 90);
            btnActivate.Location = new Point(312, 305);
            btnActivate.Click += btnActivate_Click;
            var btnCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(393, 305) };
            Controls.Add(btnActivate);
            Controls.Add(btnCancel);
            CancelButton = btnCancel;
            txtEmail.TextChanged += (s, e) => UpdateRequest();
            txtKey.TextChanged += (s, e) => UpdateRequest();
            txtResponse.TextChanged += (s, e) => UpdateRequest();
            UpdateRequest();
        }

        private void AddRow(string label, TextBox box, int top, int height)
        {
            bool wide = box.Multiline;
            Controls.Add(new Label { Text = label, Location = new Point(12, top + 3), Size = new Size(wide ? 456 : 100, 18) });
            box.Location = wide ? new Point(12, top + 22) : new Point(112, top);
            box.Size = wide ? new Size(456, height) : new Size(356, height);
            Controls.Add(box);
        }

        /// <summary>
        /// The request code exists for a valid e-mail and a key; activating needs a response too.
        /// </summary>
        private void UpdateRequest()
        {
            bool complete = LicenseHelper.IsEmailValid(Email) && LicenseKey.Length > 0;
            txtRequest.Text = complete ? LicenseActivation.GetActivationRequest(Email, LicenseKey) : string.Empty;
            btnActivate.Enabled = complete && txtResponse.Text.Trim().Length > 0;
        }

        private void btnActivate_Click(object sender, EventArgs e)
        {
            if (LicenseActivation.ActivateOffline(Email, LicenseKey, txtResponse.Text.Trim()))
            {
                DialogResult = DialogResult.Yes;
                Close();
                return;
            }
            Logger.Error("Offline activation: the response code was refused");
            MessageBox.Show(this, "The activation service did not accept the response code.", Text, MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }
    }
}

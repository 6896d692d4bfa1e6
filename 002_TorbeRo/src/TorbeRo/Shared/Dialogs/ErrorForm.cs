using System;
using System.Drawing;
using System.Windows.Forms;

namespace TorbeRo.Shared.Dialogs
{
    /// <summary>
    /// Shows an error: its message, and below it the exception details with the diagnostic
    /// information, to be copied into a report.
    /// </summary>
    public class ErrorForm : Form
    {
        private readonly Label m_message = new Label();
        private readonly TextBox m_details = new TextBox();
        private readonly Button m_close = new Button();

        public ErrorForm()
        {
            m_message.SetBounds(12, 12, 456, 40);
            m_details.SetBounds(12, 56, 456, 200);
            m_details.Multiline = true;
            m_details.ReadOnly = true;
            m_details.ScrollBars = ScrollBars.Both;
            m_close.SetBounds(393, 266, 75, 23);
            m_close.Text = "Close";
            m_close.DialogResult = DialogResult.Cancel;
            ClientSize = new Size(480, 300);
            Controls.AddRange(new Control[] { m_message, m_details, m_close });
            CancelButton = m_close;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = AccountFilterSettings.ProductName;
            if (AccountFilterSettings.GetDefaultIcon() != null)
            {
                Icon = AccountFilterSettings.GetDefaultIcon();
            }
        }

        /// <summary>
        /// Shows an exception that reached the top of the program.
        /// </summary>
        public static void ShowApplicationError(Exception exception)
        {
            ShowError(null, exception.Message, exception);
        }

        /// <summary>
        /// Shows what failed, and the exception that made it fail.
        /// </summary>
        public static void ShowError(IWin32Window owner, string message, Exception exception)
        {
            using (var form = new ErrorForm())
            {
                form.m_message.Text = message;
                string details = exception.ToString();
                if (AccountFilterSettings.DiagnosticInfoDelegate != null)
                {
                    details += Environment.NewLine + Environment.NewLine + AccountFilterSettings.DiagnosticInfoDelegate();
                }
                form.m_details.Text = details;
                form.ShowDialog(owner);
            }
        }
    }
}

using System;
using System.Drawing;
using System.Windows.Forms;

namespace TorbeRo.Shared.Dialogs
{
    /// <summary>
    /// Shows an error: its message, and below it the exception details with the diagnostic
    /// information, to be copied into a report. The same window shows a running task (picture,
    /// message, progress bar and an abort button) that ends in a result or an error.
    /// </summary>
    public class ErrorForm : Form
    {
        private readonly PictureBox m_picture = new PictureBox();
        private readonly Label m_message = new Label();
        private readonly ProgressBar m_progress = new ProgressBar();
        private readonly TextBox m_details = new TextBox();
        private readonly Button m_detailsButton = new Button();
        private readonly Button m_abort = new Button();
        private readonly Button m_close = new Button();

        public ErrorForm()
        {
            m_picture.SetBounds(12, 12, 32, 32);
            m_picture.SizeMode = PictureBoxSizeMode.Zoom;
            m_message.SetBounds(52, 12, 416, 40);
            m_progress.SetBounds(52, 56, 416, 16);
            m_progress.Style = ProgressBarStyle.Marquee;
            m_progress.Visible = false;
            m_details.SetBounds(12, 56, 456, 200);
            m_details.Multiline = true;
            m_details.ReadOnly = true;
            m_details.ScrollBars = ScrollBars.Both;
            m_detailsButton.SetBounds(12, 266, 75, 23);
            m_detailsButton.Text = "Details";
            m_detailsButton.Visible = false;
            m_detailsButton.Click += (sender, e) => m_details.Visible = !m_details.Visible;
            m_abort.SetBounds(312, 266, 75, 23);
            m_abort.Text = "Abort";
            m_abort.Visible = false;
            m_abort.DialogResult = DialogResult.Abort;
            m_close.SetBounds(393, 266, 75, 23);
            m_close.Text = "Close";
            m_close.DialogResult = DialogResult.Cancel;
            ClientSize = new Size(480, 300);
            Controls.AddRange(new Control[] { m_picture, m_message, m_progress, m_details, m_detailsButton, m_abort, m_close });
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

        public Image Picture
        {
            get { return m_picture.Image; }
            set { m_picture.Image = value; }
        }

        public string MessageText
        {
            get { return m_message.Text; }
            set { m_message.Text = value; }
        }

        /// <summary>
        /// The task view: the progress bar shows in place of the details.
        /// </summary>
        public bool ShowProgressBar
        {
            get { return m_progress.Visible; }
            set
            {
                m_progress.Visible = value;
                m_details.Visible = !value;
            }
        }

        public bool ShowDetailsButton
        {
            get { return m_detailsButton.Visible; }
            set { m_detailsButton.Visible = value; }
        }

        public bool ShowCloseButton
        {
            get { return m_close.Visible; }
            set { m_close.Visible = value; }
        }

        public bool ShowAbortButton
        {
            get { return m_abort.Visible; }
            set { m_abort.Visible = value; }
        }

        public string AbortButtonText
        {
            get { return m_abort.Text; }
            set
            {
                m_abort.Text = value;
                m_abort.Visible = true;
            }
        }

        public string CloseButtonText
        {
            get { return m_close.Text; }
            set { m_close.Text = value; }
        }

        /// <summary>
        /// Puts the abort button in the middle of the bottom edge, where a lone button stands.
        /// </summary>
        public void CenterAbortButton()
        {
            m_abort.Left = (ClientSize.Width - m_abort.Width) / 2;
        }

        /// <summary>
        /// Turns the window into the error: the message, and the exception in the details.
        /// </summary>
        public void SetException(string message, Exception exception)
        {
            m_message.Text = message;
            m_details.Text = exception.ToString();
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

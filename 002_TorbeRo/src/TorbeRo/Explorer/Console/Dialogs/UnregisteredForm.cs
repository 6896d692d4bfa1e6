/*
 * Shows the licence prompt for an unregistered copy: it loads the stored e-mail and key, sets up
 * the trial button from the current licence status, and lets the user continue or request a trial,
 * activate a key online or offline, buy, send feedback or change proxy options. Trial requests and
 * activations run on a background task, and continuations scheduled on the UI thread handle the
 * result or the fault and then restore the form. While such a task runs, SetBusy and the shared
 * m_isBusy flag show an overlay, remove tab stops, swallow key events and cancel closing. A
 * successful trial, activation or offline activation sets DialogResult to OK and closes the form.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using TorbeRo.Explorer.Console.Options;
using TorbeRo.Explorer.Console.Properties;
using TorbeRo.Shared.Controls;
using TorbeRo.Shared.Dialogs;
using TextData;

namespace TorbeRo.Explorer.Console.Dialogs
{
    public class UnregisteredForm : BaseDialog
    {
        /// <summary>
        /// Set while a trial request or an activation is running; the form is locked meanwhile
        /// </summary>
        private bool m_isBusy;

        private IContainer components;
        private Panel pnlHeader;
        private Label lblKey;
        private TextBox txtKey;
        private TextBox txtEmail;
        private Label lblEmail;
        private BlockControl blockControl;
        protected LinkLabel optionsLink;
        private Button btnStartTrial;
        private Button btnBuyNow;
        private Button btnActivate;
        private Label lblTrialExpired;
        private LinkLabel linkFeedback;
        private LinkLabel linkOfflineActivation;

        /// <summary>
        /// ShowTrialExpired sets this, and the feedback link reads it to prefill the expired-trial
        /// message; this form only ever sets it to true.
        /// </summary>
        private bool m_trialExpired;

        public UnregisteredForm()
        {
            InitializeComponent();
            // Only direct children of the form are hooked. While busy, their PreviewKeyDown marks
            // keys such as Tab and the arrows as input keys, so the keys are not used for focus
            // moves and reach the key handlers below instead.
            foreach (Control control in Controls)
            {
                control.PreviewKeyDown += new PreviewKeyDownEventHandler(Control_PreviewKeyDown);
            }
            // Each later SetChildIndex(…, 0) in InitializeComponent moves another control above
            // the overlay, which leaves it lowest. This call lifts it above all of them so that it
            // covers the form once SetBusy makes it visible.
            blockControl.BringToFront();
            // Replaces the header image the designer set with the one supplied by OptionsFactory.
            pnlHeader.BackgroundImage = OptionsFactory.HeaderImage;
            btnStartTrial.Text = Resources.strStartTrial;
            txtEmail.Text = LicenseData.Instance.UserEmail;
            txtKey.Text = LicenseData.Instance.ActivateKey;

            // Trial shows the days left and focuses the button, and Unavailable disables it.
            // Expired and Error both switch to the expired state, and Error also tells the user
            // the support address first. Any other status keeps the default start-trial text.
            switch (((LicenseHelper)LicenseChecker<ActivationProduct>.GetActivation()).GetStatus())
            {
                case LicenseStatus.Trial:
                    // If GetDaysLeft returns 5, the button text is strContinueTrial formatted with
                    // 5.
                    btnStartTrial.Text = string.Format(Resources.strContinueTrial, LicenseChecker<ActivationProduct>.GetActivation().GetDaysLeft());
                    btnStartTrial.Select();
                    ErrorLogger.Info(StringTable.TrialIsActive());
                    break;
                case LicenseStatus.Unavailable:
                    ErrorLogger.Warn(StringTable.TrialUnavailable());
                    btnStartTrial.Enabled = false;
                    break;
                case LicenseStatus.Expired:
                    ShowTrialExpired();
                    break;
                case LicenseStatus.Error:
                    ErrorLogger.ErrorFormat(StringTable.LicenseRequestErrorFormat(), OptionsFactory.Factory.Constants.SupportEmail);
                    MessageBox.Show(string.Format(Resources.strErrorOnGettingLicense, OptionsFactory.Factory.Constants.SupportEmail));
                    ShowTrialExpired();
                    break;
            }

            // Runs the validation once so Activate starts enabled or disabled to match the stored
            // values; the handler ignores its arguments, so a null sender is fine.
            txtField_TextChanged(null, EventArgs.Empty);
        }

        public bool GetTrialExpired()
        {
            return m_trialExpired;
        }

        public void SetTrialExpired(bool value)
        {
            m_trialExpired = value;
        }

        private void ShowTrialExpired()
        {
            ErrorLogger.Warn(StringTable.TrialExpired());
            // Shows zero days left and disables the button, so an expired trial cannot be
            // continued from this form.
            btnStartTrial.Text = string.Format(Resources.strContinueTrial, 0);
            btnStartTrial.Enabled = false;
            lblTrialExpired.Visible = true;
            linkFeedback.Visible = true;
            SetTrialExpired(true);
        }

        private void Control_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            // Without this, navigation keys would be handled as dialog keys before the form-level
            // suppression in OnKeyDown could stop them.
            if (m_isBusy)
            {
                e.IsInputKey = true;
            }
        }

        /// <summary>
        /// KeyPreview is set, so the form receives key events before its controls. While busy, all
        /// three key events are consumed here, so typing, Enter or Escape cannot reach the fields
        /// or buttons.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (m_isBusy)
            {
                e.SuppressKeyPress = true;
                e.Handled = true;
                return;
            }
            base.OnKeyDown(e);
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            if (m_isBusy)
            {
                e.Handled = true;
                return;
            }
            base.OnKeyPress(e);
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            if (m_isBusy)
            {
                e.SuppressKeyPress = true;
                e.Handled = true;
                return;
            }
            base.OnKeyUp(e);
        }

        /// <summary>
        /// Locks or unlocks the form while a background operation is running
        /// </summary>
        private void SetBusy(bool busy)
        {
            // Calling with false sets every listed tab stop back to true, whatever it was before
            // SetBusy(true).
            blockControl.Visible = busy;
            m_isBusy = busy;
            bool tabStop = !m_isBusy;
            txtEmail.TabStop = tabStop;
            txtKey.TabStop = tabStop;
            btnActivate.TabStop = tabStop;
            linkFeedback.TabStop = tabStop;
            optionsLink.TabStop = tabStop;
            btnStartTrial.TabStop = tabStop;
            btnBuyNow.TabStop = tabStop;
            btnOK.TabStop = tabStop;
            btnCancel.TabStop = tabStop;
        }

        private void txtField_TextChanged(object sender, EventArgs e)
        {
            // Activate is enabled only if the trimmed e-mail is non-empty and passes IsValidEmail,
            // and the trimmed key is non-empty. A key made only of spaces keeps it disabled
            // whatever the e-mail is.
            string email = txtEmail.Text.Trim();
            btnActivate.Enabled = email.Length > 0
                && LicenseChecker<ActivationProduct>.IsValidEmail(email)
                && txtKey.Text.Trim().Length > 0;
        }

        private void UnregisteredForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Any close, including the title-bar button, is refused while a task runs. For this
            // reason, the success paths clear m_isBusy before calling Close.
            e.Cancel = m_isBusy;
        }

        /// <summary>
        /// Main shows this form with Application.Run, not as a modal dialog, so Cancel's
        /// DialogResult alone does not close it.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void linkFeedback_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            FeedbackForm feedback = new FeedbackForm();
            // The feedback form gets the expired-trial text only when the trial has expired;
            // otherwise it gets an empty message.
            feedback.SetMessage(GetTrialExpired() ? Resources.strTrialPeriodHasExpired : string.Empty);
            feedback.SetLicenseMode(true);
            feedback.ShowDialog(this);
            // A form shown with ShowDialog is not disposed when it closes, so it is disposed here.
            feedback.Dispose();
        }

        private void optionsLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Options options = new Options();
            // Restricts the options dialog to its proxy tab.
            options.ShowOnlyTab(Options.OptionsTabKind.Proxy);
            options.ShowDialog(this);
            options.Dispose();
        }

        private void btnStartTrial_Click(object sender, EventArgs e)
        {
            string email = txtEmail.Text.Trim();
            // The e-mail is saved only when it differs from the stored one, using a case-sensitive
            // ordinal comparison.
            if (string.CompareOrdinal(LicenseData.Instance.UserEmail, email) != 0)
            {
                LicenseData.Instance.UserEmail = email;
                LicenseData.Instance.Save();
            }

            // If a trial is already running, no request is sent and the form simply closes with
            // OK.
            if (((LicenseHelper)LicenseChecker<ActivationProduct>.GetActivation()).GetStatus() == LicenseStatus.Trial)
            {
                DialogResult = DialogResult.OK;
                Close();
                return;
            }

            // The environment is checked before the e-mail, so an environment failure is reported
            // even when the e-mail is invalid.
            if (!LicenseChecker<ActivationProduct>.CheckEnvironment())
            {
                MessageBox.Show(this, string.Format(Resources.strErrorOnGettingEvnironmentDetails, OptionsFactory.Factory.Constants.SupportEmail), Text, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }

            if (string.IsNullOrEmpty(email) || !LicenseChecker<ActivationProduct>.IsValidEmail(email))
            {
                MessageBox.Show(this, Resources.strEnterValidEmailAddress, Text, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                txtEmail.Focus();
                txtEmail.SelectAll();
                return;
            }

            btnStartTrial.Image = Resources.process4;
            btnStartTrial.Text = Resources.strRequestingTrial;
            SetBusy(true);
            DialogResult = DialogResult.None;

            // The scheduler is captured here on the UI thread so that both continuations run there
            // and can touch controls.
            TaskScheduler uiScheduler = TaskScheduler.FromCurrentSynchronizationContext();
            Task<Tuple<bool, string>> task = Task.Factory.StartNew(new Func<Tuple<bool, string>>(RequestTrial));
            // Only one of the two continuations runs. NotOnFaulted handles normal completion and
            // reads task.Result; OnlyOnFaulted handles an exception thrown inside RequestTrial.
            task.ContinueWith(OnTrialRequestCompleted, CancellationToken.None, TaskContinuationOptions.NotOnFaulted, uiScheduler);
            task.ContinueWith(OnTrialRequestFailed, CancellationToken.None, TaskContinuationOptions.OnlyOnFaulted, uiScheduler);
        }

        private void btnActivate_Click(object sender, EventArgs e)
        {
            if (!LicenseChecker<ActivationProduct>.CheckEnvironment())
            {
                ErrorLogger.Error(StringTable.EnvironmentCheckFailed());
                MessageBox.Show(this, string.Format(Resources.strErrorOnGettingEvnironmentDetails, OptionsFactory.Factory.Constants.SupportEmail), Text, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }

            // A second click while a task is running is ignored.
            if (m_isBusy)
            {
                return;
            }

            // The trimmed values and settings are saved before activation starts, so they stay
            // stored even if activation fails.
            LicenseData.Instance.UserEmail = txtEmail.Text.Trim();
            LicenseData.Instance.ActivateKey = txtKey.Text.Trim();
            LicenseData.Instance.Save();
            OptionsFactory.Factory.SaveSettings(false);

            SetBusy(true);
            btnActivate.Image = Resources.process4;
            btnActivate.Text = Resources.strActivating;

            TaskScheduler uiScheduler = TaskScheduler.FromCurrentSynchronizationContext();
            Task<Tuple<bool, string>> task = Task.Factory.StartNew(new Func<Tuple<bool, string>>(Activate));
            task.ContinueWith(OnActivationCompleted, CancellationToken.None, TaskContinuationOptions.NotOnFaulted, uiScheduler);
            task.ContinueWith(OnActivationFailed, CancellationToken.None, TaskContinuationOptions.OnlyOnFaulted, uiScheduler);
        }

        private void btnBuyNow_Click(object sender, EventArgs e)
        {
            try
            {
                // If the browser cannot be opened, the error is only logged and the user sees no
                // message.
                BrowserLauncher.Open(LicenseChecker<ActivationProduct>.GetBuyUrl());
            }
            catch (Exception ex)
            {
                ErrorLogger.Error(StringTable.BuyPageOpenError(), ex);
            }
        }

        private void linkOfflineActivation_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // OfflineActivation receives its logger and licence activation through static
            // properties, so they are set before the instance is created and shown.
            OfflineActivation.Logger = ErrorLogger.GetLogger();
            OfflineActivation.LicenseActivation = LicenseChecker<ActivationProduct>.GetActivation();

            OfflineActivation activation = new OfflineActivation();
            activation.BaseName = StringTable.ProductBaseName();

            string email = txtEmail.Text.Trim();
            // Only non-empty values prefill the dialog; otherwise its own defaults stay.
            if (!string.IsNullOrEmpty(email))
            {
                activation.Email = email;
            }

            string key = txtKey.Text.Trim();
            if (!string.IsNullOrEmpty(key))
            {
                activation.LicenseKey = key;
            }

            activation.Icon = OptionsFactory.ProductIcon;
            // Only a Yes result counts as success, and it is passed on to the caller as OK.
            if (activation.ShowDialog(this) == DialogResult.Yes)
            {
                DialogResult = DialogResult.OK;
                Close();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls. ApplyResources loads each control's layout and text from the form's
        /// resource file under the given name. btnOK, btnCancel and bottomLine are not declared
        /// here and are only configured. KeyPreview = true is what lets the OnKey overrides
        /// intercept keys.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(UnregisteredForm));
            pnlHeader = new Panel();
            lblKey = new Label();
            txtKey = new TextBox();
            txtEmail = new TextBox();
            lblEmail = new Label();
            blockControl = new BlockControl();
            optionsLink = new LinkLabel();
            btnStartTrial = new Button();
            btnBuyNow = new Button();
            btnActivate = new Button();
            lblTrialExpired = new Label();
            linkFeedback = new LinkLabel();
            linkOfflineActivation = new LinkLabel();
            SuspendLayout();
            // 
            // btnCancel
            // 
            resources.ApplyResources(btnCancel, StringTable.CachedString162());
            btnCancel.Click += new EventHandler(btnCancel_Click);
            // 
            // btnOK
            // 
            resources.ApplyResources(btnOK, StringTable.CachedString163());
            // 
            // bottomLine
            // 
            resources.ApplyResources(bottomLine, StringTable.CachedString164());
            // 
            // pnlHeader
            // 
            pnlHeader.BackgroundImage = Resources.about_pro;
            resources.ApplyResources(pnlHeader, StringTable.HeaderPanelName());
            pnlHeader.Name = StringTable.HeaderPanelName();
            // 
            // lblKey
            // 
            resources.ApplyResources(lblKey, StringTable.KeyLabelName());
            lblKey.Name = StringTable.KeyLabelName();
            // 
            // txtKey
            // 
            resources.ApplyResources(txtKey, StringTable.KeyTextBoxName());
            txtKey.Name = StringTable.KeyTextBoxName();
            txtKey.TextChanged += new EventHandler(txtField_TextChanged);
            // 
            // txtEmail
            // 
            resources.ApplyResources(txtEmail, StringTable.EmailTextBoxName());
            txtEmail.Name = StringTable.EmailTextBoxName();
            txtEmail.TextChanged += new EventHandler(txtField_TextChanged);
            // 
            // lblEmail
            // 
            resources.ApplyResources(lblEmail, StringTable.EmailLabelName());
            lblEmail.Name = StringTable.EmailLabelName();
            // 
            // blockControl
            // 
            blockControl.BackColor = SystemColors.Control;
            blockControl.Cursor = Cursors.WaitCursor;
            resources.ApplyResources(blockControl, StringTable.BlockControlName());
            blockControl.Name = StringTable.BlockControlName();
            blockControl.TabStop = false;
            blockControl.TextAlignment = ContentAlignment.TopLeft;
            // 
            // optionsLink
            // 
            resources.ApplyResources(optionsLink, StringTable.OptionsLinkName());
            optionsLink.Name = StringTable.OptionsLinkName();
            optionsLink.TabStop = true;
            optionsLink.LinkClicked += new LinkLabelLinkClickedEventHandler(optionsLink_LinkClicked);
            // 
            // btnStartTrial
            // 
            resources.ApplyResources(btnStartTrial, StringTable.StartTrialButtonName());
            btnStartTrial.ForeColor = Color.Blue;
            btnStartTrial.Name = StringTable.StartTrialButtonName();
            btnStartTrial.UseVisualStyleBackColor = true;
            btnStartTrial.Click += new EventHandler(btnStartTrial_Click);
            // 
            // btnBuyNow
            // 
            resources.ApplyResources(btnBuyNow, StringTable.BuyNowButtonName());
            btnBuyNow.Name = StringTable.BuyNowButtonName();
            btnBuyNow.UseVisualStyleBackColor = true;
            btnBuyNow.Click += new EventHandler(btnBuyNow_Click);
            // 
            // btnActivate
            // 
            resources.ApplyResources(btnActivate, StringTable.ActivateButtonName());
            btnActivate.Name = StringTable.ActivateButtonName();
            btnActivate.UseVisualStyleBackColor = true;
            btnActivate.Click += new EventHandler(btnActivate_Click);
            // 
            // lblTrialExpired
            // 
            resources.ApplyResources(lblTrialExpired, StringTable.TrialExpiredLabelName());
            lblTrialExpired.ForeColor = Color.Red;
            lblTrialExpired.Name = StringTable.TrialExpiredLabelName();
            // 
            // linkFeedback
            // 
            resources.ApplyResources(linkFeedback, StringTable.FeedbackLinkName());
            linkFeedback.Name = StringTable.FeedbackLinkName();
            linkFeedback.TabStop = true;
            linkFeedback.LinkClicked += new LinkLabelLinkClickedEventHandler(linkFeedback_LinkClicked);
            // 
            // linkOfflineActivation
            // 
            resources.ApplyResources(linkOfflineActivation, StringTable.OfflineActivationLinkName());
            linkOfflineActivation.Name = StringTable.OfflineActivationLinkName();
            linkOfflineActivation.TabStop = true;
            linkOfflineActivation.LinkClicked += new LinkLabelLinkClickedEventHandler(linkOfflineActivation_LinkClicked);
            // 
            // UnregisteredForm
            // 
            resources.ApplyResources(this, StringTable.CachedString34());
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(linkOfflineActivation);
            Controls.Add(linkFeedback);
            Controls.Add(lblTrialExpired);
            Controls.Add(btnActivate);
            Controls.Add(btnBuyNow);
            Controls.Add(btnStartTrial);
            Controls.Add(optionsLink);
            Controls.Add(lblKey);
            Controls.Add(txtKey);
            Controls.Add(txtEmail);
            Controls.Add(lblEmail);
            Controls.Add(pnlHeader);
            Controls.Add(blockControl);
            KeyPreview = true;
            Name = StringTable.UnregisteredFormName();
            ShowInTaskbar = true;
            FormClosing += new FormClosingEventHandler(UnregisteredForm_FormClosing);
            Controls.SetChildIndex(blockControl, 0);
            Controls.SetChildIndex(pnlHeader, 0);
            Controls.SetChildIndex(lblEmail, 0);
            Controls.SetChildIndex(txtEmail, 0);
            Controls.SetChildIndex(txtKey, 0);
            Controls.SetChildIndex(lblKey, 0);
            Controls.SetChildIndex(optionsLink, 0);
            Controls.SetChildIndex(btnStartTrial, 0);
            Controls.SetChildIndex(btnBuyNow, 0);
            Controls.SetChildIndex(btnActivate, 0);
            Controls.SetChildIndex(lblTrialExpired, 0);
            Controls.SetChildIndex(linkFeedback, 0);
            Controls.SetChildIndex(linkOfflineActivation, 0);
            ResumeLayout(false);
            PerformLayout();
        }

        /// <summary>
        /// Runs in background: requests a trial licence for the entered e-mail
        /// </summary>
        private Tuple<bool, string> RequestTrial()
        {
            string message;
            DateTime? expirationDate;
            // The expiration date output is discarded; only the success flag and message go to the
            // continuation.
            bool succeeded = LicenseChecker<ActivationProduct>.GetActivation().RequestTrial(txtEmail.Text.Trim(), string.Empty, true, out message, out expirationDate);
            return new Tuple<bool, string>(succeeded, message);
        }

        private void OnTrialRequestCompleted(Task<Tuple<bool, string>> task)
        {
            btnStartTrial.Image = null;
            btnStartTrial.Text = Resources.strStartTrial;

            // On success, m_isBusy is cleared directly so FormClosing does not cancel the Close.
            // The overlay stays up because the form is closing anyway.
            if (task.Result.Item1)
            {
                m_isBusy = false;
                DialogResult = DialogResult.OK;
                Close();
                return;
            }

            // On failure, the message returned by RequestTrial is shown, then the form is unlocked
            // for another try.
            MessageBox.Show(this, task.Result.Item2, Text, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            SetBusy(false);
        }

        private void OnTrialRequestFailed(Task<Tuple<bool, string>> task)
        {
            btnStartTrial.Image = null;
            btnStartTrial.Text = Resources.strStartTrial;

            string error = StringTable.TrialRequestUnknownError();
            if (task.Exception != null)
            {
                // Task exceptions arrive wrapped in an AggregateException, so the inner
                // exception's message is preferred when there is one.
                error = task.Exception.InnerException != null ? task.Exception.InnerException.Message : task.Exception.Message;
            }

            ErrorLogger.ErrorFormat(StringTable.TrialRequestFailedFormat(), error);
            // The user sees a generic message with the support address; the detailed error goes
            // only to the log.
            MessageBox.Show(this, string.Format(Resources.strTrialRequestFailed, OptionsFactory.Factory.Constants.SupportEmail), Text, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            SetBusy(false);
        }

        /// <summary>
        /// Runs in background: activates the licence key for the entered e-mail
        /// </summary>
        private Tuple<bool, string> Activate()
        {
            string message = null;
            // Reads the same trimmed fields that were saved in btnActivate_Click.
            bool succeeded = LicenseChecker<ActivationProduct>.Activate(txtEmail.Text.Trim(), txtKey.Text.Trim(), out message);
            return new Tuple<bool, string>(succeeded, message);
        }

        private void OnActivationCompleted(Task<Tuple<bool, string>> task)
        {
            btnActivate.Image = null;
            btnActivate.Text = Resources.strActivate;

            if (task.Result.Item1)
            {
                ErrorLogger.Info(StringTable.ActivationSucceeded());
                // On success, the activation message is shown as information before the form
                // closes with OK.
                MessageBox.Show(this, task.Result.Item2, Text, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                m_isBusy = false;
                DialogResult = DialogResult.OK;
                Close();
                return;
            }

            ErrorLogger.ErrorFormat(StringTable.ActivationFailedFormat(), task.Result.Item2);
            MessageBox.Show(this, task.Result.Item2, Text, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            SetBusy(false);
        }

        private void OnActivationFailed(Task<Tuple<bool, string>> task)
        {
            btnActivate.Image = null;
            btnActivate.Text = Resources.strActivate;

            string error = StringTable.ActivationUnknownError();
            if (task.Exception != null)
            {
                error = task.Exception.InnerException != null ? task.Exception.InnerException.Message : task.Exception.Message;
            }

            // Unlike a failed trial request, the raw exception message is shown to the user here
            // and is not logged.
            MessageBox.Show(this, error, Text, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            SetBusy(false);
        }
    }
}

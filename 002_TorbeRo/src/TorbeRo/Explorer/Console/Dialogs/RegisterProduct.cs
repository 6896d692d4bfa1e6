/*
 * A modal dialog that collects a user name, e-mail and registration key, and enables its actions
 * as the fields are filled in. From it the user can either request a key from the licensing
 * service or verify a key they already have. A request runs LicenseChecker.GetRegistrationKey on a
 * background task: StartWait(true) first blocks input and closing, and a continuation scheduled
 * back on the UI thread reports the outcome and calls StartWait(false). Pressing OK verifies the
 * key synchronously, stores it in LicenseData and saves settings, closing the dialog only when the
 * key is accepted. Name and e-mail start from LicenseData.Instance.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using TorbeRo.Explorer.Console.Properties;
using TorbeRo.Shared.Controls;
using TorbeRo.Explorer.Console.Options;
using TorbeRo.Shared.Dialogs;

namespace TorbeRo.Explorer.Console.Dialogs
{
    public class RegisterProduct : BaseDialog
    {
        #region // Fields
        #region // Static

        #endregion

        /// <summary>
        /// True while the key request runs. The key handlers and FormClosing read it to swallow
        /// input and refuse to close.
        /// </summary>
        private bool _wait;
        /// <summary>
        /// Set by the first link click. After that UpdateUI never re-enables the link, so a key can
        /// be requested only once per dialog.
        /// </summary>
        private bool _webBrowserStarted;
        private System.ComponentModel.IContainer components;
        private Panel panel1;
        private Label lblUserName;
        private Label lblEmail;
        private TextBox txtUserName;
        private TextBox txtEmail;
        private TextBox txtKey;
        private Label lblRegistrationKey;
        private LinkLabel linkLabelSendNewRegistrationKey;
        private BlockControl blockControl;
        private NoteControl textBoxNote;
        private Label lblNote;

        #endregion

        #region //Properties

        /// <summary>
        /// Returns trimmed text, so a name made only of spaces counts as empty in UpdateUI.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Localizable(false)]
        protected string UserName
        {
            get { return txtUserName.Text.Trim(); }
            set { txtUserName.Text = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        [Localizable(false)]
        protected string UserEmail
        {
            get { return txtEmail.Text.Trim(); }
            // Null becomes an empty string here, unlike in the UserName setter.
            set { txtEmail.Text = value ?? string.Empty; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Localizable(false)]
        protected string RegisterKey
        {
            get { return txtKey.Text.Trim(); }
        }
		
		/// <summary>
		/// Write-only. True switches Cancel to the register-later text, shows the dialog in the
		/// taskbar and moves OK to the left of Cancel. For example, with Cancel at X=300, OK 75
		/// wide and a right margin of 3, OK lands at 300-75-6=219.
		/// </summary>
		[DefaultValue(false)]
        public bool AllowRegisterLater
        {
            set
            {
                btnCancel.Text = value ? Resources.strRegisterProductRegisterLater : Resources.strRegisterProductCancel;
                ShowInTaskbar = value;
                btnOK.Location = new Point(btnCancel.Location.X - btnOK.Size.Width - 2 * btnCancel.Margin.Right, btnOK.Location.Y);
            }
        }

		#endregion

		#region //Constructors

        public RegisterProduct()
        {
            InitializeComponent();
            // Mono closes a modal form as soon as its DialogResult is set, before the click handler
            // runs; OK's handler sets it once the key is verified.
            btnOK.DialogResult = DialogResult.None;

            // Only the form's direct child controls get this handler; controls nested inside
            // panels don't.
            foreach (Control c in Controls)
            {
                c.PreviewKeyDown += c_PreviewKeyDown;
            }
            
            // The UpdateUI call below sets the initial enabled state even when these assignments
            // leave the text unchanged and so raise no TextChanged.
            UserName = LicenseData.Instance.UserName;
            UserEmail = LicenseData.Instance.UserEmail;

            textBoxNote.NoteText = Resources.strNoteRegistationKey;
            panel1.BackgroundImage = OptionsFactory.HeaderImage;
            UpdateUI();
        }
        #endregion

        #region //Event Handlers

        /// <summary>
        /// While waiting, marking the key as an input key stops the form from treating it as a
        /// dialog key such as Tab, Enter or Escape. That way focus doesn't move and the OK or
        /// Cancel shortcuts don't fire.
        /// </summary>
        void c_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (_wait)
                e.IsInputKey = true;
        }

        /// <summary>
        /// KeyPreview is on, so the form sees each key before its controls do. While waiting, the
        /// key is marked handled and suppressed so no field receives it.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (_wait)
            {
                e.SuppressKeyPress = true;
                e.Handled = true;
            }
            else
                base.OnKeyDown(e);
        }
       
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            if (_wait)
            {
                e.Handled = true;
            }
            else
                base.OnKeyPress(e);
        }
          
        protected override void OnKeyUp(KeyEventArgs e)
        {
            if (_wait)
            {
                e.SuppressKeyPress = true;
                e.Handled = true;
            }
            else
                base.OnKeyUp(e);
        }

       
        /// <summary>
        /// Checks run in order: a non-empty name, then an e-mail that is non-empty and whose raw
        /// text contains CmnResources.strAt, then a non-empty key. For example, with a valid name
        /// and e-mail but a blank key, the link is enabled and OK is disabled. If an earlier check
        /// fails, both stay disabled.
        /// </summary>
        private void UpdateUI()
        {
            if (!_webBrowserStarted)
            {
                linkLabelSendNewRegistrationKey.Enabled = false;
            }

            btnOK.Enabled = false;

            if (string.Equals(UserName, string.Empty))
                return;

            if (string.Equals(UserEmail, string.Empty) || !txtEmail.Text.Contains(CmnResources.strAt))
                return;

            if (!_webBrowserStarted)
                linkLabelSendNewRegistrationKey.Enabled = true;

            if (string.Equals(RegisterKey, string.Empty))
                return;

            btnOK.Enabled = true;
        }

        /// <summary>
        /// Shows or hides the blocking overlay, whose wait cursor is set in InitializeComponent.
        /// While v is true, the inputs and buttons are taken out of the tab order.
        /// </summary>
        private void StartWait(bool v)
        {
            _wait = v;
            blockControl.Visible = v;

            txtUserName.TabStop = !v;
            txtEmail.TabStop = !v;
            txtKey.TabStop = !v;
            linkLabelSendNewRegistrationKey.TabStop = !v;
            btnOK.TabStop = !v;
            btnCancel.TabStop = !v;
        }

        /// <summary>
        /// Must be called on the UI thread, because the continuation scheduler is taken from the
        /// current synchronization context. The two continuations exclude each other:
        /// RegisterFaulted runs only when CommonCode throws and RegisterOk runs otherwise, and each
        /// one ends the wait.
        /// </summary>
        private void ProceedRegistration()
        {
            StartWait(true);
            TaskScheduler uiScheduller = TaskScheduler.FromCurrentSynchronizationContext();
            Task<Tuple<bool, string>> tsk = Task.Factory.StartNew<Tuple<bool, string>>(CommonCode);
            tsk.ContinueWith(RegisterOk, CancellationToken.None, TaskContinuationOptions.NotOnFaulted, uiScheduller);
            tsk.ContinueWith(RegisterFaulted, CancellationToken.None, TaskContinuationOptions.OnlyOnFaulted, uiScheduller);
        }

        /// <summary>
        /// Name and e-mail are saved before verification, so they persist even when the key is
        /// rejected. An accepted key is stored and saved, and setting DialogResult to OK closes the
        /// modal dialog. A rejected key resets DialogResult to None, so the dialog stays open for
        /// another try.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {

            LicenseData.Instance.UserName = UserName;
            LicenseData.Instance.UserEmail = UserEmail;
            OptionsFactory.Factory.SaveSettings(false);

            bool verified = LicenseChecker<ActivationProduct>.VerifyRegistrationKey(UserName, UserEmail, RegisterKey);

            if (verified)
            {
                MessageBox.Show(this, Resources.strProductRegisteredSuccessfully, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                LicenseData.Instance.RegisterKey = RegisterKey;
                LicenseData.Instance.Save();
                OptionsFactory.Factory.SaveSettings(false);
                this.DialogResult = DialogResult.OK;
            }
            else
            {
                MessageBox.Show(this, Resources.strRegisteredKeyIsNotValid, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                DialogResult = DialogResult.None;
            }
        }

        private void UserNameTextChanged(object sender, EventArgs e)
        {
            UpdateUI();
        }

        private void EmailTextChanged(object sender, EventArgs e)
        {
            UpdateUI();
        }

        private void KeyTextChanged(object sender, EventArgs e)
        {
            UpdateUI();
        }

        /// <summary>
        /// Ignored while a request is running. Otherwise it disables the link for good and starts
        /// the background key request.
        /// </summary>
        private void linkLabelSendNewRegistrationKey_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (_wait)
                return;

            linkLabelSendNewRegistrationKey.Enabled = false;
            _webBrowserStarted = true;
            ProceedRegistration();
        }
        /// <summary>
        /// Refuses every close, Cancel included, while a request is pending.
        /// </summary>
        private void RegistrationFormFormClosing(object sender, FormClosingEventArgs e)
        {
            e.Cancel = _wait;
        }
        #endregion

        #region // Methods
        #region // Auxiliary
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RegisterProduct));
            this.panel1 = new System.Windows.Forms.Panel();
            this.lblEmail = new System.Windows.Forms.Label();
            this.lblUserName = new System.Windows.Forms.Label();
            this.txtUserName = new System.Windows.Forms.TextBox();
            this.txtEmail = new System.Windows.Forms.TextBox();
            this.txtKey = new System.Windows.Forms.TextBox();
            this.lblRegistrationKey = new System.Windows.Forms.Label();
            this.linkLabelSendNewRegistrationKey = new System.Windows.Forms.LinkLabel();
            this.blockControl = new TorbeRo.Shared.Controls.BlockControl();
            this.textBoxNote = new TorbeRo.Shared.Controls.NoteControl();
            this.lblNote = new System.Windows.Forms.Label();
            this.lblRegisterFirst = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // bottomLine
            // 
            resources.ApplyResources(this.bottomLine, "bottomLine");
            // 
            // panel1
            // 
            this.panel1.BackgroundImage = global::TorbeRo.Explorer.Console.Properties.Resources.about;
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // lblEmail
            // 
            resources.ApplyResources(this.lblEmail, "lblEmail");
            this.lblEmail.Name = "lblEmail";
            // 
            // lblUserName
            // 
            resources.ApplyResources(this.lblUserName, "lblUserName");
            this.lblUserName.Name = "lblUserName";
            // 
            // txtUserName
            // 
            resources.ApplyResources(this.txtUserName, "txtUserName");
            this.txtUserName.Name = "txtUserName";
            this.txtUserName.TextChanged += new System.EventHandler(this.UserNameTextChanged);
            // 
            // txtEmail
            // 
            resources.ApplyResources(this.txtEmail, "txtEmail");
            this.txtEmail.Name = "txtEmail";
            this.txtEmail.TextChanged += new System.EventHandler(this.EmailTextChanged);
            // 
            // txtKey
            // 
            resources.ApplyResources(this.txtKey, "txtKey");
            this.txtKey.Name = "txtKey";
            this.txtKey.TextChanged += new System.EventHandler(this.KeyTextChanged);
            // 
            // lblRegistrationKey
            // 
            resources.ApplyResources(this.lblRegistrationKey, "lblRegistrationKey");
            this.lblRegistrationKey.Name = "lblRegistrationKey";
            // 
            // linkLabelSendNewRegistrationKey
            // 
            resources.ApplyResources(this.linkLabelSendNewRegistrationKey, "linkLabelSendNewRegistrationKey");
            this.linkLabelSendNewRegistrationKey.Name = "linkLabelSendNewRegistrationKey";
            this.linkLabelSendNewRegistrationKey.TabStop = true;
            this.linkLabelSendNewRegistrationKey.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelSendNewRegistrationKey_LinkClicked);
            // 
            // blockControl
            // 
            this.blockControl.BackColor = System.Drawing.SystemColors.Control;
            this.blockControl.Cursor = Cursors.WaitCursor;
            resources.ApplyResources(this.blockControl, "blockControl");
            this.blockControl.Name = "blockControl";
            this.blockControl.TabStop = false;
            // 
            // textBoxNote
            // 
            resources.ApplyResources(this.textBoxNote, "textBoxNote");
            this.textBoxNote.BackColor = System.Drawing.Color.Transparent;
            this.textBoxNote.Name = "textBoxNote";
            // 
            // lblNote
            // 
            resources.ApplyResources(this.lblNote, "lblNote");
            this.lblNote.Name = "lblNote";
            // 
            // lblRegisterFirst
            // 
            resources.ApplyResources(this.lblRegisterFirst, "lblRegisterFirst");
            this.lblRegisterFirst.Name = "lblRegisterFirst";
            // 
            // RegisterProduct
            // 
            resources.ApplyResources(this, "$this");
            ControlBox = false;
            this.Controls.Add(this.lblRegisterFirst);
            this.Controls.Add(this.blockControl);
            this.Controls.Add(this.linkLabelSendNewRegistrationKey);
            this.Controls.Add(this.lblRegistrationKey);
            this.Controls.Add(this.txtKey);
            this.Controls.Add(this.txtEmail);
            this.Controls.Add(this.txtUserName);
            this.Controls.Add(this.lblUserName);
            this.Controls.Add(this.lblEmail);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.lblNote);
            this.Controls.Add(this.textBoxNote);
            KeyPreview = true;
            this.Name = "КегмьздRproduct";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.RegistrationFormFormClosing);
            this.Controls.SetChildIndex(this.textBoxNote, 0);
            this.Controls.SetChildIndex(this.lblNote, 0);
            this.Controls.SetChildIndex(this.panel1, 0);
            this.Controls.SetChildIndex(this.lblEmail, 0);
            this.Controls.SetChildIndex(this.lblUserName, 0);
            this.Controls.SetChildIndex(this.txtUserName, 0);
            this.Controls.SetChildIndex(this.txtEmail, 0);
            this.Controls.SetChildIndex(this.txtKey, 0);
            this.Controls.SetChildIndex(this.lblRegistrationKey, 0);
            this.Controls.SetChildIndex(this.linkLabelSendNewRegistrationKey, 0);
            this.Controls.SetChildIndex(this.blockControl, 0);
            this.Controls.SetChildIndex(this.lblRegisterFirst, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        #region // Server/UI Communication

        private Label lblRegisterFirst;

        /// <summary>
        /// Runs on a thread-pool thread. Packs the service's success flag and error text into the
        /// tuple that the continuations read.
        /// </summary>
        private Tuple<bool, string> CommonCode()
        {
            string error;
            bool ok = LicenseChecker<ActivationProduct>.GetInstance().GetRegistrationKey(UserName, UserEmail, out error);
            return new Tuple<bool, string>(ok, error);
        }

        /// <summary>
        /// On success, logs a trace and shows a thank-you message with the e-mail filled in.
        /// Otherwise it logs and shows the service's error text.
        /// </summary>
        private void RegisterOk(Task<Tuple<bool, string>> ob)
        {
            if (ob.Result.Item1)
            {
                ErrorLogger.Trace("productRegisterKey");
                MessageBox.Show(this, string.Format(Resources.strThankYouForRegistration, UserEmail), Text,
                                MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

            }
            else
            {
                ErrorLogger.Warning("productRegisterKeyError", ob.Result.Item2);
                MessageBox.Show(this, ob.Result.Item2, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                
            }

            StartWait(false);
        }

        /// <summary>
        /// Task.Exception is an AggregateException, so the inner exception's message is used when
        /// there is one. The resource text is the fallback.
        /// </summary>
        private void RegisterFaulted(Task<Tuple<bool, string>> ob)
        {
            string msg = CmnResources.strAnErrorOccurredWhileTryingToRetrieveProductRegistrationCode;
            if (ob.Exception != null)
            {
                msg = ob.Exception.InnerException == null ? ob.Exception.Message : ob.Exception.InnerException.Message;
            }
            MessageBox.Show(this, msg, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);

            StartWait(false);
        }

        #endregion

        #endregion
    }
}

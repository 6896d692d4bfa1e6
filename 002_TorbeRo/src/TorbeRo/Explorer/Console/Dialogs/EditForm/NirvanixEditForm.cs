/*
 * Dialog for entering or editing a Nirvanix account. SetSettings loads a NirvanixSettings into the
 * boxes or clears them. GetSettings builds a new NirvanixSettings from the trimmed text and the
 * SSL box. Any edit of the name, application key, login or password re-runs
 * SetCommonCtrsPositions, which enables Test and OK.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using TextData;
using TorbeRo.Client.Core;
using TorbeRo.Client.Options;
using TorbeRo.Explorer.Console.Properties;

namespace TorbeRo.Explorer.Console.Dialogs.EditForm
{
    public class NirvanixEditForm : BaseEditForm
    {
        public NirvanixEditForm()
        {
            InitializeComponent();

            Init();
        }

        /// <summary>
        /// Runs after InitializeComponent, because it sets the logo, the add-new title and the
        /// button state on controls that must already exist.
        /// </summary>
        private void Init()
        {
            base.InitDialog();
            SetLogo(Resources.nirvanix32);
            Text = Resources.strAddNewNirvanix;
            SetDescription(Resources.strAddNewNirvanixDescription);
            SetCommonCtrsPositions();
        }

        public override ISettings GetSettings()
        {
            NirvanixSettings settings = new NirvanixSettings();
            settings.Name = txtName.Text.Trim();
            settings.ApplicationKey = txtAppKey.Text.Trim();
            settings.UserName = txtLogin.Text.Trim();
            settings.Password = txtPassword.Text.Trim();
            settings.UseSSL = chkUseSSL.Checked;
            return settings;
        }

        /// <summary>
        /// A non-null argument is cast to NirvanixSettings and puts the dialog in edit mode; null
        /// clears every box, checks SSL and restores the add-new title.
        /// </summary>
        public override void SetSettings(ISettings iSettings)
        {
            if (iSettings != null)
            {
                NirvanixSettings settings = (NirvanixSettings) iSettings;
                txtName.Text = settings.Name;
                txtAppKey.Text = settings.ApplicationKey;
                txtLogin.Text = settings.UserName;
                txtPassword.Text = settings.Password;
                chkUseSSL.Checked = settings.UseSSL;
                Text = Resources.strEditNirvanix;
                SetDescription(Resources.strEditNirvanixDescription);
                EditMode = true;
            }
            else
            {
                txtName.Text = string.Empty;
                txtAppKey.Text = string.Empty;
                txtLogin.Text = string.Empty;
                txtPassword.Text = string.Empty;
                chkUseSSL.Checked = true;
                Text = Resources.strAddNewNirvanix;
                SetDescription(Resources.strAddNewNirvanixDescription);                
                EditMode = false;
            }
        }

        private void LoginOrAccountNameChanged(object sender, EventArgs e)
        {
            SetCommonCtrsPositions();
        }

        /// <summary>
        /// Test needs the application key, login and password all non-empty; OK also needs a name.
        /// With the name filled but the password empty, both buttons stay disabled.
        /// </summary>
        private void SetCommonCtrsPositions()
        {
            bool valid = !string.IsNullOrEmpty(txtPassword.Text) &&
                         !string.IsNullOrEmpty(txtLogin.Text) && !string.IsNullOrEmpty(txtAppKey.Text);
            btnTest.Enabled = valid;
            OkButtonEnabled = (!string.IsNullOrEmpty(txtName.Text) && valid);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Designer layout; all four text boxes share LoginOrAccountNameChanged as their
        /// TextChanged handler.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NirvanixEditForm));
            this.lblName = new System.Windows.Forms.Label();
            this.txtName = new System.Windows.Forms.TextBox();
            this.txtLogin = new System.Windows.Forms.TextBox();
            this.lblLogin = new System.Windows.Forms.Label();
            this.txtPassword = new System.Windows.Forms.TextBox();
            this.lblPassword = new System.Windows.Forms.Label();
            this.txtAppKey = new System.Windows.Forms.TextBox();
            this.lblAppKey = new System.Windows.Forms.Label();
            this.chkUseSSL = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // HeaderPanel
            // 
            resources.ApplyResources(this.pictureLogo, StringTable.CachedString167());
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, StringTable.CachedString162());
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, StringTable.CachedString163());
            // 
            // bottomLine
            // 
            resources.ApplyResources(this.bottomLine, StringTable.CachedString164());
            // 
            // lblName
            // 
            resources.ApplyResources(this.lblName, StringTable.CachedString210());
            this.lblName.Name = StringTable.CachedString210();
            // 
            // txtName
            // 
            resources.ApplyResources(this.txtName, StringTable.CachedString177());
            this.txtName.Name = StringTable.CachedString177();
            this.txtName.TextChanged += new System.EventHandler(this.LoginOrAccountNameChanged);
            // 
            // txtLogin
            // 
            resources.ApplyResources(this.txtLogin, StringTable.NirvanixLoginBoxKey());
            this.txtLogin.Name = StringTable.NirvanixLoginBoxKey();
            this.txtLogin.TextChanged += new System.EventHandler(this.LoginOrAccountNameChanged);
            // 
            // lblLogin
            // 
            resources.ApplyResources(this.lblLogin, StringTable.NirvanixLoginLabelKey());
            this.lblLogin.Name = StringTable.NirvanixLoginLabelKey();
            // 
            // txtPassword
            // 
            resources.ApplyResources(this.txtPassword, StringTable.CachedString298());
            this.txtPassword.Name = StringTable.CachedString298();
            this.txtPassword.TextChanged += new System.EventHandler(this.LoginOrAccountNameChanged);
            // 
            // lblPassword
            // 
            resources.ApplyResources(this.lblPassword, StringTable.CachedString299());
            this.lblPassword.Name = StringTable.CachedString299();
            // 
            // txtAppKey
            // 
            resources.ApplyResources(this.txtAppKey, StringTable.AppKeyBoxKey());
            this.txtAppKey.Name = StringTable.AppKeyBoxKey();
            this.txtAppKey.TextChanged += new System.EventHandler(this.LoginOrAccountNameChanged);
            // 
            // lblAppKey
            // 
            resources.ApplyResources(this.lblAppKey, StringTable.CachedString173());
            this.lblAppKey.Name = StringTable.CachedString173();
            // 
            // chkUseSSL
            // 
            resources.ApplyResources(this.chkUseSSL, StringTable.CachedString215());
            this.chkUseSSL.Name = StringTable.CachedString215();
            this.chkUseSSL.UseVisualStyleBackColor = true;
            // 
            // NirvanixEditForm
            // 
            resources.ApplyResources(this, StringTable.CachedString34());
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.chkUseSSL);
            this.Controls.Add(this.txtAppKey);
            this.Controls.Add(this.lblAppKey);
            this.Controls.Add(this.txtPassword);
            this.Controls.Add(this.lblPassword);
            this.Controls.Add(this.txtLogin);
            this.Controls.Add(this.lblLogin);
            this.Controls.Add(this.txtName);
            this.Controls.Add(this.lblName);
            this.Name = StringTable.NirvanixFormKey();
            this.Controls.SetChildIndex(this.pictureLogo, 0);
            this.Controls.SetChildIndex(this.pictureLogo, 0);
            this.Controls.SetChildIndex(this.titleLabel, 0);
            this.Controls.SetChildIndex(this.lblName, 0);
            this.Controls.SetChildIndex(this.txtName, 0);
            this.Controls.SetChildIndex(this.lblLogin, 0);
            this.Controls.SetChildIndex(this.txtLogin, 0);
            this.Controls.SetChildIndex(this.lblPassword, 0);
            this.Controls.SetChildIndex(this.txtPassword, 0);
            this.Controls.SetChildIndex(this.lblAppKey, 0);
            this.Controls.SetChildIndex(this.txtAppKey, 0);
            this.Controls.SetChildIndex(this.chkUseSSL, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label lblName;
        private System.Windows.Forms.TextBox txtName;
        private System.Windows.Forms.TextBox txtLogin;
        private System.Windows.Forms.Label lblLogin;
        private System.Windows.Forms.TextBox txtPassword;
        private System.Windows.Forms.Label lblPassword;
        private System.Windows.Forms.TextBox txtAppKey;
        private System.Windows.Forms.Label lblAppKey;
        private System.Windows.Forms.CheckBox chkUseSSL;
    }
}

/*
 * Dialog for adding or editing a Walrus connection that maps the name, key, secret, SSL flag and
 * endpoint controls to and from a WalrusSettings object. The constructor builds the controls, puts
 * the inherited form into add mode and runs ContinueSettings once so the buttons match the empty
 * fields. Every text change reruns that check. SetSettings switches between edit mode, with fields
 * filled from the passed settings, and add mode, with fields cleared and SSL on. GetSettings
 * builds a fresh settings object from the current fields.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using TorbeRo.Client.Options;
using TorbeRo.Explorer.Console.Properties;
using TextData;

namespace TorbeRo.Explorer.Console.Dialogs.EditForm
{
    /// <summary>
    /// Edit S3 credentials dialog
    /// </summary>
    public class WalrusEditForm  : BaseEditForm
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public WalrusEditForm()
        {
            InitializeComponent();
            // Must follow InitializeComponent, because ContinueSettings reads the controls it
            // creates.
            InitializeForm();
        }

        private void InitializeForm()
        {
            InitDialog();
            Text = Resources.strAddNewWalrus;
            SetDescription(Resources.strAddNewWalrusDescription);
            SetLogo(Resources.euq_new);
            ContinueSettings();
        }

        /// <summary>
        /// Reset dialog to simple mode
        /// </summary>
        private void ResetToSimpleMode()
        {
            SetToAdvancedMode(false);
        }

        /// <summary>
        /// Display simple or advanced mode
        /// </summary>
        /// <param name="advanced"></param>
        private void SetToAdvancedMode(bool advanced)
        {            
            // Only the height changes: 493 in advanced mode and 336 in simple mode; the width
            // stays 355.
            Size = advanced ? new Size(355, 493) : new Size(355, 336);
        }

        /// <summary>
        /// Get S3 Credentials settings
        /// </summary>
        /// <returns></returns>
        public override ISettings GetSettings()
        {  
            var settings = new WalrusSettings();           
            // Key, secret and name are trimmed, but the endpoint is passed on exactly as typed.
            settings.AWSKey = m_awsKey.Text.Trim();
            settings.AWSSecret = m_awsSecret.Text.Trim();
            settings.Name = m_name.Text.Trim();            
            settings.UseSSL = m_useSSL.Checked;
            settings.ServicePoint = m_endpoint.Text;
            return settings;
        }

        /// <summary>
        /// Set S3 Credentials settings
        /// </summary>
        /// <param name="settings"></param>
        public override void SetSettings(ISettings settings)        
        {
            if (settings != null)
            {
                // Callers must pass a WalrusSettings; any other ISettings type makes this cast
                // throw InvalidCastException, while null goes to the else branch.
                var walrusSettings = (WalrusSettings)settings;

                m_name.Text = walrusSettings.Name;
                m_awsKey.Text = walrusSettings.AWSKey;
                m_awsSecret.Text = walrusSettings.AWSSecret;
                m_useSSL.Checked = walrusSettings.UseSSL;
                m_endpoint.Text = walrusSettings.ServicePoint;

                Text = Resources.strEditWalrus;
                SetDescription(Resources.strEditWalrusDescription);                

                // Marks the form as editing an existing entry; the null branch below clears the
                // flag again.
                EditMode = true;
            }
            else
            {
                m_name.Text = string.Empty;
                m_awsKey.Text = string.Empty;
                m_awsSecret.Text = string.Empty;
                // A new entry defaults to SSL on.
                m_useSSL.Checked = true;
                m_endpoint.Text = string.Empty;

                Text = Resources.strAddNewWalrus;
                SetDescription(Resources.strAddNewWalrusDescription);
                
                EditMode = false;

            }
        }

        #region Controls event handlers

        /// <summary>
        /// Control has been changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnTextChanged(object sender, EventArgs e)
        {
            ContinueSettings();
        }

        /// <summary>
        /// Check credentials for empty text and enable/disable testconnection and next button
        /// </summary>
        private void ContinueSettings()
        {         
            // Test needs both key and secret non-empty; whitespace counts as text here even though
            // GetSettings trims it.
            btnTest.Enabled = (!string.IsNullOrEmpty(m_awsKey.Text) && !string.IsNullOrEmpty(m_awsSecret.Text));
            // OK needs a non-empty name and an endpoint accepted by IsValidCustomURL; key and
            // secret do not affect it. For example, name "lab" with an endpoint that fails the
            // check leaves OK disabled, while Test can still be enabled.
            var backEnabled = !string.IsNullOrEmpty(m_name.Text) && IsValidCustomURL(m_endpoint.Text);         
            OkButtonEnabled = backEnabled;
        }

        /// <summary>
        /// Link click: SignUp
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnNewAccount(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // Any failure to start the browser is swallowed, so the click then does nothing
                // visible.
                System.Diagnostics.Process.Start(Resources.strAmazonSignUpUrl);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Rechecks the button states on a mode change, the same as a text edit.
        /// </summary>
        private void OnSimpleMode(object sender, EventArgs e)
        {
            ContinueSettings();
        }

        /// <summary>
        /// Open Advanced option help link
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnAdvancedHelpLinkClick(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Opens the advanced help page through BrowserLauncher, with no local error handling.
            BrowserLauncher.Open(StringTable.WalrusAdvancedHelpUrl());
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Creates the field controls and hooks TextChanged on name, key, secret and endpoint to
        /// OnTextChanged. The SSL check box has no handler, so toggling it does not rerun
        /// ContinueSettings. It then adds the controls and orders them with the inherited logo and
        /// description controls.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(WalrusEditForm));
            this.m_nameLabel = new System.Windows.Forms.Label();
            this.m_name = new System.Windows.Forms.TextBox();
            this.m_awsKey = new System.Windows.Forms.TextBox();
            this.m_awsKeyLabel = new System.Windows.Forms.Label();
            this.m_awsSecret = new System.Windows.Forms.TextBox();
            this.m_awsSecretLabel = new System.Windows.Forms.Label();
            this.m_useSSL = new System.Windows.Forms.CheckBox();
            this.m_endpoint = new System.Windows.Forms.TextBox();
            this.m_endpointLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // pnlAdvanced
            // 
            resources.ApplyResources(this.pictureLogo, StringTable.CachedString167());
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            // 
            // bottomLine
            // 
            resources.ApplyResources(this.bottomLine, "bottomLine");
            // 
            // m_nameLabel
            // 
            resources.ApplyResources(this.m_nameLabel, StringTable.CachedString210());
            this.m_nameLabel.Name = StringTable.CachedString210();
            // 
            // m_name
            // 
            resources.ApplyResources(this.m_name, StringTable.CachedString177());
            this.m_name.Name = StringTable.CachedString177();
            this.m_name.TextChanged += new System.EventHandler(this.OnTextChanged);
            // 
            // m_awsKey
            // 
            resources.ApplyResources(this.m_awsKey, StringTable.CachedString211());
            this.m_awsKey.Name = StringTable.CachedString211();
            this.m_awsKey.TextChanged += new System.EventHandler(this.OnTextChanged);
            // 
            // m_awsKeyLabel
            // 
            resources.ApplyResources(this.m_awsKeyLabel, StringTable.CachedString212());
            this.m_awsKeyLabel.Name = StringTable.CachedString212();
            // 
            // m_awsSecret
            // 
            resources.ApplyResources(this.m_awsSecret, StringTable.CachedString213());
            this.m_awsSecret.Name = StringTable.CachedString213();
            this.m_awsSecret.TextChanged += new System.EventHandler(this.OnTextChanged);
            // 
            // m_awsSecretLabel
            // 
            resources.ApplyResources(this.m_awsSecretLabel, StringTable.CachedString214());
            this.m_awsSecretLabel.Name = StringTable.CachedString214();
            // 
            // m_useSSL
            // 
            resources.ApplyResources(this.m_useSSL, StringTable.CachedString215());
            this.m_useSSL.Name = StringTable.CachedString215();
            this.m_useSSL.UseVisualStyleBackColor = true;
            // 
            // m_endpoint
            // 
            resources.ApplyResources(this.m_endpoint, StringTable.CachedString216());
            this.m_endpoint.Name = StringTable.CachedString216();
            this.m_endpoint.TextChanged += new System.EventHandler(this.OnTextChanged);
            // 
            // m_endpointLabel
            // 
            resources.ApplyResources(this.m_endpointLabel, StringTable.CachedString217());
            this.m_endpointLabel.Name = StringTable.CachedString217();
            // 
            // WalrusEditForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_endpoint);
            this.Controls.Add(this.m_endpointLabel);
            this.Controls.Add(this.m_useSSL);
            this.Controls.Add(this.m_awsSecret);
            this.Controls.Add(this.m_awsSecretLabel);
            this.Controls.Add(this.m_awsKey);
            this.Controls.Add(this.m_awsKeyLabel);
            this.Controls.Add(this.m_name);
            this.Controls.Add(this.m_nameLabel);
            this.Name = StringTable.WalrusEditFormKey();
            this.Controls.SetChildIndex(this.pictureLogo, 0);
            this.Controls.SetChildIndex(this.lblDescription, 0);
            this.Controls.SetChildIndex(this.m_nameLabel, 0);
            this.Controls.SetChildIndex(this.m_name, 0);
            this.Controls.SetChildIndex(this.m_awsKeyLabel, 0);
            this.Controls.SetChildIndex(this.m_awsKey, 0);
            this.Controls.SetChildIndex(this.m_awsSecretLabel, 0);
            this.Controls.SetChildIndex(this.m_awsSecret, 0);
            this.Controls.SetChildIndex(this.m_useSSL, 0);
            this.Controls.SetChildIndex(this.pictureLogo, 0);
            this.Controls.SetChildIndex(this.m_endpointLabel, 0);
            this.Controls.SetChildIndex(this.m_endpoint, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        #region Variables

        private System.ComponentModel.IContainer components;
        private Label m_nameLabel;
        private TextBox m_name;
        private TextBox m_awsKey;
        private Label m_awsKeyLabel;
        private TextBox m_awsSecret;
        private Label m_awsSecretLabel;
        private CheckBox m_useSSL;
        private TextBox m_endpoint;
        private Label m_endpointLabel;

        #endregion
    }
}

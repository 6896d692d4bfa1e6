/*
 * Modal warning form for an account that is not signed up for import/export. It shows a warning
 * image, a link label and an OK button, and takes its title and icon from the product options.
 * Clicking the link opens the sign-up web page in the default browser. If that launch fails, the
 * error goes to the shared error form.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;
using TorbeRo.Explorer.Console.Properties;
using TorbeRo.Shared.Dialogs;

namespace TorbeRo.Explorer.Console.Dialogs
{
    /// <summary>
    /// Class to display error when Aws Import/Export is not setup by user.
    /// </summary>
    public class ErrorNotSignedUpForImportExport : Form
    {
        public ErrorNotSignedUpForImportExport()
        {
            InitializeComponent();
            // This runs after InitializeComponent, so the product title and icon replace whatever
            // the "$this" resources set.
            PrepareFontAndUI();
        }

        private void PrepareFontAndUI()
        {
            Text =  Explorer.Console.Options.OptionsFactory.ProductName;
            Icon = Explorer.Console.Options.OptionsFactory.ProductIcon;
        }

        //show form modally
        public static new void ShowDialog(IWin32Window parentForm)
        {
            // The static method hides Form.ShowDialog so callers can pass only an owner; the cast
            // calls the base instance method rather than recursing into this one.
            var dlg = new ErrorNotSignedUpForImportExport();
            ((Form)dlg).ShowDialog(parentForm);
        }

        private void OnLinkUrlClick(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                Process.Start("https://console.aws.amazon.com/importexport2/home");
            }
            catch (Exception ex)
            {
                // Any exception from starting the browser is shown to the user instead of escaping
                // the click handler.
                ErrorForm.ShowError(this, Resources.strFailedToGoToAWSImportExportPage, ex);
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

        #region Windows Forms Designer generated code

        private System.Windows.Forms.PictureBox picturebox64;
        protected System.Windows.Forms.Button okButton;
        private System.Windows.Forms.LinkLabel m_lblLink;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ErrorNotSignedUpForImportExport));
            this.okButton = new System.Windows.Forms.Button();
            this.m_lblLink = new System.Windows.Forms.LinkLabel();
            this.picturebox64 = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.picturebox64)).BeginInit();
            this.SuspendLayout();
            // 
            // okButton
            // 
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.okButton, "m_btnOK");
            this.okButton.Name = "m_btnOK";
            this.okButton.UseVisualStyleBackColor = true;
            // 
            // m_lblLink
            // 
            resources.ApplyResources(this.m_lblLink, "m_lblLink");
            this.m_lblLink.Name = "m_lblLink";
            this.m_lblLink.TabStop = true;
            this.m_lblLink.UseCompatibleTextRendering = true;
            this.m_lblLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.OnLinkUrlClick);
            // 
            // picturebox64
            // 
            this.picturebox64.Image = global::TorbeRo.Explorer.Console.Properties.Resources.Warning_32x32;
            resources.ApplyResources(this.picturebox64, "picturebox64");
            this.picturebox64.Name = "picturebox64";
            this.picturebox64.TabStop = false;
            // 
            // ErrorNotSignedUpForImportExport
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.picturebox64);
            this.Controls.Add(this.m_lblLink);
            this.Controls.Add(this.okButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ErrorNotSignedUpForImportExport";
            ((System.ComponentModel.ISupportInitialize)(this.picturebox64)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}

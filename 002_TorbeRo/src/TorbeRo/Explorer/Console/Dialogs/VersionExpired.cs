/*
 * Warning dialog with a picture, a link label and a Close button, titled with the product name and
 * icon. The static helpers play the asterisk system sound and show the dialog. ShowExpiredWithLink
 * also sets the label's text and its clickable span.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Media;
using System.Windows.Forms;
using TorbeRo.Explorer.Console.Options;
using TorbeRo.Explorer.Console.Properties;
using TextData;

namespace TorbeRo.Explorer.Console.Dialogs
{
    public class VersionExpired : Form
    {
        private IContainer components;
        private PictureBox warningPicture;
        protected Button closeButton;
        protected LinkLabel linkLabel;

        public VersionExpired()
        {
            InitializeComponent();
            SetText();
        }

        private void SetText()
        {
            Text = OptionsFactory.ProductName;
            Icon = OptionsFactory.ProductIcon;
        }

        public static void ShowExpired()
        {
            var dlg = new VersionExpired();
            SystemSounds.Asterisk.Play();
            dlg.ShowDialog();
        }

        public static void ShowExpiredWithLink(string text, LinkArea linkArea)
        {
            var dlg = new VersionExpired();
            dlg.linkLabel.Text = text;
            // LinkArea is a start and a length within the text; LinkArea(10, 5) makes characters
            // 10 to 14 the link.
            dlg.linkLabel.LinkArea = linkArea;
            SystemSounds.Asterisk.Play();
            dlg.ShowDialog();
        }

        private void OnLinkLabelLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // Opens the download link held by ConsoleForm. A failure is logged by its message
                // only, and the dialog stays open.
                Process.Start(ConsoleForm.TordafenLiteDownloadUrl);
            }
            catch (Exception exception)
            {
                ErrorLogger.Error(exception.Message);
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
        /// Close is both the accept and the cancel button, so Enter and Esc both close the dialog.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(VersionExpired));
            closeButton = new Button();
            linkLabel = new LinkLabel();
            warningPicture = new PictureBox();
            ((ISupportInitialize)warningPicture).BeginInit();
            SuspendLayout();
            // 
            // closeButton
            // 
            closeButton.DialogResult = DialogResult.Cancel;
            resources.ApplyResources(closeButton, StringTable.CloseButtonName());
            closeButton.Name = StringTable.CloseButtonName();
            closeButton.UseVisualStyleBackColor = true;
            // 
            // linkLabel
            // 
            resources.ApplyResources(linkLabel, StringTable.LinkLabelName());
            linkLabel.Name = StringTable.LinkLabelName();
            linkLabel.TabStop = true;
            linkLabel.UseCompatibleTextRendering = true;
            linkLabel.LinkClicked += OnLinkLabelLinkClicked;
            // 
            // warningPicture
            // 
            warningPicture.Image = Resources.Warning_32x32;
            resources.ApplyResources(warningPicture, StringTable.CachedString29());
            warningPicture.Name = StringTable.CachedString29();
            warningPicture.TabStop = false;
            // 
            // VersionExpired
            // 
            AcceptButton = closeButton;
            resources.ApplyResources(this, StringTable.CachedString34());
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = closeButton;
            Controls.Add(warningPicture);
            Controls.Add(linkLabel);
            Controls.Add(closeButton);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = StringTable.VersionExpiredFormName();
            ShowIcon = false;
            ShowInTaskbar = false;
            ((ISupportInitialize)warningPicture).EndInit();
            ResumeLayout(false);
        }
    }
}

/*
 * A dialog that collects a code in a single text box that Code reads and writes directly. Its help
 * link opens a URL from StringTable through BrowserLauncher. OK, Cancel and the bottom line come
 * from BaseDialog, and only their resources are applied here.
 */
using System;
using System.Windows.Forms;

using TextData;

namespace TorbeRo.Explorer.Console.Dialogs {
    public class SpecifyMFA : TorbeRo.Shared.Dialogs.BaseDialog {
        private System.ComponentModel.IContainer components;
        private TorbeRo.Shared.Controls.NoteControl noteControl;
        private LinkLabel linkLabel1;
        private Label labelMFA;
        private TextBox textBoxMFA;

        public SpecifyMFA() {
            InitializeComponent();
                }

        /// <summary>
        /// The value is returned exactly as typed, with no trimming or format check.
        /// </summary>
        public string Code {
            get { return textBoxMFA.Text; }
            set { textBoxMFA.Text = value; }
        }

        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            BrowserLauncher.Open(StringTable.MfaHelpLink());
        }

        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SpecifyMFA));
            this.noteControl = new TorbeRo.Shared.Controls.NoteControl();
            this.linkLabel1 = new LinkLabel();
            this.labelMFA = new Label();
            this.textBoxMFA = new TextBox();
            this.SuspendLayout();
            resources.ApplyResources(this.btnCancel, StringTable.CachedString162());
            resources.ApplyResources(this.btnOK, StringTable.CachedString163());
            resources.ApplyResources(this.bottomLine, StringTable.CachedString164());
            resources.ApplyResources(this.noteControl, StringTable.CachedString124());
            this.noteControl.BackColor = System.Drawing.Color.Transparent;
            this.noteControl.Name = StringTable.CachedString124();
            resources.ApplyResources(this.linkLabel1, StringTable.HelpLinkName());
            this.linkLabel1.Name = StringTable.HelpLinkName();
            this.linkLabel1.TabStop = true;
            this.linkLabel1.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
            resources.ApplyResources(this.labelMFA, StringTable.MfaLabelName());
            this.labelMFA.Name = StringTable.MfaLabelName();
            resources.ApplyResources(this.textBoxMFA, StringTable.MfaTextBoxName());
            this.textBoxMFA.Name = StringTable.MfaTextBoxName();
            resources.ApplyResources(this, StringTable.CachedString34());
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.textBoxMFA);
            this.Controls.Add(this.labelMFA);
            this.Controls.Add(this.linkLabel1);
            this.Controls.Add(this.noteControl);
            this.Name = StringTable.SpecifyMfaFormName();
            this.Controls.SetChildIndex(this.noteControl, 0);
            this.Controls.SetChildIndex(this.linkLabel1, 0);
            this.Controls.SetChildIndex(this.labelMFA, 0);
            this.Controls.SetChildIndex(this.textBoxMFA, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}

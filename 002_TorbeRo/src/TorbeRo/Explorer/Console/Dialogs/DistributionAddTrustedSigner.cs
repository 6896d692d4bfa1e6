/*
 * Small modal dialog that collects one trusted signer string. OK is enabled only while the text
 * box is non-empty, and Enter and Escape map to OK and Cancel. The caller reads the trimmed value
 * through TrustedSigner after the dialog closes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using TorbeRo.Explorer.Console.Options;
using TorbeRo.Shared.Controls;
using TextData;

namespace TorbeRo.Explorer.Console.Dialogs
{
    /// <summary>
    /// Dialog for input TrustedSigner
    /// </summary>
    public class DistributionAddTrustedSigner : Form
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public DistributionAddTrustedSigner()
        {
            InitializeComponent();
            // Set after InitializeComponent so the product icon replaces whatever icon the
            // resources applied.
            Icon = OptionsFactory.ProductIcon;
        }

        #region Properties

        /// <summary>
        /// TrustedSigner
        /// </summary>
        public string TrustedSigner
        {
            get
            {
                // Trimmed on read, so a box holding only spaces enables OK yet yields an empty
                // string here.
                return m_trustedSigner.Text.Trim();
            }
        }

        #endregion

        /// <summary>
        /// Text has been changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnTextChanged(object sender, EventArgs e)
        {
            // Tests the raw text, not the trimmed value, and runs on every edit through the
            // TextChanged hookup.
            m_ok.Enabled = !string.IsNullOrEmpty(m_trustedSigner.Text);            
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(DistributionAddTrustedSigner));
            this.m_trustedSigner = new System.Windows.Forms.TextBox();
            this.m_trustedSignerLabel = new System.Windows.Forms.Label();
            this.m_ok = new System.Windows.Forms.Button();
            this.m_cancel = new System.Windows.Forms.Button();
            this.m_note = new TorbeRo.Shared.Controls.NoteControl();
            this.SuspendLayout();
            // 
            // m_trustedSigner
            // 
            resources.ApplyResources(this.m_trustedSigner, StringTable.TrustedSignerBoxKey());
            this.m_trustedSigner.Name = StringTable.TrustedSignerBoxKey();
            this.m_trustedSigner.TextChanged += new System.EventHandler(this.OnTextChanged);
            // 
            // m_trustedSignerLabel
            // 
            resources.ApplyResources(this.m_trustedSignerLabel, StringTable.TrustedSignerLabelKey());
            this.m_trustedSignerLabel.Name = StringTable.TrustedSignerLabelKey();
            // 
            // m_ok
            // 
            resources.ApplyResources(this.m_ok, "btnOK");
            this.m_ok.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.m_ok.Name = "btnOK";
            this.m_ok.UseVisualStyleBackColor = true;
            // 
            // m_cancel
            // 
            resources.ApplyResources(this.m_cancel, "btnCancel");
            this.m_cancel.CausesValidation = false;
            this.m_cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_cancel.Name = "btnCancel";
            this.m_cancel.UseVisualStyleBackColor = true;
            // 
            // m_note
            // 
            this.m_note.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.m_note, StringTable.NoteControlKey());
            this.m_note.Name = StringTable.NoteControlKey();
            // 
            // DistributionAddTrustedSigner
            // 
            this.AcceptButton = this.m_ok;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.m_cancel;
            this.Controls.Add(this.m_note);
            this.Controls.Add(this.m_ok);
            this.Controls.Add(this.m_cancel);
            this.Controls.Add(this.m_trustedSignerLabel);
            this.Controls.Add(this.m_trustedSigner);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = StringTable.DistributionAddTrustedSignerKey();
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        #region Variables

        private System.ComponentModel.IContainer components;
        private TextBox m_trustedSigner;
        private Label m_trustedSignerLabel;
        private Button m_ok;
        private Button m_cancel;
        private NoteControl m_note;

        #endregion
    }
}

/*
 * Wizard step that shows a policy in an editor and can detect edits. The text in place when Policy
 * is set is kept as a baseline. ConfirmDiscardChanges compares the current editor text with it and
 * asks before edits are discarded.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using TorbeRo.Base;
using TorbeRo.Explorer.Console.Wizard.Base;
using TorbeRo.Explorer.Console.Properties;
using TextData;

namespace TorbeRo.Explorer.Console.Wizard.Policy
{
    /// <summary>
    /// intermediate policy preview step
    /// </summary>
    public class PolicyPreview : WizardStep
    {
        /// <summary>
        /// source policy
        /// </summary>
        private string _sourcePolicy;

        private IContainer components;

        private TorbeRo.Explorer.Console.IAM.PolicyEditor _editor;

        /// <summary>
        /// account used by the editor
        /// </summary>
        public CloudAccount Document
        {
            get
            {
                // Forwards straight to the editor; nothing is stored in this step.
                return _editor.Account;
            }
            set
            {
                _editor.Account = value;
            }
        }

        /// <summary>
        /// policy shown in the editor
        /// </summary>
        public PolicyDocument Policy
        {
            set
            {
                _editor.SetPolicyDocument(value);
                // The baseline is taken from the editor's own rendering of the document rather
                // than from the caller's input, so comparisons use the same formatting.
                _sourcePolicy = _editor.PolicyText;
            }
        }

        /// <summary>
        /// edited policy text
        /// </summary>
        public string DocumentText
        {
            get
            {
                // Returns the possibly edited text; PolicyWizard applies this, not the original
                // document.
                return _editor.PolicyText;
            }
        }

        public PolicyPreview()
            : base()
        {

            this.InitializeComponent();
        }

        public override void ConfirmDiscardChanges(CancelEventArgs e)
        {
            // Only differing text triggers the prompt; declining cancels the discard and skips the
            // base handling.
            if (!_sourcePolicy.Equals(_editor.PolicyText))
            {
                if (MessageBox.Show(this.ParentWizard, Resources.strPolicyWasModified, this.ParentWizard.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
                {
                    e.Cancel = true;
                    return;
                }
            }

            base.ConfirmDiscardChanges(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(PolicyPreview));
            _editor = new TorbeRo.Explorer.Console.IAM.PolicyEditor();
            this.SuspendLayout();
            resources.ApplyResources(_editor, StringTable.PolicyEditorName());
            _editor.Name = StringTable.PolicyEditorName();
            _editor.ParentDialog = null;
            _editor.Caption = StringTable.PolicyEditorCaption();
            resources.ApplyResources(this, StringTable.CachedString34());
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(_editor);
            this.Name = StringTable.PolicyPreviewName();
            this.ResumeLayout(false);
        }
    }
}

/*
 * Hosts a policy editor control in a modal dialog and, when a policy source is assigned, loads and
 * saves its text on background workers. Load starts the loader with the editor, OK and delete
 * disabled, and a successful load fills the editor and re-enables them. OK and delete either save,
 * which snapshots the text, shows a blocking overlay and runs the saver, or, when the editor
 * allows deletion and the user confirms, set the Deleted flag read by callers. Closing the form
 * cancels running work, and the completion handlers drop results once the form is hidden.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using TorbeRo.Explorer.Console.Dialogs;
using TorbeRo.Shared.Controls;

namespace TorbeRo.Explorer.Console.PolicyEditor
{
    public class EditPolicyDialog : TorbeRo.Shared.Dialogs.BaseDialog, ICompareWindow
    {
        #region Auto properties
        /// <summary>
        /// Each word becomes an item under the help menu; clicking one inserts the word into the
        /// active editor.
        /// </summary>
        private readonly List<string> _helpKeyWords = new List<string>
        {
            "abstract", "event", "new", "struct", "as", "explicit", "null", "switch", "base", "extern", 
            "this", "false", "operator", "throw", "break", "finally", "out", "true", "fixed", 
            "override", "try", "case", "params", "typeof", "catch"
        };

        public string PolicyText
        {
            get { return _policyEditor.PolicyText; }
            set { _policyEditor.PolicyText = value; }
        }
        public PolicySource PolicySource
        {
            get { return _policySource; }
            // The source is passed on to the editor control as well; a null source means nothing
            // is loaded or saved, and Load hides the delete button.
            set
            {
                _policySource = value;
                _policyEditor.PolicySource = _policySource;
            }
        }
        public PolicyDocument Document
        {
            get { return _policyEditor.GetPolicyDocument(); }
            set { _policyEditor.SetPolicyDocument(value); }
        }
        /// <summary>
        /// Read-only; set only by the OK or delete handlers after the user confirms deletion.
        /// </summary>
        public bool Deleted
        {
            get { return _policyDeleted; }
        }
        #endregion

        #region Constructor

        public EditPolicyDialog()
        {
            _policyJson = string.Empty;
            components = null;
            InitializeComponent();
            // Raised above the designer's z-order so the overlay covers the editor whenever it is
            // shown.
            _blockControl.BringToFront();
            AddHelpDropDownItems();
            _policyEditor.ParentDialog = this;
            // Mono closes a modal form as soon as its DialogResult is set, before the click handler
            // runs; OK's handler sets it where the dialog is to close.
            btnOK.DialogResult = DialogResult.None;
        }
        #endregion

        /// <summary>
        /// Joins the components one per line with CRLF, trims surrounding whitespace, then trailing
        /// commas; ["a,", "b,"] gives "a,\r\nb,\r\n", then "a,\r\nb," and finally "a,\r\nb". A null
        /// list returns an empty string, and a single empty component gives "\r\n", which trims to
        /// empty.
        /// </summary>
        public static string GetPolicyDocument(List<string> components)
        {
            var document = string.Empty;

            if (components == null) return document;

            foreach (var component in components)
            {
                document += component + "\r\n";
            }

            if (document.Length > 1)
            {
                document = document.Trim().TrimEnd(',');
            }

            return document;
        }

        private void AddHelpDropDownItems()
        {
            foreach (var keyword in _helpKeyWords)
            {
                // Each item carries its keyword in Tag, which HelpClick reads back.
                var tsItem = new ToolStripMenuItem(keyword)
                {
                    Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204))),
                    Tag = keyword
                };
                tsItem.Click += HelpClick;
                this._helpDropDown.DropDownItems.Add(tsItem);
            }
        }

        private void SavePolicy()
        {
            // Without a source there is nothing to save, so the dialog closes only when the OK
            // path asked for it.
            if (_policySource == null)
            {
                if (_refreshOnOk) Close();  // close dialog if no policy document selected
            }
            else
            {
                _policyEditor.Enabled = btnOK.Enabled = deleteButton.Enabled = false;
                _blockControl.Visible = true;
                _blockControl.BringToFront();
                // Update paints the overlay now instead of after the click handler returns.
                _blockControl.Update();
                Update();

                // The text is copied on the UI thread because the saver's DoWork reads _policyJson
                // rather than the editor control.
                _policyJson = PolicyText;
                _savePolicyWorker.RunWorkerAsync();
            }
        }

        private void _loadPolicyWorker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            // Runs the loader synchronously on the worker thread; a recorded error is rethrown so
            // the completion handler sees it in e.Error. Cancellation is checked only after the
            // loader returns.
            _loadPolicyTask = new PolicyLoader(_policySource);
            _loadPolicyTask.Run();

            if (_loadPolicyTask.LastError != null)
            {
                throw new Exception(_loadPolicyTask.LastError.Message, _loadPolicyTask.LastError);
            }
            if (_loadPolicyWorker.CancellationPending)
                e.Cancel = true;
        }

        private void _loadPolicyWorker_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            // A hidden form has already closed, so late results are dropped; a cancelled or failed
            // load leaves the editor, OK and delete disabled.
            if (!Visible) return;

            if (e.Cancelled) return;
            if (e.Error != null)
            {
                //there was an error when getting information 
                MessageBox.Show(this, e.Error.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                
                _diffIndicatorPictureBox.Visible = false;

                return;
            }

            //success
            var newJson = _policySource.GetPolicyText(null);
            // The loaded text is read back from the source and shown in the editor.
            PolicyText = newJson;

            _policyEditor.Enabled = btnOK.Enabled = deleteButton.Enabled = true;

            _diffIndicatorPictureBox.Visible = false;
            _policyEditor.HideOtherControls();
        }

        private void _savePolicyWorker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            // The saver gets the snapshot taken by SavePolicy, wrapped as PolicyComponents; errors
            // and cancellation are reported the same way as for loading.
            _savePolicyTask = new PolicySaver(_policySource, new PolicyComponents(_policyJson));
            _savePolicyTask.Run();

            if (_savePolicyTask.LastError != null)
            {
                throw new Exception(_savePolicyTask.LastError.Message, _savePolicyTask.LastError);
            }
            if (_savePolicyWorker.CancellationPending)
                e.Cancel = true;

        }

        private void _savePolicyWorker_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            if (!Visible) return;

            // A cancelled or failed save clears _refreshOnOk so the dialog stays open; a failure
            // also re-enables the controls and removes the overlay so the user can retry, and
            // success closes only when OK started the save.
            if (e.Cancelled)
            {
                _refreshOnOk = false;
            }
            else if (e.Error != null)
            {
                //there was an error when saving the policy
                MessageBox.Show(this, e.Error.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);

                _policyEditor.Enabled = btnOK.Enabled = deleteButton.Enabled = true;
                _blockControl.Visible = false;    // Hide blocking control
                _blockControl.SendToBack();
                _refreshOnOk = false;
            }
            else
            {
                _policyEditor.Enabled = btnOK.Enabled = deleteButton.Enabled = true;
                _blockControl.Visible = false;    // Hide blocking control
                _blockControl.SendToBack();
                if (_refreshOnOk) Close();
            }
        }

        private void EditPolicyDialog_Load(object sender, EventArgs e)
        {
            // With no source there is no diff to show and nothing to delete; otherwise input stays
            // locked until the load completes.
            if (_policySource == null)
            {
                _diffIndicatorPictureBox.Visible = false;
                deleteButton.Visible = false;
            }
            else
            {
                _policyEditor.Enabled = btnOK.Enabled = deleteButton.Enabled = false;
                _loadPolicyWorker.RunWorkerAsync();
            }
        }

        private void CloseWindow(object sender, FormClosingEventArgs e)
        {
            // The loader is stopped directly and through the worker, whose DoWork then marks the
            // result cancelled.
            if (_loadPolicyWorker.IsBusy)
            {
                // The load task is created inside DoWork, so it can still be null right after the
                // worker starts.
                var loadTask = _loadPolicyTask;
                if (loadTask != null) loadTask.Cancel();
                _loadPolicyWorker.CancelAsync();
            }

            if (_savePolicyWorker.IsBusy)
            {
                // The save worker is asked to cancel only together with its task.
                if (_savePolicyTask != null)
                {
                    _savePolicyTask.Cancel();
                    _savePolicyWorker.CancelAsync();
                }
            }
        }

        private void HelpClick(object sender, EventArgs eventArgs)
        {
            // The clicked item's Tag holds the keyword; an AwsPolicyDocumentControl receives it
            // directly, while a PolicyDocumentControl passes it to its parent.
            if (_activeEditor is AwsPolicyDocumentControl)
            {
                ((AwsPolicyDocumentControl)_activeEditor).AddText((string)((ToolStripMenuItem)sender).Tag);
            }
            else if (_activeEditor is PolicyDocumentControl)
            {
                ((AwsPolicyDocumentControl)_activeEditor.Parent).AddText((string)((ToolStripMenuItem)sender).Tag);
            }

        }

        private void ResetDocumentDoubleClick(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Saves when the text was modified, offers deletion when the editor reports it can delete,
        /// and otherwise saves anyway. DialogResult stays None so the form stays open until the
        /// save completes.
        /// </summary>
        protected virtual void btnOk_Click(object sender, EventArgs e)
        {
            // Both save paths set _refreshOnOk so a successful save closes the form, and keep
            // DialogResult None until then; with no source the dialog closes with OK at once.
            if (_policyEditor.Modified())
            {
                if (PolicySource == null) { DialogResult = DialogResult.OK; return; }
                _refreshOnOk = true;
                SavePolicy();

                DialogResult = DialogResult.None;
            }
            else if (_policyEditor.CanDelete())     // if there is no modifications - delete policy
            {
                // No is the default button, so pressing Enter does not confirm deletion.
                if (MessageBox.Show(this, Properties.Resources.strDoYouWantDeletePolicy, Text, MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                {
                    _policyDeleted = true;    // delete policy
                    DialogResult = DialogResult.OK;
                }
                else DialogResult = DialogResult.None;    // do not close the dialog until user press Cancel
            }
            else
            {
                if (PolicySource == null)
                {
                    DialogResult = DialogResult.OK;
                    return;
                }
                _refreshOnOk = true;
                SavePolicy();
                DialogResult = DialogResult.None;
            }
        }

        protected virtual void deleteButton_Click(object sender, EventArgs e)
        {
            // Unlike OK, this never sets DialogResult or _refreshOnOk: a confirmed deletion only
            // sets the flag, and whether a save closes the form is left to _refreshOnOk, which
            // only the OK handler sets.
            if (_policyEditor.Modified())
            {
                SavePolicy();
            }
            else if (_policyEditor.CanDelete())     // if there is no modifications - delete policy
            {
                if (MessageBox.Show(this, Properties.Resources.strDoYouWantDeletePolicy, Text, MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                {
                    _policyDeleted = true;    // delete policy
                }
            }
            else
            {
                SavePolicy();
            }
        }

        DialogResult ICompareWindow.ShowWindow(IWin32Window owner)
        {
            // Explicit ICompareWindow member that shows the dialog modally over the given owner.
            return ShowDialog(owner);
        }

        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container, which owns the context menu strip.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// OK and delete are wired to the virtual handlers, so subclass overrides receive the
        /// clicks; Load starts loading and FormClosing cancels work; AcceptButton and CancelButton
        /// are cleared so Enter and Escape do not close the form by themselves.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditPolicyDialog));
            this._diffIndicatorPictureBox = new System.Windows.Forms.Label();
            this._loadPolicyWorker = new System.ComponentModel.BackgroundWorker();
            this._helpDropDownStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this._helpDropDown = new System.Windows.Forms.ToolStripMenuItem();
            this.resetDocumentToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.autoFormatToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteButton = new System.Windows.Forms.Button();
            this._savePolicyWorker = new System.ComponentModel.BackgroundWorker();
            this._blockControl = new TorbeRo.Shared.Controls.BlockControl();
            this._policyEditor = new TorbeRo.Explorer.Console.IAM.PolicyEditor();
            this._helpDropDownStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.bottomLine, "label1");
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "_btnOk");
            this.btnOK.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "eCancel_");
            // 
            // _diffIndicatorPictureBox
            // 
            resources.ApplyResources(this._diffIndicatorPictureBox, "_diffIndicatorPictureBox");
            this._diffIndicatorPictureBox.BackColor = System.Drawing.SystemColors.Window;
            this._diffIndicatorPictureBox.Name = "_diffIndicatorPictureBox";
            // 
            // _loadPolicyWorker
            // 
            this._loadPolicyWorker.WorkerSupportsCancellation = true;
            this._loadPolicyWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this._loadPolicyWorker_DoWork);
            this._loadPolicyWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this._loadPolicyWorker_RunWorkerCompleted);
            // 
            // _helpDropDownStrip
            // 
            this._helpDropDownStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._helpDropDown,
            this.resetDocumentToolStripMenuItem,
            this.autoFormatToolStripMenuItem});
            this._helpDropDownStrip.Name = "_helpDropDownStrip";
            resources.ApplyResources(this._helpDropDownStrip, "_helpDropDownStrip");
            // 
            // _helpDropDown
            // 
            this._helpDropDown.Name = "_helpDropDown";
            resources.ApplyResources(this._helpDropDown, "_helpDropDown");
            // 
            // resetDocumentToolStripMenuItem
            // 
            this.resetDocumentToolStripMenuItem.Name = "resetDocumentToolStripMenuItem";
            resources.ApplyResources(this.resetDocumentToolStripMenuItem, "resetDocumentToolStripMenuItem");
            this.resetDocumentToolStripMenuItem.Click += new System.EventHandler(this.ResetDocumentDoubleClick);
            // 
            // autoFormatToolStripMenuItem
            // 
            this.autoFormatToolStripMenuItem.Name = "autoFormatToolStripMenuItem";
            resources.ApplyResources(this.autoFormatToolStripMenuItem, "autoFormatToolStripMenuItem");
            // 
            // deleteButton
            // 
            resources.ApplyResources(this.deleteButton, "deleteButton");
            this.deleteButton.Name = "deleteButton";
            this.deleteButton.UseVisualStyleBackColor = true;
            this.deleteButton.Click += new System.EventHandler(this.deleteButton_Click);
            // 
            // _savePolicyWorker
            // 
            this._savePolicyWorker.WorkerSupportsCancellation = true;
            this._savePolicyWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this._savePolicyWorker_DoWork);
            this._savePolicyWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this._savePolicyWorker_RunWorkerCompleted);
            // 
            // _blockControl
            // 
            resources.ApplyResources(this._blockControl, "_blockControl");
            this._blockControl.BackColor = System.Drawing.SystemColors.Control;
            this._blockControl.Name = "_blockControl";
            this._blockControl.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // _policyEditor
            // 
            resources.ApplyResources(this._policyEditor, "_policyEditor");
            this._policyEditor.Name = "_policyEditor";
            this._policyEditor.ParentDialog = null;
            this._policyEditor.PolicyText = global::TorbeRo.Explorer.Console.Properties.Resources.strNewBucketPolicy;
            // 
            // EditPolicyDialog
            // 
            this.AcceptButton = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = null;
            this.Controls.Add(this._policyEditor);
            this.Controls.Add(this.deleteButton);
            this.Controls.Add(this._diffIndicatorPictureBox);
            this.Controls.Add(this._blockControl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.MaximizeBox = true;
            this.Name = "EditPolicyDialog";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.CloseWindow);
            this.Load += new System.EventHandler(this.EditPolicyDialog_Load);
            this.Controls.SetChildIndex(this._blockControl, 0);
            this.Controls.SetChildIndex(this.ButtonsPanel, 0);
            this.Controls.SetChildIndex(this._diffIndicatorPictureBox, 0);
            this.Controls.SetChildIndex(this.deleteButton, 0);
            this.Controls.SetChildIndex(this._policyEditor, 0);
            this._helpDropDownStrip.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        #region Fields

        /// <summary>
        /// Snapshot of the editor text taken on the UI thread for the save worker.
        /// </summary>
        private string _policyJson;
        private PolicySource _policySource;
        /// <summary>
        /// Volatile because DoWork assigns it on the worker thread while FormClosing reads it on
        /// the UI thread.
        /// </summary>
        private volatile PolicyLoader _loadPolicyTask;
        private PolicySaver _savePolicyTask;
        /// <summary>
        /// Set by OK so a successful save closes the form; cleared when a save is cancelled or
        /// fails.
        /// </summary>
        private bool _refreshOnOk;
        private bool _policyDeleted;
        private Control _activeEditor;

        private IContainer components;
        /// <summary>
        /// Protected so the derived dialog can apply its own resources to these controls and read
        /// them.
        /// </summary>
        protected Label _diffIndicatorPictureBox;
        private BackgroundWorker _loadPolicyWorker;
        private ContextMenuStrip _helpDropDownStrip;
        private ToolStripMenuItem _helpDropDown;
        private ToolStripMenuItem resetDocumentToolStripMenuItem;
        private ToolStripMenuItem autoFormatToolStripMenuItem;
        protected Button deleteButton;
        private BackgroundWorker _savePolicyWorker;
        protected BlockControl _blockControl;
        protected IAM.PolicyEditor _policyEditor;

        #endregion
    }
}

/*
 * Options page for an account's Azure logging settings: it loads them on a background worker,
 * shows them in check boxes and a retention day count, and builds a command that writes them back.
 * WorkerDoWork puts the selected account's properties, or the exception, into e.Result.
 * WorkerCompleted fills the controls from that result and then calls SetInit(true), so later check
 * box changes mark the page changed. CurrentWorker copies the controls back into the same settings
 * object and wraps it in a SetAzureLogging request, so it needs a successful load first.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using TorbeRo.Base;
using TorbeRo.Client.Command;
using TorbeRo.Explorer.Console.Properties;
using TorbeRo.Shared.Dialogs;
using TextData;

namespace TorbeRo.Explorer.Console.Controls.Options {
    public class AzureLoggingOptions : BaseOptions {
        private AzureMetricsSettings mAzureLoggingProperties;
        private AccountEntry mAccount;
        private IContainer components;
        private CheckBox cbLogDelete;
        private CheckBox cbLogWrite;
        private CheckBox cbLogRead;
        private NumericUpDown nudDelelteLogAfterDays;
        private CheckBox cbDeleteLogsAfterDays;
        private Label lbDeleteAfterDays;

        public AzureLoggingOptions() {
            InitializeComponent();
        }

        public AccountEntry GetSelectedItem() {
            return mAccount;
        }

        /// <summary>
        /// Fills the placeholder in the current title text with the account's settings name. The
        /// account is cast to CloudAccount, so it must be one.
        /// </summary>
        public void SetSelectedItem(AccountEntry value) {
            mAccount = value;
            if (mAccount != null) {
                titleLabel.Text = string.Format(titleLabel.Text, ((CloudAccount)mAccount).GetSettings().Name);
            }
        }

        private void cbLog_CheckedChanged(object sender, EventArgs e) {
            if (IsInit) {
                MarkChanged(true);
            }
        }

        public override bool IsBusy() {
            return true;
        }

        private void cbDeleteLogAfterDays_CheckedChanged(object sender, EventArgs e) {
            // The day count and its label are usable only while retention is ticked.
            lbDeleteAfterDays.Enabled = nudDelelteLogAfterDays.Enabled = cbDeleteLogsAfterDays.Checked;

            if (IsInit) {
                MarkChanged(true);
            }
        }

        public override void WorkerDoWork(object sender, DoWorkEventArgs e) {
            try {
                if (GetSelectedItem() != null) {
                    e.Result = GetSelectedItem().GetProperties();
                }
            } catch (Exception ex) {
                e.Result = ex;
            }
            // Cancellation is checked only after the fetch, so a cancelled run still fetches, and
            // WorkerCompleted then drops the result.
            var worker = (BackgroundWorker) sender;
            if (worker.CancellationPending) {
                e.Cancel = true;
            }
        }

        public override void WorkerCompleted(object sender, RunWorkerCompletedEventArgs e) {
            if (e.Cancelled) {
                return;
            }

            // On failure the check boxes keep their current state, and the page is still marked
            // initialised after the error dialog.
            if (e.Result is Exception) {
                ErrorForm.ShowError(this, Resources.strOperationCompleteWithErrors, (Exception)e.Result);
                SetInit(true);
                return;
            }

            // The check boxes are enabled only on a successful load. The day count's Enabled
            // follows the retention box through its handler.
            cbLogWrite.Enabled = cbLogDelete.Enabled = cbLogRead.Enabled = cbDeleteLogsAfterDays.Enabled = true;

            mAzureLoggingProperties = (AzureMetricsSettings)e.Result;

            cbLogWrite.Checked = mAzureLoggingProperties.LogProperties.Write;
            cbLogDelete.Checked = mAzureLoggingProperties.LogProperties.Delete;
            cbLogRead.Checked = mAzureLoggingProperties.LogProperties.Read;
            cbDeleteLogsAfterDays.Checked = mAzureLoggingProperties.LogProperties.RetentionProperties.Enabled;
            // NumericUpDown throws when the value is outside 1 to 365, so the stored day count
            // is held to that range.
            nudDelelteLogAfterDays.Value = Math.Min(nudDelelteLogAfterDays.Maximum, Math.Max(nudDelelteLogAfterDays.Minimum, (decimal)mAzureLoggingProperties.LogProperties.RetentionProperties.Days));

            // Comes after the controls are filled, so only changes made after this point can pass
            // the IsInit check and mark the page changed.
            SetInit(true);
        }


        public override bool Apply() {
            return true;
        }

        public override CommandRequest CurrentWorker() {
            {
                var items = new List<StorageItem>();

                // The command targets the account's connected bucket as its single item.
                items.Add((StorageItem)((CloudAccount)GetSelectedItem()).ConnectedBucket);

                // Writes into the object that WorkerCompleted loaded, so any settings not shown on
                // this page keep their loaded values.
                mAzureLoggingProperties.LogProperties.Delete = cbLogDelete.Checked;
                mAzureLoggingProperties.LogProperties.Read = cbLogRead.Checked;
                mAzureLoggingProperties.LogProperties.Write = cbLogWrite.Checked;
                mAzureLoggingProperties.LogProperties.RetentionProperties.Enabled = cbDeleteLogsAfterDays.Checked;
                mAzureLoggingProperties.LogProperties.RetentionProperties.Days = (int) nudDelelteLogAfterDays.Value;

                return new CommandRequest(items, CommandType.SetAzureLogging, null, null, mAzureLoggingProperties);
            }
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            var resources = new ComponentResourceManager(typeof(AzureLoggingOptions));
            cbLogDelete = new CheckBox();
            cbLogWrite = new CheckBox();
            cbLogRead = new CheckBox();
            nudDelelteLogAfterDays = new NumericUpDown();
            cbDeleteLogsAfterDays = new CheckBox();
            lbDeleteAfterDays = new Label();
            ((ISupportInitialize)optionIcon).BeginInit();
            ((ISupportInitialize)nudDelelteLogAfterDays).BeginInit();
            SuspendLayout();
            resources.ApplyResources(titleLabel, StringTable.CachedString121());
            resources.ApplyResources(headerLabel, StringTable.CachedString120());
            resources.ApplyResources(cbLogDelete, StringTable.LogDeleteCheckName());
            cbLogDelete.Name = StringTable.LogDeleteCheckName();
            cbLogDelete.UseVisualStyleBackColor = true;
            cbLogDelete.CheckedChanged += new EventHandler(cbLog_CheckedChanged);
            resources.ApplyResources(cbLogWrite, StringTable.LogWriteCheckName());
            cbLogWrite.Name = StringTable.LogWriteCheckName();
            cbLogWrite.UseVisualStyleBackColor = true;
            cbLogWrite.CheckedChanged += new EventHandler(cbLog_CheckedChanged);
            resources.ApplyResources(cbLogRead, StringTable.LogReadCheckName());
            cbLogRead.Name = StringTable.LogReadCheckName();
            cbLogRead.UseVisualStyleBackColor = true;
            cbLogRead.CheckedChanged += new EventHandler(cbLog_CheckedChanged);
            resources.ApplyResources(nudDelelteLogAfterDays, StringTable.RetentionDaysName());
            nudDelelteLogAfterDays.Maximum = new decimal(new int[] { 365, 0, 0, 0 });
            nudDelelteLogAfterDays.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            nudDelelteLogAfterDays.Name = StringTable.RetentionDaysName();
            nudDelelteLogAfterDays.Value = new decimal(new int[] { 3, 0, 0, 0 });
            resources.ApplyResources(cbDeleteLogsAfterDays, StringTable.RetentionCheckName());
            cbDeleteLogsAfterDays.Name = StringTable.RetentionCheckName();
            cbDeleteLogsAfterDays.UseVisualStyleBackColor = true;
            cbDeleteLogsAfterDays.CheckedChanged += new EventHandler(cbDeleteLogAfterDays_CheckedChanged);
            resources.ApplyResources(lbDeleteAfterDays, StringTable.CachedString137());
            lbDeleteAfterDays.Name = StringTable.CachedString137();
            AutoScaleMode = AutoScaleMode.Inherit;
            Controls.Add(lbDeleteAfterDays);
            Controls.Add(cbDeleteLogsAfterDays);
            Controls.Add(nudDelelteLogAfterDays);
            Controls.Add(cbLogRead);
            Controls.Add(cbLogWrite);
            Controls.Add(cbLogDelete);
            resources.ApplyResources(this, StringTable.CachedString34());
            Name = StringTable.AzureLoggingOptionsName();
            Controls.SetChildIndex(optionIcon, 0);
            Controls.SetChildIndex(headerLabel, 0);
            Controls.SetChildIndex(titleLabel, 0);
            Controls.SetChildIndex(cbLogDelete, 0);
            Controls.SetChildIndex(cbLogWrite, 0);
            Controls.SetChildIndex(cbLogRead, 0);
            Controls.SetChildIndex(nudDelelteLogAfterDays, 0);
            Controls.SetChildIndex(cbDeleteLogsAfterDays, 0);
            Controls.SetChildIndex(lbDeleteAfterDays, 0);
            ((ISupportInitialize)optionIcon).EndInit();
            ((ISupportInitialize)nudDelelteLogAfterDays).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}

/*
 * Options page for an account's Azure storage metrics and their retention. Setting SelectedAccount
 * names the account in the title. WorkerDoWork reads its properties in the background, and
 * WorkerCompleted fills the controls and then calls SetInit(true). Change handlers report edits
 * through MarkChanged only while IsInit holds. CurrentWorker writes the control values back into
 * the loaded settings object and sends it as a SetAzureMetrics command for the connected bucket,
 * so it needs a successful load first.
 */
namespace TorbeRo.Explorer.Console.Controls.Options
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Windows.Forms;
    using TextData;
    using TorbeRo.Base;
    using TorbeRo.Client.Command;
    using TorbeRo.Shared.Dialogs;
    using Properties = TorbeRo.Explorer.Console.Properties.Resources;

    public class AzureMetricsOptions : BaseOptions
    {
        private AzureMetricsSettings settings;
        private AccountEntry selectedAccount;
        private IContainer components;
        private CheckBox metricsEnabledCheckBox;
        private CheckBox includeApisCheckBox;
        private NumericUpDown retentionDaysNumericUpDown;
        private CheckBox retentionEnabledCheckBox;
        private Label retentionDaysLabel;

        public AzureMetricsOptions()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Turning metrics off disables every dependent control; the day field needs both boxes,
        /// e.g. metrics on with retention off leaves it disabled.
        /// </summary>
        private void OnMetricsEnabledChanged(object sender, EventArgs e)
        {
            this.includeApisCheckBox.Enabled = this.metricsEnabledCheckBox.Checked;
            this.retentionEnabledCheckBox.Enabled = this.metricsEnabledCheckBox.Checked;
            this.retentionDaysLabel.Enabled = this.retentionDaysNumericUpDown.Enabled = this.metricsEnabledCheckBox.Checked && this.retentionEnabledCheckBox.Checked;
            if (base.IsInit)
            {
                base.MarkChanged(true);
            }
        }

        private void OnIncludeApisChanged(object sender, EventArgs e)
        {
            if (base.IsInit)
            {
                base.MarkChanged(true);
            }
        }

        private void OnRetentionEnabledChanged(object sender, EventArgs e)
        {
            this.retentionDaysLabel.Enabled = this.retentionDaysNumericUpDown.Enabled = this.metricsEnabledCheckBox.Checked && this.retentionEnabledCheckBox.Checked;
            if (base.IsInit)
            {
                base.MarkChanged(true);
            }
        }

        public override bool Apply()
        {
            return true;
        }

        public override void WorkerDoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                if (this.SelectedAccount != null)
                {
                    // If no account is set the result stays null; an exception becomes the result
                    // so WorkerCompleted shows it instead of the worker failing.
                    e.Result = this.SelectedAccount.GetProperties();
                }
            }
            catch (Exception exception)
            {
                e.Result = exception;
            }
            // Cancellation is checked only after the fetch returns, so a cancel request cannot
            // interrupt the call; it only discards the result.
            BackgroundWorker worker = (BackgroundWorker) sender;
            if (worker.CancellationPending)
            {
                e.Cancel = true;
            }
        }

        public override void WorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Cancelled is checked first because reading Result of a cancelled run throws.
            if (!e.Cancelled)
            {
                if (e.Result is Exception)
                {
                    ErrorForm.ShowError(this, Properties.strOperationCompleteWithErrors, (Exception) e.Result);
                    // On failure only SetInit runs; the main check box is enabled only on the
                    // success path.
                    base.SetInit(true);
                }
                else
                {
                    this.metricsEnabledCheckBox.Enabled = true;
                    this.settings = (AzureMetricsSettings) e.Result;
                    this.metricsEnabledCheckBox.Checked = this.settings.Metrics.Enabled;
                    this.includeApisCheckBox.Checked = this.settings.Metrics.IncludeApis;
                    this.retentionEnabledCheckBox.Checked = this.settings.Metrics.RetentionProperties.Enabled;
                    // NumericUpDown throws when the value is outside 1 to 365, so the server value is
                    // held to that range.
                    this.retentionDaysNumericUpDown.Value = Math.Min(this.retentionDaysNumericUpDown.Maximum, Math.Max(this.retentionDaysNumericUpDown.Minimum, (decimal)this.settings.Metrics.RetentionProperties.Days));
                    // SetInit comes after filling the controls, so the CheckedChanged events
                    // raised while filling do not call MarkChanged unless IsInit was already set.
                    base.SetInit(true);
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: the day counter accepts 1 to 365 and starts at 3, and each check box's
        /// CheckedChanged is wired to its handler.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager manager = new ComponentResourceManager(typeof(AzureMetricsOptions));
            this.metricsEnabledCheckBox = new CheckBox();
            this.includeApisCheckBox = new CheckBox();
            this.retentionDaysNumericUpDown = new NumericUpDown();
            this.retentionEnabledCheckBox = new CheckBox();
            this.retentionDaysLabel = new Label();
            ((ISupportInitialize) this.optionIcon).BeginInit();
            ((ISupportInitialize) this.retentionDaysNumericUpDown).BeginInit();
            base.SuspendLayout();
            manager.ApplyResources(this.titleLabel, StringTable.CachedString121());
            manager.ApplyResources(this.headerLabel, StringTable.CachedString120());
            manager.ApplyResources(this.metricsEnabledCheckBox, StringTable.FN());
            this.metricsEnabledCheckBox.Name = StringTable.FN();
            this.metricsEnabledCheckBox.UseVisualStyleBackColor = true;
            this.metricsEnabledCheckBox.CheckedChanged += new EventHandler(this.OnMetricsEnabledChanged);
            manager.ApplyResources(this.includeApisCheckBox, StringTable.Fn());
            this.includeApisCheckBox.Name = StringTable.Fn();
            this.includeApisCheckBox.UseVisualStyleBackColor = true;
            this.includeApisCheckBox.CheckedChanged += new EventHandler(this.OnIncludeApisChanged);
            manager.ApplyResources(this.retentionDaysNumericUpDown, StringTable.FO());
            int[] bits = new int[4];
            bits[0] = 0x16d;
            this.retentionDaysNumericUpDown.Maximum = new decimal(bits);
            int[] numArray2 = new int[4];
            numArray2[0] = 1;
            this.retentionDaysNumericUpDown.Minimum = new decimal(numArray2);
            this.retentionDaysNumericUpDown.Name = StringTable.FO();
            int[] numArray3 = new int[4];
            numArray3[0] = 3;
            this.retentionDaysNumericUpDown.Value = new decimal(numArray3);
            manager.ApplyResources(this.retentionEnabledCheckBox, StringTable.Fo());
            this.retentionEnabledCheckBox.Name = StringTable.Fo();
            this.retentionEnabledCheckBox.UseVisualStyleBackColor = true;
            this.retentionEnabledCheckBox.CheckedChanged += new EventHandler(this.OnRetentionEnabledChanged);
            manager.ApplyResources(this.retentionDaysLabel, StringTable.CachedString137());
            this.retentionDaysLabel.Name = StringTable.CachedString137();
            base.AutoScaleMode = AutoScaleMode.Inherit;
            base.Controls.Add(this.retentionDaysLabel);
            base.Controls.Add(this.retentionEnabledCheckBox);
            base.Controls.Add(this.retentionDaysNumericUpDown);
            base.Controls.Add(this.includeApisCheckBox);
            base.Controls.Add(this.metricsEnabledCheckBox);
            manager.ApplyResources(this, StringTable.CachedString34());
            this.Name = StringTable.FP();
            base.Controls.SetChildIndex(this.metricsEnabledCheckBox, 0);
            base.Controls.SetChildIndex(this.optionIcon, 0);
            base.Controls.SetChildIndex(this.headerLabel, 0);
            base.Controls.SetChildIndex(this.titleLabel, 0);
            base.Controls.SetChildIndex(this.includeApisCheckBox, 0);
            base.Controls.SetChildIndex(this.retentionDaysNumericUpDown, 0);
            base.Controls.SetChildIndex(this.retentionEnabledCheckBox, 0);
            base.Controls.SetChildIndex(this.retentionDaysLabel, 0);
            ((ISupportInitialize) this.optionIcon).EndInit();
            ((ISupportInitialize) this.retentionDaysNumericUpDown).EndInit();
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        public override bool IsBusy()
        {
            return true;
        }

        public AccountEntry SelectedAccount
        {
            get
            {
                return this.selectedAccount;
            }
            set
            {
                this.selectedAccount = value;
                if (value != null)
                {
                    // The label's current text serves as the format pattern and is replaced by the
                    // result, so its placeholder is filled with the account's settings name.
                    this.titleLabel.Text = string.Format(this.titleLabel.Text, ((CloudAccount) this.selectedAccount).GetSettings().Name);
                }
            }
        }

        public override CommandRequest CurrentWorker()
        {
            {
                List<StorageItem> items = new List<StorageItem>();
                items.Add((StorageItem) ((CloudAccount) this.SelectedAccount).ConnectedBucket);
                this.settings.Metrics.Enabled = this.metricsEnabledCheckBox.Checked;
                // APIs are stored as included only when metrics are also on, while the retention
                // flag is stored as shown.
                this.settings.Metrics.IncludeApis = this.includeApisCheckBox.Checked && this.metricsEnabledCheckBox.Checked;
                this.settings.Metrics.RetentionProperties.Enabled = this.retentionEnabledCheckBox.Checked;
                this.settings.Metrics.RetentionProperties.Days = (int) this.retentionDaysNumericUpDown.Value;
                return new CommandRequest(items, CommandType.SetAzureMetrics, (Bucket) null, (Bucket) null, this.settings);
            }
        }
    }
}

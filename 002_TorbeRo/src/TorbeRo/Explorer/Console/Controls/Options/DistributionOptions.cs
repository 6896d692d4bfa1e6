/*
 * Options page for a bucket's distribution: it lets the user turn a distribution on or off and
 * edit its CNAMEs, origin, enabled flag, trusted signers, default root object and TTL. A
 * background worker fetches the distribution by the id of the node given to SetDistribution.
 * WorkerCompleted then picks which of two panels is visible and fills the fields. Apply saves
 * nothing; CurrentWorker turns the user's choices into a CommandRequest that creates, updates or
 * disables the distribution. User edits mark the page changed and ask the source node to refresh,
 * while changes raised by the node are shown only while IsInit is false.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using TorbeRo.Client.Command;
using TorbeRo.Explorer.Console.Properties;
using TorbeRo.Shared.Controls;

using TextData;

namespace TorbeRo.Explorer.Console.Controls.Options
{
    public class DistributionOptions : BaseOptions, IBucketAware, IDistributionAware
    {
        /// <summary>
        /// Account context that the commands act on; set by SetResourceTarget. WorkerDoWork takes
        /// its connection from here.
        /// </summary>
        protected AccountContext resourceTarget;

        /// <summary>
        /// Set by the enable link and cleared by the disable link; together with isDisableRequested
        /// it chooses what CurrentWorker returns.
        /// </summary>
        protected bool isEnabled;

        /// <summary>
        /// Set only when the disable link is clicked while a distribution exists; the enable link
        /// clears it.
        /// </summary>
        protected bool isDisableRequested;

        /// <summary>
        /// Node passed to SetDistribution; it supplies the id (Name), the domain name (Path) and
        /// the current distribution (Root).
        /// </summary>
        protected IRemoteNode optionsSource;

        public EventHandler SettingsChanged = null;

        public EventHandler StatusChanged = null;

        private IContainer components;
        private Panel distributionPanel;
        private Panel enablePanel;
        protected NoteControl noteControl;
        protected Label cnamesLabel;
        protected TextBox cnamesTextBox;
        protected Label cnameHintLabel;
        protected TextBox originTextBox;
        protected Label originLabel;
        protected LinkLabel enableLink;
        protected LinkLabel disableLink;
        protected Label accessLabel;
        protected CheckBox enabledCheckBox;
        protected CheckBox trustedSignersCheckBox;
        protected LinkLabel helpLink;
        protected Label captionLabel;
        protected Label trustedSignersLabel;
        protected Label trustedSignersHintLabel;
        protected TextBox defaultRootTextBox;
        protected Label defaultRootLabel;
        protected TTLOptions ttlOptions;

        public Bucket GetResourceTarget()
        {
            return resourceTarget;
        }

        public bool IsDisableRequested()
        {
            return isDisableRequested;
        }

        public bool IsEnableRequested()
        {
            return isEnabled;
        }

        public string[] GetCnames()
        {
            // Splits on the platform newline and three more separators from the string table, and
            // drops empty pieces. For example, two names separated by a blank line give an array
            // of two names.
            return cnamesTextBox.Text.Split(new[] {Environment.NewLine, StringTable.CachedString340(), StringTable.CachedString1891(), StringTable.CachedString1892()},
                StringSplitOptions.RemoveEmptyEntries);
        }

        public string GetOrigin()
        {
            return originTextBox.Text;
        }

        public bool GetEnabledChecked()
        {
            return enabledCheckBox.Checked;
        }

        public bool GetTrustedSignersChecked()
        {
            return trustedSignersCheckBox.Checked;
        }

        public long GetTtl()
        {
            return ttlOptions.GetTotalSeconds();
        }

        public string GetDefaultRoot()
        {
            string objectKey = defaultRootTextBox.Text;

            // An empty box gives null rather than an empty string.
            if (string.IsNullOrEmpty(objectKey))
            {
                return null;
            }
            
            return objectKey;
        }

        public CloudFrontDistribution2 GetSettings()
        {
            return (CloudFrontDistribution2) GetDistribution();
        }

        public override bool IsBusy()
        {
            return true;
        }

        /// <summary>
        /// A disable request wins over everything else; it carries an empty item list and a bare
        /// object as payload. Next comes an enabled distribution; otherwise null means there is
        /// nothing to run.
        /// </summary>
        public override CommandRequest CurrentWorker()
        {
            if (isDisableRequested)
            {
                var aa = new List<StorageItem>();

                return new CommandRequest(aa,
                    CommandType.DisableDistribution, resourceTarget, null,
                    new object());
            }

            if (isEnabled)
            {
                var list = new ArrayList();

                // Seven entries in this order: current distribution (null when none), CNAME array,
                // origin, enabled flag, trusted signers flag, default root (null when blank), and
                // TTL in seconds.
                list.Add(GetSettings());
                list.Add(GetCnames());
                list.Add(GetOrigin());
                list.Add(GetEnabledChecked());
                list.Add(GetTrustedSignersChecked());
                list.Add(GetDefaultRoot());
                list.Add(GetTtl());

                var aa = new List<StorageItem>();

                // Create when the node holds no distribution, Update when it does.
                return new CommandRequest(aa,
                    GetDistribution() == null ? CommandType.CreateDistribution : CommandType.UpdateDistribution, resourceTarget, null, list);
            }

            return null;
        }

        public string GetDistributionDomainName()
        {
            return optionsSource.Path();
        }

        public string GetDistributionId()
        {
            return optionsSource.Name();
        }

        public void SetResourceTarget(AccountContext target)
        {
            resourceTarget = target;
        }
        
        public DistributionOptions()
        {
            InitializeComponent();

            noteControl.NoteText = Resources.strNoteCnames;
        }

        public override void Reload()
        {
            MarkChanged(false);
        }

        public override void WorkerDoWork(object sender, DoWorkEventArgs e)
        {
            DistributionFactory factory = ClientFactory.CreateDistributionFactory(resourceTarget.GetConnection());

            // Without an id nothing is fetched, Result stays null, and WorkerCompleted shows the
            // enable panel.
            if (!string.IsNullOrEmpty(GetDistributionId()))
            {
                e.Result = factory.GetDistribution(GetDistributionId());
            }

            var bw = (BackgroundWorker) sender;

            if (bw.CancellationPending)
            {
                e.Cancel = true;
            }
        }

        public override void WorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {

            if (e.Cancelled)
            {
                return;
            }

            // A worker error is handled like a missing distribution: the enable panel is shown,
            // the fields are untouched, and no message appears.
            var result = e.Error == null ? e.Result as CloudFrontDistribution2 : null;

            SetDisable(result != null);
            ShowDistribution(result);

            SetInit(true);

            if (optionsSource != null)
            {
                // Tells the node whether a distribution was found.
                optionsSource.SetDistributionEnabled(this, result != null);
            }
        }

        /// <summary>
        /// Nothing is saved here; the changes are carried out through the request from
        /// CurrentWorker.
        /// </summary>
        public override bool Apply()
        {
            return true;
        }

        protected virtual void ShowDistribution(Distribution2 distribution)
        {
            if (distribution != null)
            {
                // CNAMEs are joined with newlines, which GetCnames splits back apart.
                cnamesTextBox.Text = string.Join(Environment.NewLine, distribution.GetConfig().GetCnames().ToArray());
                originTextBox.Text = distribution.GetConfig().GetOrigin();
                enabledCheckBox.Checked = distribution.GetConfig().IsEnabled();
                trustedSignersCheckBox.Checked = distribution.GetConfig().HasTrustedSigners();
                defaultRootTextBox.Text = distribution.GetConfig().GetDefaultRoot();
                ttlOptions.SetTotalSeconds(distribution.GetConfig().GetTtl());
            }
        }

        private void UpdateTrustedSignersHint()
        {
            // Both trusted-signer labels are shown only when the box is checked and the CNAME box
            // holds at least one character.
            trustedSignersHintLabel.Visible = trustedSignersLabel.Visible = trustedSignersCheckBox.Checked && 
                cnamesTextBox.Text.Length > 0;
        }

        /// <summary>
        /// true shows the distribution fields and hides the enable link; false does the reverse.
        /// </summary>
        protected void SetDisable(bool mDisable)
        {
            enablePanel.Visible = !mDisable;
            distributionPanel.Visible = mDisable;
        }

        /// <summary>
        /// Marks the page changed and also asks the source node to refresh its view of this page.
        /// </summary>
        protected void MarkChanged()
        {
            MarkChanged(true);
            if (optionsSource != null)
            {
                optionsSource.RefreshDistributionOptions(this);
            }
        }


        protected virtual void OnEnableClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Clearing isDisableRequested below undoes an earlier disable click, so CurrentWorker
            // creates or updates instead of disabling.
            SetDisable(true);
            MarkChanged();

            isEnabled = true;

            if(optionsSource != null)
            {
                optionsSource.SetDistributionEnabled(this, true);
            }

            isDisableRequested = false;
        }


        protected virtual void OnDisableClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            SetDisable(false);
            MarkChanged();

            isEnabled = false;

            // A disable request is recorded only when a distribution exists. Disabling one that
            // was never created just returns to the enable panel, and CurrentWorker then returns
            // null.
            if(GetDistribution() != null)
            {
                isDisableRequested = true;
            }

            if(optionsSource != null)
            {
                optionsSource.SetDistributionEnabled(this, false);
            }
        }


        private void CnamesChanged(object sender, EventArgs e)
        {
            UpdateTrustedSignersHint();

            // The Focused test means only typing by the user marks the page changed, not text set
            // by ShowDistribution. The hint is updated in both cases.
            if (cnamesTextBox.Focused)
            {
                MarkChanged();
            }
        }

        private void OriginChanged(object sender, EventArgs e)
        {
            if (originTextBox.Focused)
            {
                MarkChanged();
            }
        }

        private void EnabledChanged(object sender, EventArgs e)
        {
            if (enabledCheckBox.Focused)
            {
                MarkChanged();
            }
        }

        private void TrustedSignersChanged(object sender, EventArgs e)
        {
            UpdateTrustedSignersHint();

            if (trustedSignersCheckBox.Focused)
            {
                MarkChanged();
            }
        }


        void DefaultRootChanged(object sender, EventArgs e)
        {
            if (defaultRootTextBox.Focused)
            {
                MarkChanged();
            }
        }
        
        /// <summary>
        /// Unlike the other fields, TTL changes mark the page changed without a focus test.
        /// </summary>
        private void TtlChanged(object sender, EventArgs e)
        {
            MarkChanged();
        }

        public void SetDistribution(IDistributionAware2 source)
        {
            // The source must also be an IRemoteNode. SourceChanged is registered for its change
            // events.
            optionsSource = (IRemoteNode) source;
            optionsSource.AddNodeChanged(new EventHandler<DistributionChangedEventArgs>(SourceChanged));
            
        }

        private void SourceChanged(object sender, DistributionChangedEventArgs e)
        {
            // The event can arrive off the UI thread. Invoke runs the same check on the UI thread
            // and blocks until it finishes.
            if (InvokeRequired)
            {
                MethodInvoker method = delegate
                    {
                        if (!IsInit)
                        {
                            ShowDistribution(e.GetDistribution());
                        }
                    };

                Invoke(method);

                return;
            }

            if (!IsInit)
            {
                ShowDistribution(e.GetDistribution());
            }
        }

        public void SetBusy(bool busy)
        {
        }

        public bool IsReadOnly()
        {
            return false;
        }

        /// <summary>
        /// Marks the page changed without notifying the node, unlike the parameterless MarkChanged.
        /// </summary>
        public void MarkDirty(object sender)
        {
            MarkChanged(true);
        }

        private void HelpLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // Opens the help target through the shell; a failure is only logged.
                Process.Start(StringTable.CachedString1893());
            }
            catch (Exception ex)
            {
                ErrorLogger.Error(StringTable.CachedString1894(), ex);
            }
        }

        public Distribution2 GetDistribution()
        {
            // Distribution held by the node, or null when it holds none. SetDistribution must have
            // been called first.
            return optionsSource.Root();
        }

        #region IDisposable implementation
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }
        #endregion

        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(DistributionOptions));
            distributionPanel = new Panel();
            ttlOptions = new TTLOptions();
            defaultRootTextBox = new TextBox();
            defaultRootLabel = new Label();
            trustedSignersLabel = new Label();
            trustedSignersHintLabel = new Label();
            helpLink = new LinkLabel();
            captionLabel = new Label();
            trustedSignersCheckBox = new CheckBox();
            disableLink = new LinkLabel();
            accessLabel = new Label();
            enabledCheckBox = new CheckBox();
            originTextBox = new TextBox();
            originLabel = new Label();
            cnamesLabel = new Label();
            cnamesTextBox = new TextBox();
            cnameHintLabel = new Label();
            noteControl = new NoteControl();
            enablePanel = new Panel();
            enableLink = new LinkLabel();
            ((ISupportInitialize) optionIcon).BeginInit();
            distributionPanel.SuspendLayout();
            enablePanel.SuspendLayout();
            SuspendLayout();
            resources.ApplyResources(titleLabel, StringTable.CachedString121());
            resources.ApplyResources(distributionPanel, StringTable.CachedString1895());
            distributionPanel.Controls.Add(ttlOptions);
            distributionPanel.Controls.Add(defaultRootTextBox);
            distributionPanel.Controls.Add(defaultRootLabel);
            distributionPanel.Controls.Add(trustedSignersLabel);
            distributionPanel.Controls.Add(trustedSignersHintLabel);
            distributionPanel.Controls.Add(helpLink);
            distributionPanel.Controls.Add(captionLabel);
            distributionPanel.Controls.Add(trustedSignersCheckBox);
            distributionPanel.Controls.Add(disableLink);
            distributionPanel.Controls.Add(accessLabel);
            distributionPanel.Controls.Add(enabledCheckBox);
            distributionPanel.Controls.Add(originTextBox);
            distributionPanel.Controls.Add(originLabel);
            distributionPanel.Controls.Add(cnamesLabel);
            distributionPanel.Controls.Add(cnamesTextBox);
            distributionPanel.Controls.Add(cnameHintLabel);
            distributionPanel.Controls.Add(noteControl);
            distributionPanel.Name = StringTable.CachedString1895();
            resources.ApplyResources(ttlOptions, StringTable.CachedString1896());
            ttlOptions.SetTotalSeconds(0L);
            ttlOptions.Name = StringTable.CachedString1896();
            ttlOptions.AddValueChanged(new EventHandler(TtlChanged));
            resources.ApplyResources(defaultRootTextBox, StringTable.CachedString1897());
            defaultRootTextBox.Name = StringTable.CachedString1897();
            defaultRootTextBox.TextChanged += new EventHandler(DefaultRootChanged);
            resources.ApplyResources(defaultRootLabel, StringTable.CachedString1898());
            defaultRootLabel.Name = StringTable.CachedString1898();
            resources.ApplyResources(trustedSignersLabel, StringTable.CachedString1899());
            trustedSignersLabel.Name = StringTable.CachedString1899();
            resources.ApplyResources(trustedSignersHintLabel, StringTable.CachedString1900());
            trustedSignersHintLabel.Name = StringTable.CachedString1900();
            resources.ApplyResources(helpLink, StringTable.CachedString1901());
            helpLink.Name = StringTable.CachedString1901();
            helpLink.TabStop = true;
            helpLink.UseCompatibleTextRendering = true;
            helpLink.LinkClicked += new LinkLabelLinkClickedEventHandler(HelpLinkClicked);
            resources.ApplyResources(captionLabel, StringTable.CachedString591());
            captionLabel.Name = StringTable.CachedString591();
            resources.ApplyResources(trustedSignersCheckBox, StringTable.CachedString1902());
            trustedSignersCheckBox.Name = StringTable.CachedString1902();
            trustedSignersCheckBox.UseVisualStyleBackColor = true;
            trustedSignersCheckBox.CheckedChanged += new EventHandler(TrustedSignersChanged);
            resources.ApplyResources(disableLink, StringTable.CachedString1903());
            disableLink.Name = StringTable.CachedString1903();
            disableLink.TabStop = true;
            disableLink.UseCompatibleTextRendering = true;
            disableLink.LinkClicked += new LinkLabelLinkClickedEventHandler(OnDisableClicked);
            resources.ApplyResources(accessLabel, StringTable.CachedString1904());
            accessLabel.Name = StringTable.CachedString1904();
            resources.ApplyResources(enabledCheckBox, StringTable.CachedString1905());
            enabledCheckBox.Name = StringTable.CachedString1905();
            enabledCheckBox.UseVisualStyleBackColor = true;
            enabledCheckBox.CheckedChanged += new EventHandler(EnabledChanged);
            resources.ApplyResources(originTextBox, StringTable.CachedString710());
            originTextBox.Name = StringTable.CachedString710();
            originTextBox.TextChanged += new EventHandler(OriginChanged);
            resources.ApplyResources(originLabel, StringTable.CachedString709());
            originLabel.Name = StringTable.CachedString709();
            resources.ApplyResources(cnamesLabel, StringTable.CachedString1906());
            cnamesLabel.Name = StringTable.CachedString1906();
            resources.ApplyResources(cnamesTextBox, StringTable.CachedString711());
            cnamesTextBox.Name = StringTable.CachedString711();
            cnamesTextBox.TextChanged += new EventHandler(CnamesChanged);
            resources.ApplyResources(cnameHintLabel, StringTable.CachedString1907());
            cnameHintLabel.Name = StringTable.CachedString1907();
            resources.ApplyResources(noteControl, StringTable.CachedString1908());
            noteControl.BackColor = Color.Transparent;
            noteControl.Name = StringTable.CachedString1908();
            noteControl.TabStop = false;
            resources.ApplyResources(enablePanel, StringTable.CachedString1909());
            enablePanel.Controls.Add(enableLink);
            enablePanel.Name = StringTable.CachedString1909();
            resources.ApplyResources(enableLink, StringTable.CachedString1910());
            enableLink.Name = StringTable.CachedString1910();
            enableLink.TabStop = true;
            enableLink.UseCompatibleTextRendering = true;
            enableLink.LinkClicked += new LinkLabelLinkClickedEventHandler(OnEnableClicked);
            AutoScaleMode = AutoScaleMode.Inherit;
            Controls.Add(distributionPanel);
            Controls.Add(enablePanel);
            resources.ApplyResources(this, StringTable.CachedString34());
            Name = StringTable.CachedString1911();
            Controls.SetChildIndex(enablePanel, 0);
            Controls.SetChildIndex(distributionPanel, 0);
            Controls.SetChildIndex(optionIcon, 0);
            Controls.SetChildIndex(headerLabel, 0);
            Controls.SetChildIndex(titleLabel, 0);
            ((ISupportInitialize) optionIcon).EndInit();
            distributionPanel.ResumeLayout(false);
            distributionPanel.PerformLayout();
            enablePanel.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }

    }
}

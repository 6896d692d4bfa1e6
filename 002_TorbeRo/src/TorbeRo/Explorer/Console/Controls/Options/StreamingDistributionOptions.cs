/*
 * Streaming variant of the distribution page. It reuses the base controls and link handlers but
 * works only with CNAMEs, origin and the enabled flag. Unlike the base page it makes no remote
 * fetch: WorkerDoWork takes the StreamingDistribution the source node already holds. CurrentWorker
 * builds create, update or delete requests for streaming distributions from that same node value.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

using TorbeRo.Client.Command;

using TextData;

namespace TorbeRo.Explorer.Console.Controls.Options
{
    public class StreamingDistributionOptions : DistributionOptions
    {
        private IContainer components;

        /// <summary>
        /// Hides the base method with new: it returns the node's distribution instead of the
        /// account context, or null when that is not a StreamingDistribution. A call through a
        /// DistributionOptions reference still reaches the base version.
        /// </summary>
        public new StreamingDistribution GetResourceTarget()
        {
            return optionsSource.Root() as StreamingDistribution;
        }

        public StreamingDistributionOptions()
        {
            InitializeComponent();
        }


        public override void
            WorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Cancelled)
            {
                return;
            }

            // Any result that is not a StreamingDistribution, null included, shows the enable
            // panel.
            var result = e.Result as StreamingDistribution;

            SetDisable(result != null);
            ShowDistribution(result);

            SetInit(true);

            if(optionsSource != null)
            {
                optionsSource.SetDistributionEnabled(this, result != null);
            }
        }

        public override bool IsBusy()
        {
            return true;
        }

        public override CommandRequest CurrentWorker()
        {

            var result = optionsSource.Root() as StreamingDistribution;

            if (isDisableRequested)
            {

                var aa = new List<StorageItem>();

                // The delete payload carries the connection and the distribution id.
                // isDisableRequested is set only when OnDisableClicked found a streaming
                // distribution on the node.
                return new CommandRequest(aa,
                    CommandType.DeleteStreamingDistribution, resourceTarget, null,
                    new DistributionRequestBase(resourceTarget.GetConnection(), result.GetId()));
            }

            // Unlike the base page, a request is also built when the page is merely changed, even
            // if the enable link was not clicked.
            if (isEnabled || IsChanged)
            {
                var list = new ArrayList();

                // Four entries in order: the distribution (null when creating), CNAME array,
                // origin and enabled flag.
                list.Add(result);
                list.Add(GetCnames());
                list.Add(GetOrigin());
                list.Add(GetEnabledChecked());

                var aa = new List<StorageItem>();

                return new CommandRequest(aa,
                    result == null ? CommandType.CreateStreamingDistribution : CommandType.UpdateStreamingDistribution,
                    resourceTarget, null, list);
            }

            return null;
        }

        public override void WorkerDoWork(object sender, DoWorkEventArgs e)
        {
            // No remote call is made; the node's current value is passed straight to
            // WorkerCompleted.
            var result = optionsSource.Root() as StreamingDistribution;

            e.Result = result;

            var bw = (BackgroundWorker) sender;

            if (bw.CancellationPending)
            {
                e.Cancel = true;
            }
        }

        public override bool Apply()
        {
            return true;
        }


        protected override void OnDisableClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            SetDisable(false);
            MarkChanged();

            isEnabled = false;

            var result = optionsSource.Root() as StreamingDistribution;

            // Same as the base handler, but it tests the node's streaming distribution instead of
            // GetDistribution.
            if(result != null)
            {
                isDisableRequested = true;
            }

            if(optionsSource != null)
            {
                optionsSource.SetDistributionEnabled(this, false);
            }
        }


        protected override void OnEnableClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            SetDisable(true);
            MarkChanged();

            isEnabled = true;

            if(optionsSource != null)
            {
                optionsSource.SetDistributionEnabled(this, true);
            }

            isDisableRequested = false;
        }

        /// <summary>
        /// Fills only three fields; trusted signers, default root and TTL keep whatever they held.
        /// </summary>
        protected override void ShowDistribution(Distribution2 distribution)
        {
            if (distribution != null)
            {
                cnamesTextBox.Text = string.Join(Environment.NewLine, distribution.GetConfig().GetCnames().ToArray());
                originTextBox.Text = distribution.GetConfig().GetOrigin();
                enabledCheckBox.Checked = distribution.GetConfig().IsEnabled();
            }
        }
        #region Dispose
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

        /// <summary>
        /// Reapplies this type's resources to controls the base class created and adds no controls
        /// of its own.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(StreamingDistributionOptions));
            ((ISupportInitialize) optionIcon).BeginInit();
            SuspendLayout();
            resources.ApplyResources(enableLink, StringTable.CachedString1910());
            resources.ApplyResources(disableLink, StringTable.CachedString1903());
            resources.ApplyResources(accessLabel, StringTable.CachedString1904());
            resources.ApplyResources(enabledCheckBox, StringTable.CachedString1905());
            resources.ApplyResources(trustedSignersCheckBox, StringTable.CachedString1902());
            resources.ApplyResources(helpLink, StringTable.CachedString1901());
            resources.ApplyResources(captionLabel, StringTable.CachedString591());
            resources.ApplyResources(defaultRootTextBox, StringTable.CachedString1897());
            resources.ApplyResources(defaultRootLabel, StringTable.CachedString1898());
            resources.ApplyResources(ttlOptions, StringTable.CachedString1896());
            resources.ApplyResources(titleLabel, StringTable.CachedString121());
            AutoScaleMode = AutoScaleMode.Inherit;
            resources.ApplyResources(this, StringTable.CachedString34());
            Name = StringTable.CachedString1912();
            ((ISupportInitialize) optionIcon).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

    }
}

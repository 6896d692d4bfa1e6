/*
 * A PrivateContentOptions variant for streaming distributions. It repeats the base key-pair load
 * but takes the distribution from GetConfig and logs a streaming-specific warning when the account
 * is not signed up. Completion handling, the UI binding and the update command all come unchanged
 * from PrivateContentOptions, so the LoadResult built here takes the same path through
 * WorkerCompleted and PrivateContent.LoadDistribution.
 */
namespace TorbeRo.Explorer.Console.Controls.Options
{
    using TextData;
    using TorbeRo.Client;
    using TorbeRo.Client.Command;
    using TorbeRo.Explorer.Console.Properties;
    using TorbeRo.S3Client.CloudFront;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Windows.Forms;

    public class StreamingPrivateContentOptions : PrivateContentOptions
    {
        private IContainer components;

        public StreamingPrivateContentOptions()
        {
            InitializeComponent();
        }
        public override void WorkerDoWork(object sender, DoWorkEventArgs e)
        {
            // The as cast gives null when the root is not a StreamingDistribution;
            // LoadDistribution then treats the load as having no distribution.
            StreamingDistribution current = this.GetConfig() as StreamingDistribution;

            Dictionary<string, KeyPair> availableKeyPairs = null;

            try
            {
                CloudSession session = new CloudSession(((StorageItem)sessionContext).GetStorage());
                availableKeyPairs = session.GetKeyPairs();
                // As in the base class, a null or empty result causes one key pair to be created
                // and added to the dictionary.
                if (availableKeyPairs == null || availableKeyPairs.Count == 0)
                {
                    KeyPairCreateResult created = session.CreateKeyPair(String.Format(Properties.Resources.strAutomaticallyGeneratedByTordafenExplorerForBucket, distribution.Path()));
                    ErrorLogger.Info(StringTable.CachedString1816(), created.GetName(), created.GetKeyId());
                    KeyPair keyPair = new KeyPair();
                    keyPair.SetKeyValue(created.GetKeyValue());
                    keyPair.SetName(created.GetName());
                    keyPair.SetKeyId(created.GetKeyId());
                    if (availableKeyPairs == null)
                    {
                        availableKeyPairs = new Dictionary<string, KeyPair>();
                    }

                    availableKeyPairs.Add(keyPair.GetName(), keyPair);
                }

                foreach (KeyPair info in availableKeyPairs.Values)
                {
                    ErrorLogger.Info(StringTable.CachedString1817(), info.GetName(), info.GetKeyId());
                }
            }
            catch (NotSignedInCloudFrontException)
            {
                // The exception is swallowed, so LoadResult is still built, with null pairs if the
                // fetch itself failed.
                ErrorLogger.Warning(Resources.strNotSignedUpForStreaming);
            }

            e.Result = new LoadResult(current, availableKeyPairs);

            BackgroundWorker worker = (BackgroundWorker)sender;

            // Cancellation is checked only after the remote calls finish, and WorkerCompleted then
            // skips reading the result.
            if (worker.CancellationPending) { e.Cancel = true; }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ((ISupportInitialize)(this.optionIcon)).BeginInit();
            this.SuspendLayout();
            this.AutoScaleMode = AutoScaleMode.Inherit;
            this.Name = StringTable.CachedString1821();
            ((ISupportInitialize)(this.optionIcon)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}

/*
 * An options page that loads the key pairs for a distribution on a background worker, shows them
 * in an embedded PrivateContent control, and turns the user's choices into an update command.
 * WorkerDoWork is written as a BackgroundWorker DoWork handler: it opens a CloudSession for the
 * bucket given to SetSession, fetches the key pairs, creates one when none come back, and wraps
 * the distribution and pairs in a LoadResult. WorkerCompleted then passes that result to
 * PrivateContent.LoadDistribution and reapplies any disable requested through SetSigningEnabled.
 * SetSession and SetDistribution must both be called before the worker starts, because
 * WorkerDoWork dereferences both fields. CurrentWorker later reads the control's state back out
 * into a CommandRequest.
 */
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using TorbeRo.Client.Command;
using TorbeRo.Shared.Controls;
using TorbeRo.S3Client.CloudFront;
using TorbeRo.Client;
using TorbeRo.Explorer.Console.Dialogs;
using TorbeRo.Explorer.Console.Properties;
using System;
using TextData;

namespace TorbeRo.Explorer.Console.Controls.Options
{
    public class PrivateContentOptions : BaseOptions, IBucketAware, IDistributionAware
    {
        /// <summary>
        /// Dictionary with available key pairs
        /// </summary>
        protected Dictionary<string, KeyPair> keyPairs = null;

        /// <summary>
        /// Bucket that is currently edited
        /// </summary>
        protected Bucket sessionContext;

        /// <summary>
        /// Node for which properties are displayed
        /// </summary>
        protected IRemoteNode distribution;

        /// <summary>
        /// Defines whether controls are disabled once loading is finished
        /// </summary>
        protected bool isDisabled;

        private IContainer components;

        /// <summary>
        /// Private Content UI element
        /// </summary>
        protected PrivateContent privateContent;

        #region IPrivateContet Implementation

        /// <summary>
        /// Returns whether private content is enabled
        /// </summary>
        /// <returns>Private content state</returns>
        public bool IsEnabled() => privateContent.IsEnabled;

        /// <summary>
        /// Returns selected signer
        /// </summary>
        /// <returns>Signer name</returns>
        public string GetSignerName() => privateContent.GetSelectedKeyName();

        /// <summary>
        /// Return a collection of trusted signers
        /// </summary>
        /// <returns>Trusted signers</returns>
        public List<string> OnChanged() => privateContent.TrustedSigners;

        /// <summary>
        /// Gets whether signing is required
        /// </summary>
        /// <returns>state</returns>
        public new bool Refresh() => privateContent.IsSigningRequired();
        #endregion

        #region UI Methods

        /// <summary>
        /// Returns edited distribution
        /// </summary>
        /// <returns>Distribution</returns>
        public Distribution2 OnApplied() => privateContent.GetDistributionConfig();
        #endregion

        #region Ctor
        /// <summary>
        /// Constructor
        /// </summary>
        public PrivateContentOptions()
        {
            // This creates privateContent, and every accessor on this page dereferences it, so it
            // must run before any of them.
            InitializeComponent();
        }
        #endregion

        /// <summary>
        /// Sets edited bucket
        /// </summary>
        /// <param name="bucket">Bucket</param>
        public void SetSession(Bucket bucket)
        {
            // The bucket is later cast to StorageItem in WorkerDoWork and to AccountContext in
            // CurrentWorker, so the object passed here must support both casts or those methods
            // throw InvalidCastException.
            sessionContext = bucket;
        }

        public override bool IsBusy()
        {
              return true;            
        }

        /// <summary>
        /// Enables private content controls
        /// </summary>
        private void EnableControls()
        {
            // PrivateContent re-enables its check box and then enables the inner controls only if
            // that box is checked.
            privateContent.EnableControls();
        }

        /// <summary>
        /// Disables private content controls
        /// </summary>
        protected void DisableControls()
        {
            privateContent.DisableControls();
        }

        /// <summary>
        /// Loads key pairs, creating one when none exist
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event arguments</param>
        public override void WorkerDoWork(object sender, DoWorkEventArgs e)
            {
            // The as cast yields null when the root is not a CloudFrontDistribution2;
            // LoadDistribution then receives a null distribution and skips every branch that
            // depends on it.
            CloudFrontDistribution2 current = distribution.Root() as CloudFrontDistribution2;

            // This stays null when GetKeyPairs throws NotSignedInCloudFrontException, so the
            // LoadResult can carry null pairs, and LoadDistribution then leaves the signer list
            // empty.
            Dictionary<string, KeyPair> availableKeyPairs = null;

            try
            {
                // Exceptions other than NotSignedInCloudFrontException escape this method, and
                // BackgroundWorker hands them to WorkerCompleted as e.Error.
                CloudSession session = new CloudSession(((StorageItem)sessionContext).GetStorage());
                availableKeyPairs = session.GetKeyPairs();
                // Both a null and an empty result lead to creating exactly one key pair, named
                // with the resource format and the distribution path.
                if (availableKeyPairs == null || availableKeyPairs.Count == 0)
                {
                    KeyPairCreateResult created = session.CreateKeyPair(String.Format(Properties.Resources.strAutomaticallyGeneratedByTordafenExplorerForBucket, distribution.Path()));
                    ErrorLogger.Info(StringTable.CachedString1816(), created.GetName(), created.GetKeyId());
                    // The creation result is copied into a KeyPair so that the dictionary holds
                    // the same type that GetKeyPairs returns.
                    KeyPair keyPair = new KeyPair();
                    keyPair.SetKeyValue(created.GetKeyValue());
                    keyPair.SetName(created.GetName());
                    keyPair.SetKeyId(created.GetKeyId());
                    // A null result needs a new dictionary, while an empty one is reused. Either
                    // way the dictionary is empty here, so the Add below cannot collide.
                    if (availableKeyPairs == null)
                    {
                        availableKeyPairs = new Dictionary<string, KeyPair>();
                    }

                    availableKeyPairs.Add(keyPair.GetName(), keyPair);
                }

                // This loop also logs the pair that was just created.
                foreach (KeyPair info in availableKeyPairs.Values)
                {
                    ErrorLogger.Info(StringTable.CachedString1817(), info.GetName(), info.GetKeyId());
                }

            }
            catch (NotSignedInCloudFrontException)
            {
                // The warning swallows the exception, and the result is still built below. It
                // holds null pairs if the fetch threw, or an empty dictionary if only the creation
                // threw.
                ErrorLogger.Warning(Resources.strNotSignedUpForCloudFront);                
            }

            // The result is set before the cancellation check. WorkerCompleted returns early on a
            // cancelled run and never reads it, because reading Result after a cancellation
            // throws.
            e.Result = new LoadResult(current, availableKeyPairs);

            BackgroundWorker worker = (BackgroundWorker)sender;

            // Cancellation is checked only once, after all the remote calls have finished.
            if (worker.CancellationPending)
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Binds distribution ui to its fiedls
        /// </summary>
        public override void WorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Returning here also skips SetInit(true), so a cancelled load leaves the page
            // uninitialised.
            if (e.Cancelled == true)
            {
                return;
            }

            // Reading e.Result when Error is set would throw. So on failure the enable box is
            // locked, and LoadDistribution receives null, which clears the UI.
            if (e.Error != null)
            {
                ErrorLogger.Error(StringTable.CachedString1818(), e.Error);
                privateContent.DisableSignerCheck();                
            }

            privateContent.LoadDistribution(e.Error == null ? (LoadResult)e.Result : null);

            // LoadDistribution can call SetControlsEnabled(true), so a disable requested earlier
            // through SetSigningEnabled(false) has to be applied again after it.
            if (isDisabled)
            {
                DisableControls();
            }

            SetInit(true);
        }

        /// <summary>
        /// Private content settings were changed
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event arguments</param>
        private void OnCacheInvalidationEnabledChanged(object sender, EventArgs e)
        {
            // This runs on PrivateContent.ContentChanged (wired in InitializeComponent). The null
            // check covers a page whose SetDistribution was never called.
            MarkChanged(true);
            if (distribution != null)
            {
                distribution.RefreshDistributionOptions(this);
            }
        }

        /// <summary>
        /// Nothing to apply
        /// </summary>
        /// <returns></returns>
        public override bool Apply()
        { return true; }

        /// <summary>
        /// Gets a commad that applies private content settings
        /// </summary>
        /// <returns></returns>
        public override CommandRequest CurrentWorker()
        {
            // ArrayList is untyped, so position alone tells the entries apart: edited
            // distribution, signer name (empty when disabled), trusted signers (possibly null),
            // and the require-signer flag.
            ArrayList parameters = new ArrayList();
            parameters.Add(OnApplied());
            parameters.Add(GetSignerName());
            parameters.Add(OnChanged());
            parameters.Add(Refresh());            

            // The command targets a BucketItem2 built from the distribution's path over the
            // connection of sessionContext, which is cast to AccountContext here.
            return new CommandRequest(new List<StorageItem>() { new BucketItem2(((AccountContext)sessionContext).GetConnection(), null, distribution.Path()) }, CommandType.UpdateDistribution , sessionContext, null, parameters);
        }

        public override void Reload()
        {
            // Reload only clears the changed flag; it does not run the background load again.
            MarkChanged(false);
        }

        /// <summary>
        /// Sets distribution for which we need to define this property
        /// </summary>
        /// <param name="node">Distribution node</param>
        public void SetDistribution(IDistributionAware2 node)
        {
            // The cast throws InvalidCastException if the node is not also an IRemoteNode.
            distribution = (IRemoteNode)node;
        }

        /// <summary>
        /// Enables or disables signing controls
        /// </summary>
        /// <param name="enabled">State</param>
        public void SetSigningEnabled(bool enabled)
        {
            // isDisabled is remembered so that WorkerCompleted can reapply the disabled state
            // after a load that finishes later.
            if (enabled)
            {
                isDisabled = false;
                EnableControls();
                return;
            }

            isDisabled = true;
            DisableControls();
        }

        public bool IsDisabled()
        {
            return isDisabled;
        }

        public void OnSettingsChanged(object value)
        {
        }

        public Distribution2 GetConfig()
        {
            // The root is returned uncast, and StreamingPrivateContentOptions relies on this to
            // get its StreamingDistribution. It throws NullReferenceException if SetDistribution
            // has not been called.
            return distribution.Root();
        }

        /// <summary>
        /// Disposes all resources
        /// </summary>
        /// <param name="disposing">Disposing flag</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Each SetChildIndex(x, 0) call moves a control to the front. After the four calls,
        /// titleLabel sits at index 0, headerLabel at 1, optionIcon at 2 and privateContent at 3,
        /// the back.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(PrivateContentOptions));
            this.privateContent = new PrivateContent();
            ((ISupportInitialize)(this.optionIcon)).BeginInit();
            this.SuspendLayout();
            resources.ApplyResources(this.optionIcon, StringTable.CachedString29());
            resources.ApplyResources(this.titleLabel, StringTable.CachedString121());
            resources.ApplyResources(this.headerLabel, StringTable.CachedString120());
            resources.ApplyResources(this.privateContent, StringTable.CachedString1819());
            this.privateContent.Name = StringTable.CachedString1819();
            this.privateContent.ContentChanged += new EventHandler(this.OnCacheInvalidationEnabledChanged);
            this.AutoScaleMode = AutoScaleMode.Inherit;
            this.Controls.Add(this.privateContent);
            resources.ApplyResources(this, StringTable.CachedString34());
            this.Name = StringTable.CachedString1820();
            this.Controls.SetChildIndex(this.privateContent, 0);
            this.Controls.SetChildIndex(this.optionIcon, 0);
            this.Controls.SetChildIndex(this.headerLabel, 0);
            this.Controls.SetChildIndex(this.titleLabel, 0);
            ((ISupportInitialize)(this.optionIcon)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

    }
}

/*
 * Shows and edits the logging settings of the distribution behind an IRemoteNode, leaving most of
 * the work to a DistributionLogging child control. SetDistribution has to run before the worker,
 * because GetSelectedDistribution reads m_node. WorkerDoWork reads the distribution's
 * LoggingSettings on a BackgroundWorker, and WorkerCompleted passes them to the child control. The
 * child's change event marks the page changed and asks the node to refresh. Apply only returns
 * true; CurrentWorker builds an UpdateDistribution request.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using TorbeRo.Client;
using TorbeRo.Client.Command;
using TorbeRo.Explorer.Console.Dialogs;
using TorbeRo.Explorer.Console.Options;
using TorbeRo.Explorer.Console.Properties;
using TorbeRo.S3Client;
using TorbeRo.Shared.Controls;
using TorbeRo.Shared.Dialogs;
using TextData;

namespace TorbeRo.Explorer.Console.Controls.Options
{
    public class CloudFrontLoggingOptions : BaseOptions, IBucketAware, IDistributionAware
    {        
        private Bucket m_bucket;
        private IRemoteNode m_node;

        /// <summary>
        /// Set by SetLoggingState: false after SetLoggingState(true) and true after
        /// SetLoggingState(false). WorkerCompleted re-enables the logging controls only while it is
        /// true, and IsPending returns it.
        /// </summary>
        private bool m_isInitialized;

        private IContainer m_IContainer;
        protected NoteControl noteControl;
        protected LinkLabel signUpLink;
        protected DistributionLogging loggingControl;

        #region Public interface

        public Distribution2 GetDistribution()
        {
            return GetCurrentDistribution();
        }

        public bool IsLoggingEnabled()
        {
            return loggingControl.IsLoggingEnabled();
        }

        /// <summary>
        /// Returns the target bucket entered in the logging control.
        /// </summary>
        public string OnChanged()
        {
            return loggingControl.GetTargetBucket();
        }

        /// <summary>
        /// Returns the target prefix entered in the logging control.
        /// </summary>
        public string Refresh()
        {
            return loggingControl.GetTargetPrefix();
        }

        public CloudFrontLoggingOptions()
        {
            InitializeComponent();
        }

        public void SetBucket(Bucket bucket)
        {
            m_bucket = bucket;
            loggingControl.SetBucket(bucket);
        }

        /// <summary>
        /// Always reports busy.
        /// </summary>
        public override bool IsBusy()
        {
            return true;
        }

        #endregion

        #region Private methods

        private void DisableLogging()
        {
            loggingControl.DisableLogging();
        }  
        
        /// <summary>
        /// Besides the logging control, also enables the note and the sign-up link, which
        /// DisableLogging leaves unchanged.
        /// </summary>
        private void EnableLogging()
        {            
            loggingControl.EnableLogging();
            noteControl.Enabled = true;
            signUpLink.Enabled = true;
        }

        #endregion

        #region Events

        /// <summary>
        /// Returns if there is no parent form or it is not a BaseTabForm; otherwise casts it to
        /// BaseProperties and selects the options tab for TransferOption.Merge.
        /// </summary>
        private void OnBuyClick(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (ParentForm == null)
            {
                return;
            }
            if (!(ParentForm is BaseTabForm))
            {
                return;
            }
            ((BaseProperties)ParentForm).SelectOptionsTab(TransferOption.Merge);
        }

        /// <summary>
        /// Raised through the logging control's changed handler. Passes this page so the node can
        /// refresh its distribution options; a null m_node skips only the refresh.
        /// </summary>
        void OnLoggingStatusPending(object sender, EventArgs e)
        {
            MarkChanged(true);
            if (m_node != null)
            {
                m_node.RefreshDistributionOptions(this);
            }
        }
        
        void OnSignUpLinkClick(object sender, EventArgs e)
        {
            if (GetSelectedDistribution() == null)
            {
                return;
            }
            // The resource format receives the node path as {0} and the distribution name as {1}.
            BrowserLauncher.Open(string.Format(Resources.strLinkSignUpS3StatCloudFront, m_node.Path(), GetSelectedDistribution().GetName()));
        }

        #endregion

        #region Override base options impelemantation

        public override void PreInit()
        {
            loggingControl.Init();
        }

        /// <summary>
        /// Virtual so a derived page can pick a different distribution; here it is the root of
        /// m_node, the same as GetCurrentDistribution.
        /// </summary>
        protected virtual Distribution2 GetSelectedDistribution()
        {
            return m_node.Root();
        }
        
        /// <summary>
        /// Runs off the UI thread. With no distribution the result is null; an exception from
        /// GetConfig reaches WorkerCompleted as e.Error.
        /// </summary>
        public override void WorkerDoWork(object sender, DoWorkEventArgs e)
        {
            Distribution2 distribution = GetSelectedDistribution();

            LoggingSettings settings = null;
            if (distribution != null)
            {                
                settings = distribution.GetConfig().GetLoggingSettings();
            }

            e.Result = settings;

            var bw = (BackgroundWorker)sender;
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

            // On error the control is given null instead of the result.
            loggingControl.Apply(e.Error == null ? e.Result as LoggingSettings : null);

            if (m_isInitialized)
            {
                EnableLogging();
            }

            SetInit(true);
        }

        public override bool Apply()
        {
            return true;
        }

        public override CommandRequest CurrentWorker()
        {
            var items = new List<StorageItem>();
            // An UpdateDistribution request for m_bucket with an empty item list.
            return new CommandRequest(items, CommandType.UpdateDistribution, m_bucket, null, null);
        }

        public override void Reload()
        {
            // Only clears the changed flag; the settings are not read again.
            MarkChanged(false);
        }

        public override bool TryGetMessage(out string msg)
        {
            // The logging control's CheckInput does the validation and supplies the message.
            return loggingControl.CheckInput(out msg);
        }

        #endregion

        #region Implementation of IDistributionAware
        
        public void SetDistribution(IDistributionAware2 distribution)
        {
            // The argument must also be an IRemoteNode or the cast throws. Its path replaces the
            // null source domain set in InitializeComponent.
            m_node = (IRemoteNode)distribution;
            loggingControl.SetSourceDomain(m_node.Path());
        }

        public void SetLoggingState(bool enable)
        {
            if (enable)
            {
                m_isInitialized = false;
                DisableLogging();
                return;
            }

            m_isInitialized = true;
            EnableLogging();
        }

        public bool IsPending()
        {
            return m_isInitialized;
        }

        public void OnRefresh(object sender)
        {
        }

        public Distribution2 GetCurrentDistribution()
        {
            return m_node.Root();
        }

        #endregion

        #region Dispose pattern

        protected override void Dispose(bool disposing)
        {
            if (disposing && (m_IContainer != null))
            {
                m_IContainer.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Wires the sign-up link to OnBuyClick, and the logging control's sign-up and changed
        /// handlers to OnSignUpLinkClick and OnLoggingStatusPending.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CloudFrontLoggingOptions));
            this.noteControl = new TorbeRo.Shared.Controls.NoteControl();
            this.signUpLink = new System.Windows.Forms.LinkLabel();
            this.loggingControl = new DistributionLogging();
            ((System.ComponentModel.ISupportInitialize)(this.optionIcon)).BeginInit();
            this.SuspendLayout();
            // 
            // titleLabel
            // 
            resources.ApplyResources(this.titleLabel, StringTable.CachedString121());
            // 
            // headerLabel
            // 
            resources.ApplyResources(this.headerLabel, StringTable.CachedString120());
            // 
            // noteControl
            // 
            resources.ApplyResources(this.noteControl, StringTable.CachedString1810());
            this.noteControl.BackColor = System.Drawing.Color.Transparent;
            this.noteControl.Name = StringTable.CachedString1810();
            // 
            // signUpLink
            // 
            resources.ApplyResources(this.signUpLink, StringTable.CachedString1811());
            this.signUpLink.Name = StringTable.CachedString1811();
            this.signUpLink.TabStop = true;
            this.signUpLink.UseCompatibleTextRendering = true;
            this.signUpLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.OnBuyClick);
            // 
            // loggingControl
            // 
            resources.ApplyResources(this.loggingControl, StringTable.CachedString1812());
            this.loggingControl.SetSourceDomain(null);
            this.loggingControl.Name = StringTable.CachedString1812();
            this.loggingControl.AddSignUpHandler(new System.EventHandler(this.OnSignUpLinkClick));
            this.loggingControl.AddChangedHandler(new System.EventHandler(this.OnLoggingStatusPending));
            // 
            // CloudFrontLoggingOptions
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.loggingControl);
            this.Controls.Add(this.signUpLink);
            this.Controls.Add(this.noteControl);
            this.Name = StringTable.CachedString1813();
            resources.ApplyResources(this, StringTable.CachedString34());
            this.Controls.SetChildIndex(this.optionIcon, 0);
            this.Controls.SetChildIndex(this.headerLabel, 0);
            this.Controls.SetChildIndex(this.titleLabel, 0);
            this.Controls.SetChildIndex(this.noteControl, 0);
            this.Controls.SetChildIndex(this.signUpLink, 0);
            this.Controls.SetChildIndex(this.loggingControl, 0);
            ((System.ComponentModel.ISupportInitialize)(this.optionIcon)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}

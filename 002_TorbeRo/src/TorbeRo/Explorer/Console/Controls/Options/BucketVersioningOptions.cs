/*
 * Shows and edits a bucket's versioning and MFA flags as an options page. A background worker
 * reads the current settings from the bucket item given to SetVersioningService. WorkerCompleted
 * copies them into the check boxes and keeps them in mInfo as the baseline that IsChanged compares
 * against. Apply writes the chosen flags back, asking for an MFA code first when the MFA flag
 * differs from the baseline, and then replaces the baseline. SetVersioningService must be called
 * before the worker runs, because WorkerDoWork uses mItem directly.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;

using TorbeRo.Client.Options;
using TorbeRo.Explorer.Console.Dialogs;
using TorbeRo.Explorer.Console.Options;
using TorbeRo.Explorer.Console.Properties;
using TorbeRo.S3Client.Data;
using TorbeRo.Shared.Dialogs;

using TextData;

namespace TorbeRo.Explorer.Console.Controls.Options
{
    public class BucketVersioningOptions : BaseOptions
    {
        /// <summary>
        /// Bucket item set by SetVersioningService; null when the item passed is not a BucketItem2,
        /// because it is assigned with an as-cast.
        /// </summary>
        private BucketItem2 mItem;
        /// <summary>
        /// Baseline from the last successful load or the last Apply; null until one of them
        /// happens.
        /// </summary>
        private BucketVersioningInfo mInfo;
        private IContainer components;
        private CheckBox VersioningCheckBox;
        private LinkLabel LearnMFA;
        private LinkLabel SetMFA;
        private Label captionLabel;
        private CheckBox MfaCheckBox;

        public BucketVersioningOptions()
        {
            InitializeComponent();
        }

#region Properties

        public void SetVersioningService(StorageItem item)
        {
            // For any other StorageItem kind this leaves mItem null, and Apply then saves nothing
            // but still returns true.
            mItem = item as BucketItem2;
        }

        public
            override void PreInit()
        {
            LearnMFA.Visible = false;
            base.PreInit();
        }

        public override void
            WorkerDoWork(object sender, DoWorkEventArgs e)
        {
            // A failure is returned as the result instead of being thrown, so WorkerCompleted can
            // tell it apart from a BucketVersioningInfo and report it.
            try
            {
                e.Result = mItem.GetVersioningInfo();
            }
            catch (Exception ex)
            {
                e.Result = ex;
            }

            var bw = (BackgroundWorker) sender;

            // Cancellation is checked only after the read finishes; the result is still set, but
            // WorkerCompleted ignores it when Cancelled is true.
            if (bw.CancellationPending)
            {
                e.Cancel = true;
            }
        }

        public
            override void WorkerCompleted(object o, RunWorkerCompletedEventArgs e)
        {
            // On cancel or a null result, the page only leaves the loading state and the controls
            // keep their designer state.
            if (e.Cancelled || e.Result == null)
            {
                SetInit(true);
                return;
            }
          
            if (e.Result is BucketVersioningInfo)
            {
                mInfo = (BucketVersioningInfo) e.Result;

                // Only the Enabled status counts as on, so any other status leaves the box
                // unchecked.
                bool versioning = mInfo.Status == BucketVersioningInfo.BucketVersioningInfoStatus.Enabled;

                VersioningCheckBox.Enabled = true;
                VersioningCheckBox.Checked = versioning;
                
                captionLabel.Enabled = true;
                SetMFA.Enabled = true;

                MfaCheckBox.Checked = mInfo.MfaEnabled;
                UpdateMfaState();
            }
            else if (e.Result is Exception)
            {
                ErrorForm.ShowError(
                    this,
                    Resources.strUnableReadVersioningOptions,
                    (Exception) e.Result);
            }
            // Every path that does not return early reaches this line, so the page leaves the
            // loading state after both success and error.
            SetInit(true);
        }

        /// <summary>
        /// Allows editing the MFA box only when the storage settings are S3Settings with UseMFA
        /// set; for other settings, Enabled is left unchanged.
        /// </summary>
        void UpdateMfaState()
        {
            var s =
                mItem.GetStorage() as S3Settings;

            if (s != null)
            {
                MfaCheckBox.Enabled = s.UseMFA;
            }
        }

        /// <summary>
        /// Before a successful load this defers to the base class. After one, it is true when
        /// either box differs from the baseline. For example, with a baseline of Enabled and MFA
        /// off, unchecking versioning makes it true.
        /// </summary>
        public override bool IsChanged
        {
            get
            {
                if (mInfo == null)
                {
                    return base.IsChanged;
                }

                return (mInfo.Status == BucketVersioningInfo.BucketVersioningInfoStatus.Enabled) !=
                    VersioningCheckBox.Checked || mInfo.MfaEnabled != MfaCheckBox.Checked;
            }
        }

        public override void MarkChanged(bool value)
        {
            base.MarkChanged(value);
        }

        public override bool Apply()
        {
            try
            {
                if (mItem != null)
                {
                    string mfaCode = null;

                    bool mfa = false;

                    mfa = MfaCheckBox.Checked;

                    // A code is requested only when the MFA flag changes against the baseline.
                    // Cancelling the dialog or leaving the code empty returns false and saves
                    // nothing. With no baseline, no code is requested.
                    if (mInfo != null && mInfo.MfaEnabled != mfa)
                    {
                        using (var form = new SpecifyMFA())
                            mfaCode = form.ShowDialog(this) == DialogResult.OK ? form.Code : null;


                        if (string.IsNullOrEmpty(mfaCode))
                        {
                            return false;
                        }
                    }

                    mItem.SetVersioning(VersioningCheckBox.Checked, mfa,
                        mfaCode);

                    // The new baseline matches the boxes, so IsChanged turns false until the next
                    // edit.
                    mInfo = new BucketVersioningInfo(VersioningCheckBox.Checked, mfa);
                }
                MarkChanged(false);
                return true;
            }
            catch (Exception e)
            {
                // On failure the baseline and the changed mark are kept, so the user can try
                // again.
                ErrorForm.ShowError(this, Resources.strUnableSaveVersioningOptions, e);

                return false;
            }
        }


        void LearnMFALinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // Opens the page through the shell; a failure is only logged.
                Process.Start(OptionsFactory.BuyPage);
            }
            catch (Exception ex)
            {
                ErrorLogger.Error(StringTable.CachedString141(), ex);
            }
        }

        void SetMFALinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The dialog is pre-filled with the stored MFA serial number. On OK the trimmed value
            // is stored, the settings are saved, and the MFA box state is refreshed.
            if (mItem.GetStorage() != null)
            {
                var form = new SpecifyMFA();

                form.Code = ((S3Settings) mItem.GetStorage()).MFASerialNumber;

                if(form.ShowDialog(this)==DialogResult.OK)
                {
                    ((S3Settings)mItem.GetStorage()).MFASerialNumber = form.Code.Trim();
                    OptionsFactory.Factory.SaveSettings(false);

                    UpdateMfaState();
                }
            }
        }


        /// <summary>
        /// Both check boxes share this handler. Changes made while the page is still loading set
        /// Checked in code, and they do not mark the page changed.
        /// </summary>
        void CheckedChanged(object sender, EventArgs e)
        {
            if (IsInit)
            {
                OnChanged();
            }
        }
#endregion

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
            var resources = new ComponentResourceManager(typeof(BucketVersioningOptions));
            VersioningCheckBox = new CheckBox();
            LearnMFA = new LinkLabel();
            SetMFA = new LinkLabel();
            captionLabel = new Label();
            MfaCheckBox = new CheckBox();
            ((ISupportInitialize) optionIcon).BeginInit();
            SuspendLayout();
            resources.ApplyResources(titleLabel, StringTable.CachedString121());
            resources.ApplyResources(headerLabel, StringTable.CachedString120());
            resources.ApplyResources(VersioningCheckBox, StringTable.CachedString1887());
            VersioningCheckBox.Name = StringTable.CachedString1887();
            VersioningCheckBox.UseVisualStyleBackColor = true;
            VersioningCheckBox.CheckedChanged += new EventHandler(CheckedChanged);
            resources.ApplyResources(LearnMFA, StringTable.CachedString145());
            LearnMFA.Name = StringTable.CachedString145();
            LearnMFA.TabStop = true;
            LearnMFA.UseCompatibleTextRendering = true;
            LearnMFA.LinkClicked += new LinkLabelLinkClickedEventHandler(LearnMFALinkClicked);
            resources.ApplyResources(SetMFA, StringTable.CachedString1888());
            SetMFA.Name = StringTable.CachedString1888();
            SetMFA.TabStop = true;
            SetMFA.UseCompatibleTextRendering = true;
            SetMFA.LinkClicked += new LinkLabelLinkClickedEventHandler(SetMFALinkClicked);
            resources.ApplyResources(captionLabel, StringTable.CachedString591());
            captionLabel.Name = StringTable.CachedString591();
            resources.ApplyResources(MfaCheckBox, StringTable.CachedString1889());
            MfaCheckBox.Name = StringTable.CachedString1889();
            MfaCheckBox.UseVisualStyleBackColor = true;
            MfaCheckBox.CheckedChanged += new EventHandler(CheckedChanged);
            AutoScaleMode = AutoScaleMode.Inherit;
            Controls.Add(LearnMFA);
            Controls.Add(SetMFA);
            Controls.Add(captionLabel);
            Controls.Add(MfaCheckBox);
            Controls.Add(VersioningCheckBox);
            resources.ApplyResources(this, StringTable.CachedString34());
            Name = StringTable.CachedString1890();
            Controls.SetChildIndex(VersioningCheckBox, 0);
            Controls.SetChildIndex(optionIcon, 0);
            Controls.SetChildIndex(headerLabel, 0);
            Controls.SetChildIndex(titleLabel, 0);
            Controls.SetChildIndex(MfaCheckBox, 0);
            Controls.SetChildIndex(captionLabel, 0);
            Controls.SetChildIndex(SetMFA, 0);
            Controls.SetChildIndex(LearnMFA, 0);
            ((ISupportInitialize) optionIcon).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}

/*
 * Lets the user pick an account with Glacier settings and then one of its regions, and shows that
 * region's retrieval policy in a GlacierSmartRestore editor. Each policy is fetched on a
 * BackgroundWorker, and the editor is cached in _controls under its account/region key, so going
 * back to a pair reuses the editor without fetching again. Clicking OK cancels the close, collects
 * every changed editor into request batches and saves them on a second worker; when that save
 * succeeds, the form closes again. _backgroundWorker and _currentOperation are shared by both
 * paths: the fetch completion handler ignores any worker that is no longer the latest one.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics.CodeAnalysis;
using TorbeRo.Shared.Dialogs;
using TorbeRo.Explorer.Console.Controls.Options;
using TorbeRo.Client.Options;
using TorbeRo.Explorer.Console.Options;
using TorbeRo.S3Client.Glacier.Jobs.Retrieving;
using TorbeRo.Base;
using TorbeRo.S3Client.Options;
using TorbeRo.S3Client.Glacier;

namespace TorbeRo.Explorer.Console.Dialogs
{
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    public class GlacierRetrievalPolicies : BaseDialog
    {
        /// <summary>
        /// Entry in comboBoxRegions. It pairs a policy with the strategy it came from and displays
        /// the name that this strategy's GetRegions map holds for the policy.
        /// </summary>
        private class PolicyItem2
        {
            public PolicyItem2(RetrievalPolicy policy, RetrievalStrategy strategy)
            {
                this.Policy = policy;
                this.Strategy = strategy;
            }

            public RetrievalPolicy Policy
            {
                get;
                private set;
            }

            public RetrievalStrategy Strategy
            {
                get;
                private set;
            }

            public override string ToString()
            {
                return Strategy.GetRegions()[this.Policy].GetDisplayName();
            }
        }

        /// <summary>
        /// Argument for the fetch worker: the account/region key to fetch and the token of the
        /// operation that started it.
        /// </summary>
        private class RetrievalJob
        {
            public RetrievalJob(PolicyKey key, AclOptions token)
            {
                this.Key = key;
                this.Token = token;
            }

            public PolicyKey Key
            {
                get;
                private set;
            }

            public AclOptions Token
            {
                get;
                private set;
            }
        }

        /// <summary>
        /// Argument for the save worker: the changed batches keyed by account/region, plus the
        /// selected strategy and the operation token.
        /// </summary>
        private class SaveJob
        {
            public SaveJob(Dictionary<PolicyKey, RestoreRequestBatch> entries, RetrievalStrategy strategy, AclOptions token)
            {
                this.Entries = entries;
                this.Strategy = strategy;
                this.Token = token;
            }

            public AclOptions Token
            {
                get;
                private set;
            }

            public Dictionary<PolicyKey, RestoreRequestBatch> Entries
            {
                get;
                private set;
            }

            public RetrievalStrategy Strategy
            {
                get;
                private set;
            }
        }

        /// <summary>
        /// Key for _controls and for the save entries. Two keys are equal only when they hold the
        /// very same strategy instance (compared by reference) and equal policies.
        /// </summary>
        private class PolicyKey
        {
            public PolicyKey(RetrievalStrategy strategy, RetrievalPolicy policy)
            {
                this.Strategy = strategy;
                this.Policy = policy;
            }

            public RetrievalStrategy Strategy
            {
                get;
                private set;
            }

            public RetrievalPolicy Policy
            {
                get;
                private set;
            }

            /// <summary>
            /// Both operands are dereferenced, so neither may be null; Equals filters out null
            /// before it calls this operator.
            /// </summary>
            public static bool operator ==(PolicyKey left, PolicyKey right)
            {
                return object.ReferenceEquals(left.Strategy, right.Strategy) && left.Policy == right.Policy;
            }

            public static bool operator !=(PolicyKey left, PolicyKey right)
            {
                return !object.ReferenceEquals(left.Strategy, right.Strategy) || !(left.Policy == right.Policy);
            }

            public override bool Equals(object obj)
            {
                PolicyKey other = obj as PolicyKey;
                if (object.ReferenceEquals(other, null))
                {
                    return false;
                }
                return this == other;
            }

            /// <summary>
            /// XORs the hashes of the same two parts that == compares.
            /// </summary>
            public override int GetHashCode()
            {
                return Strategy.GetHashCode() ^ Policy.GetHashCode();
            }
        }

        /// <summary>
        /// Token of the running fetch or save. Starting a new fetch cancels the previous token if
        /// it is still set, and fetch completion sets it back to null.
        /// </summary>
        private RetrievalTask _currentOperation;
        /// <summary>
        /// The most recently started worker. The fetch completion handler drops results whose
        /// sender is not this worker, and the cached-editor path sets it to null so that any fetch
        /// still running is discarded.
        /// </summary>
        private BackgroundWorker _backgroundWorker;
        private IContainer components;
        private Label lblAccount;
        private Label lblRegion;
        protected NoWheelImageComboBox StrategyList;
        private ComboBox comboBoxRegions;
        private ProgressBar progressBar1;
        private Panel panel1;
        /// <summary>
        /// Cleared while PopulateList refills StrategyList, so SelectedIndexChanged does not
        /// rebuild the regions during the fill; PopulateList calls PopulateRegions once itself
        /// afterwards.
        /// </summary>
        private bool _loadEventEnabled = true;
        /// <summary>
        /// Editors kept for the dialog's lifetime. Revisiting a pair therefore skips the fetch and
        /// keeps unsaved edits, and the OK path reads every editor here for changes.
        /// </summary>
        private Dictionary<PolicyKey, GlacierSmartRestore> _controls = new Dictionary<PolicyKey, GlacierSmartRestore>();

        /// <summary>
        /// The image list is set before the fill because each added item carries an index into that
        /// same small image list.
        /// </summary>
        public GlacierRetrievalPolicies()
        {
            InitializeComponent();
            StrategyList.Images = CloudImageCatalog.GetSmallImageList();
            PopulateList();
        }

        /// <summary>
        /// Adds each factory account whose settings are GlacierSettings and whose cloud type is not
        /// Local. Its image is the one keyed by the cloud type's name; IndexOfKey gives -1 when
        /// there is no such key. The method then selects the first account and fills the regions.
        /// </summary>
        private void PopulateList()
        {
            _loadEventEnabled = false;
            try
            {
                StrategyList.Items.Clear();
                foreach (CloudAccount account in OptionsFactory.Factory.Instances)
                {
                    if (account.GetSettings() != null && account.GetSettings() is GlacierSettings && account.GetSettings().CloudType != CloudType.Local)
                    {
                        StrategyList.AddItem(account, CloudImageCatalog.GetSmallImageList().Images.IndexOfKey(account.GetSettings().CloudType.ToString()));
                    }
                }
                if (StrategyList.Items.Count > 0)
                {
                    StrategyList.SelectedIndex = 0;
                }
            }
            finally
            {
                _loadEventEnabled = true;
            }
            PopulateRegions();
        }

        /// <summary>
        /// Rebuilds the region list for the selected item; with no selection the list stays empty
        /// and disabled. Setting SelectedIndex to 0 after Clear raises
        /// comboBoxRegions_SelectedIndexChanged, which starts loading that region.
        /// </summary>
        private void PopulateRegions()
        {
            var strategy = StrategyList.SelectedItem as RetrievalStrategy;
            comboBoxRegions.Items.Clear();
            comboBoxRegions.Enabled = strategy != null;
            if (strategy != null)
            {
                foreach (RetrievalPolicy policy in strategy.GetRegions().Keys)
                {
                    comboBoxRegions.Items.Add(new PolicyItem2(policy, strategy));
                }
            }
            if (comboBoxRegions.Items.Count > 0)
            {
                comboBoxRegions.SelectedIndex = 0;
            }
        }

        void StrategyList_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!_loadEventEnabled)
            {
                return;
            }
            PopulateRegions();
        }

        /// <summary>
        /// FreeTier and BytesPerHour map to the values of the same name; any other value becomes
        /// None.
        /// </summary>
        private static GlacierRetrievalRateLimits ConvertRetrievalSetting(GlacierRetrievalStrategy strategy)
        {
            if (strategy == GlacierRetrievalStrategy.FreeTier)
            {
                return GlacierRetrievalRateLimits.FreeTier;
            }
            if (strategy == GlacierRetrievalStrategy.BytesPerHour)
            {
                return GlacierRetrievalRateLimits.BytesPerHour;
            }
            return GlacierRetrievalRateLimits.None;
        }

        /// <summary>
        /// Inverse of the overload above: FreeTier, BytesPerHour and None round-trip, and any other
        /// value becomes None.
        /// </summary>
        private static GlacierRetrievalStrategy ConvertRetrievalSetting(GlacierRetrievalRateLimits limits)
        {
            if (limits == GlacierRetrievalRateLimits.FreeTier)
            {
                return GlacierRetrievalStrategy.FreeTier;
            }
            if (limits == GlacierRetrievalRateLimits.BytesPerHour)
            {
                return GlacierRetrievalStrategy.BytesPerHour;
            }
            return GlacierRetrievalStrategy.None;
        }

        /// <summary>
        /// Needs a selected region: a null SelectedItem casts to null, and the .Policy access then
        /// throws.
        /// </summary>
        private RetrievalPolicy GetSelectedPolicy()
        {
            return ((PolicyItem2)comboBoxRegions.SelectedItem).Policy;
        }

        private RetrievalStrategy GetSelectedStrategy()
        {
            return (RetrievalStrategy)StrategyList.SelectedItem;
        }

        private void comboBoxRegions_SelectedIndexChanged(object sender, EventArgs e)
        {
            LoadRegion();
        }

        /// <summary>
        /// With a cached editor, the method swaps it into panel1 and clears the busy state.
        /// Otherwise it cancels any token still set, creates a new token and worker for this key,
        /// and disables the panel and OK until the worker completes.
        /// </summary>
        private void LoadRegion()
        {
            var key = new PolicyKey(this.GetSelectedStrategy(), this.GetSelectedPolicy());
            Control control;
            if (this._controls.ContainsKey(key))
            {
                control = this._controls[key];
                panel1.Controls.Add(control);
                control.Dock = DockStyle.Fill;
                // panel1 holds one editor: the new one is appended, and the previous one, at index
                // 0, is removed.
                if (panel1.Controls.Count > 1)
                {
                    panel1.Controls.RemoveAt(0);
                }
                // With the worker field set to null, a fetch still running finishes with a sender
                // that no longer matches, and its result is dropped.
                this._backgroundWorker = null;
                this.Running(false);
                return;
            }
            this.Running(true);
            if (this._currentOperation != null)
            {
                ((ICancellable)this._currentOperation).Cancel();
            }
            this._currentOperation = new RetrievalTask();
            var b = new RetrievalJob(key, this._currentOperation);
            this._backgroundWorker = new BackgroundWorker();
            this._backgroundWorker.DoWork += BackgroundWorker_RetrieveBucketRetrievalProfiles_DoWork;
            this._backgroundWorker.RunWorkerCompleted += BackgroundWorker_RetrieveBucketRetrievalProfiles_RunWorkerCompleted;
            this._backgroundWorker.RunWorkerAsync(b);
        }

        /// <summary>
        /// Runs off the UI thread. It fetches the policy for the key through the key's own
        /// strategy, passing the token, and hands the batch to the completion handler as e.Result.
        /// </summary>
        private void BackgroundWorker_RetrieveBucketRetrievalProfiles_DoWork(object sender, DoWorkEventArgs e)
        {
            var data = (RetrievalJob)e.Argument;
            e.Result = data.Key.Strategy.GetPolicyService().GetPolicy(data.Key.Policy, data.Token);
            if (data.Token != null)
            {
                var cancelled = data.Token.Cancelled;
            }
        }

        /// <summary>
        /// Busy state for a fetch. Only the panel and OK are locked; both lists stay usable, so
        /// choosing another region starts a new LoadRegion.
        /// </summary>
        private void Running(bool value)
        {
            panel1.Enabled = !value;
            progressBar1.Visible = value;
            btnOK.Enabled = !value;
        }

        /// <summary>
        /// If an error occurs, it is rethrown on the UI thread after the finally block has already
        /// cleared the token and the busy state.
        /// </summary>
        private void BackgroundWorker_RetrieveBucketRetrievalProfiles_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (sender != this._backgroundWorker)
            {
                return;
            }
            try
            {
                if (e.Error != null)
                {
                    throw e.Error;
                }
                // A cancelled token means this result is discarded and no editor is created.
                if (this._currentOperation != null && ((ICancellable)this._currentOperation).Cancelled)
                {
                    return;
                }
                var control = new GlacierSmartRestore();
                control.Account = this.GetSelectedStrategy();
                control.Dock = DockStyle.Fill;
                var key = new PolicyKey(this.GetSelectedStrategy(), this.GetSelectedPolicy());
                this._controls[key] = control;
                panel1.Controls.Add(control);
                control.Dock = DockStyle.Fill;
                if (panel1.Controls.Count > 1)
                {
                    panel1.Controls.RemoveAt(0);
                }
                // Only the first request of the returned batch is read.
                RestoreRequest request = ((RestoreRequestBatch)e.Result).GetRequests()[0];
                control.SetRateLimit(ConvertRetrievalSetting(request.GetStrategy()));
                // Bytes per hour become MB per hour: for example, 1,073,741,824 bytes / 1024 /
                // 1024 = 1024.
                control.SetMbPerHour(request.GetBytesPerHour() / 1024d / 1024d);
                control.IsLoaded = true;
            }
            finally
            {
                // Cleared on success, error or cancellation alike, so the next LoadRegion has no
                // token to cancel.
                this._currentOperation = null;
                this.Running(false);
            }
        }

        /// <summary>
        /// Busy state for the save. It also locks both lists, so the selection cannot change while
        /// the save runs.
        /// </summary>
        private void Running2(bool value)
        {
            panel1.Enabled = !value;
            progressBar1.Visible = value;
            btnOK.Enabled = !value;
            StrategyList.Enabled = !value;
            comboBoxRegions.Enabled = !value;
        }

        /// <summary>
        /// Runs only for DialogResult OK. The save's completion calls Close again; by then
        /// DialogResult is None, so this handler returns at once and the form closes.
        /// </summary>
        private void GlacierRetrievalPolicies_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (this.DialogResult != DialogResult.OK)
            {
                return;
            }
            this.Running2(true);
            var entries = new Dictionary<PolicyKey, RestoreRequestBatch>();
            foreach (var i in this._controls)
            {
                if (i.Value.IsChanged)
                {
                    var request = new RestoreRequest();
                    // MB back to bytes, floored: 0.0001 MB gives 104.8576, which floors to 104.
                    request.SetBytesPerHour((long)System.Math.Floor(i.Value.GetMbPerHour() * 1024d * 1024d));
                    request.SetStrategy(ConvertRetrievalSetting(i.Value.GetRateLimit()));
                    var batch = new RestoreRequestBatch();
                    batch.GetRequests().Add(request);
                    entries.Add(i.Key, batch);
                }
            }
            this._backgroundWorker = new BackgroundWorker();
            this._backgroundWorker.DoWork += BackgroundWorker_BucketRetrievalProfilesSet_DoWork;
            this._backgroundWorker.RunWorkerCompleted += BackgroundWorker_BucketRetrievalProfilesSet_RunWorkerCompleted;
            this._currentOperation = new RetrievalTask();
            // The strategy passed is the currently selected account. DoWork sends each entry
            // through the account stored in its key.
            var b = new SaveJob(entries, this.GetSelectedStrategy(), this._currentOperation);
            this._backgroundWorker.RunWorkerAsync(b);
            // Keeps the dialog open while the save worker runs.
            e.Cancel = true;
            // Windows forgets a cancelled close's result; Mono keeps it, and the close after the
            // save would save again.
            this.DialogResult = DialogResult.None;
        }

        /// <summary>
        /// Saves each batch through its key's strategy and policy, one after another, with no
        /// token. The first exception ends the loop and reaches the completion handler as e.Error;
        /// entries saved before it stay saved.
        /// </summary>
        private void BackgroundWorker_BucketRetrievalProfilesSet_DoWork(object sender, DoWorkEventArgs e)
        {
            var data = (SaveJob)e.Argument;
            foreach (var p in data.Entries)
            {
                p.Key.Strategy.GetPolicyService().SetPolicy(p.Key.Policy, p.Value, (AclOptions)null);
            }
        }

        /// <summary>
        /// On error, the busy state is cleared and the error is rethrown with the dialog left open;
        /// on success, the dialog closes.
        /// </summary>
        private void BackgroundWorker_BucketRetrievalProfilesSet_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                if (e.Error != null)
                {
                    throw e.Error;
                }
            }
            finally
            {
                Running2(false);
                if (e.Error == null)
                {
                    this.Close();
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout and texts come from the resource file. The handlers for both lists and for
        /// FormClosing are attached here, which is why the constructor runs this before
        /// PopulateList.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(GlacierRetrievalPolicies));
            this.lblAccount = new Label();
            this.lblRegion = new Label();
            this.StrategyList = new NoWheelImageComboBox();
            this.comboBoxRegions = new ComboBox();
            this.progressBar1 = new ProgressBar();
            this.panel1 = new Panel();
            this.SuspendLayout();
            resources.ApplyResources(this.btnCancel, TextData.StringTable.CachedString162());
            resources.ApplyResources(this.btnOK, TextData.StringTable.CachedString163());
            resources.ApplyResources(this.bottomLine, TextData.StringTable.CachedString164());
            resources.ApplyResources(this.lblAccount, TextData.StringTable.Ea());
            this.lblAccount.Name = TextData.StringTable.Ea();
            resources.ApplyResources(this.lblRegion, TextData.StringTable.EB());
            this.lblRegion.Name = TextData.StringTable.EB();
            this.StrategyList.DrawMode = DrawMode.OwnerDrawFixed;
            this.StrategyList.DropDownStyle = ComboBoxStyle.DropDownList;
            this.StrategyList.FormattingEnabled = true;
            resources.ApplyResources(this.StrategyList, TextData.StringTable.CachedString13());
            this.StrategyList.Name = TextData.StringTable.CachedString13();
            this.StrategyList.SelectedIndexChanged += new EventHandler(this.StrategyList_SelectedIndexChanged);
            this.comboBoxRegions.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxRegions.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxRegions, TextData.StringTable.Eb());
            this.comboBoxRegions.Name = TextData.StringTable.Eb();
            this.comboBoxRegions.SelectedIndexChanged += new EventHandler(this.comboBoxRegions_SelectedIndexChanged);
            resources.ApplyResources(this.progressBar1, TextData.StringTable.EC());
            this.progressBar1.Name = TextData.StringTable.EC();
            this.progressBar1.Style = ProgressBarStyle.Marquee;
            resources.ApplyResources(this.panel1, TextData.StringTable.Ec());
            this.panel1.Name = TextData.StringTable.Ec();
            resources.ApplyResources(this, TextData.StringTable.CachedString34());
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.comboBoxRegions);
            this.Controls.Add(this.StrategyList);
            this.Controls.Add(this.lblRegion);
            this.Controls.Add(this.lblAccount);
            this.Name = TextData.StringTable.ED();
            this.FormClosing += new FormClosingEventHandler(this.GlacierRetrievalPolicies_FormClosing);
            this.Controls.SetChildIndex(this.lblAccount, 0);
            this.Controls.SetChildIndex(this.lblRegion, 0);
            this.Controls.SetChildIndex(this.StrategyList, 0);
            this.Controls.SetChildIndex(this.comboBoxRegions, 0);
            this.Controls.SetChildIndex(this.progressBar1, 0);
            this.Controls.SetChildIndex(this.panel1, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}

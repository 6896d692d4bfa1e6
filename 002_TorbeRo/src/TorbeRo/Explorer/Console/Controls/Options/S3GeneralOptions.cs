/*
 * Shows the properties of one storage item in a PropertyGrid and writes edits back. PreInit shows
 * an empty wrapper, then the background worker builds an IOBaseWrapper for the item chosen with
 * SetSelectedItem, and WorkerCompleted puts it in the grid and listens for its refresh event. A
 * single PostponedOperationsManager is shared by both wrappers, and its completion, like a wrapper
 * refresh, redraws the grid on the UI thread. Apply and IsChanged go to the loaded wrapper, and
 * Save detaches from and cancels it.
 */
using System;
using System.Windows.Forms;
using TorbeRo.Explorer.Console.Wrappers;
using System.ComponentModel;
using TorbeRo.Explorer.Console.Properties;
using TorbeRo.Shared.Controls;
using TorbeRo.Shared.Dialogs;
using TextData;


namespace TorbeRo.Explorer.Console.Controls.Options
{
    public class S3GeneralOptions : BaseOptions
    {
        #region
        StorageItem _entry;
        IOBaseWrapper _wrapper;
        /// <summary>
        /// Created once per page and passed to every wrapper, so operations queued by either one
        /// report completion here.
        /// </summary>
        PostponedOperationsManager _manager;
        private IContainer components;
        private PropertyGrid _pgProps;

        public S3GeneralOptions() : base()
        {
            InitializeComponent();

            _manager = new PostponedOperationsManager();
            _manager.OperationComplete += _manager_OperationComplete;
        }

        void _manager_OperationComplete(object sender, EventArgs e)
        {
            RefreshOptions();
        }

        public void SetSelectedItem(StorageItem entry)
        {
            // Must be called before the worker runs, because WorkerDoWork builds its wrapper from
            // this item.
            _entry = entry;
        }


        public override void PreInit()
        {
            _pgProps.SelectedObject = IOBaseWrapper.Empty(_manager);
        }

        public override void WorkerDoWork(object sender, DoWorkEventArgs e)
        {
            // An exception thrown here reaches WorkerCompleted through e.Error.
            e.Result = IOBaseWrapper.GetInstance(_entry, _manager);

            BackgroundWorker worker = (BackgroundWorker)sender;
            if (worker.CancellationPending)
                e.Cancel = true;
        }

        public override void WorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Cancelled)
                return;

            if (e.Error != null)
                ErrorLogger.Error6(Resources.strCBE, e.Error);

            else if (e.Result is IOBaseWrapper)
            {
                _pgProps.SelectedObject = e.Result;
                _wrapper = (IOBaseWrapper)e.Result;
                _wrapper.OnRefresh += new EventHandler(wrapper_OnRefresh);
            }

            SetInit(true);
        }

        void wrapper_OnRefresh(object sender, EventArgs e)
        {
            RefreshOptions();
        }

        private void RefreshOptions()
        {
            // Refresh events can arrive on another thread, so the redraw is marshalled
            // synchronously onto the UI thread.
            if (this.InvokeRequired)
                this.Invoke(new MethodInvoker(ReRefreshOptions));
            else
                ReRefreshOptions();
        }

        private void ReRefreshOptions()
        {
            _pgProps.Refresh();
        }

        public override bool IsChanged
        {
            // Stays false until a wrapper has been loaded.
            get { return _wrapper != null && _wrapper.IsChanged; }
        }

        /// <summary>
        /// Stores what was changed in the grid.
        /// </summary>
        public override bool Apply()
        {
            try
            {
                // With no loaded wrapper there is nothing to store and the call still succeeds.
                if (_wrapper != null)
                    _wrapper.Apply();
                return true;
            }
            catch (Exception ex)
            {
                // The error is shown to the user, and false reports the failure instead of
                // throwing.
                ErrorForm.ShowError(this, Resources.strOperationCompleteWithErrors, ex);
                return false;
            }
        }

        public override void Save()
        {
            if (_wrapper != null)
            {
                // Unsubscribing before Cancel stops any refresh from redrawing the grid while the
                // page is closing.
                _wrapper.OnRefresh -= wrapper_OnRefresh;
                _wrapper.Cancel();
            }
            base.Save();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(S3GeneralOptions));
            _pgProps = new PropertyGrid();
            ((ISupportInitialize)optionIcon).BeginInit();
            this.SuspendLayout();
            resources.ApplyResources(titleLabel, AppStrings.StringTable.CachedString121());
            resources.ApplyResources(headerLabel, AppStrings.StringTable.CachedString120());
            resources.ApplyResources(_pgProps, AppStrings.StringTable.US());
            _pgProps.Name = AppStrings.StringTable.US();
            _pgProps.PropertySort = PropertySort.Categorized;
            _pgProps.ToolbarVisible = false;
            this.AutoScaleMode = AutoScaleMode.Inherit;
            this.Controls.Add(_pgProps);
            this.Name = AppStrings.StringTable.Zt();
            resources.ApplyResources(this, AppStrings.StringTable.CachedString34());
            this.Controls.SetChildIndex(_pgProps, 0);
            this.Controls.SetChildIndex(optionIcon, 0);
            this.Controls.SetChildIndex(headerLabel, 0);
            this.Controls.SetChildIndex(titleLabel, 0);
            ((ISupportInitialize)optionIcon).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}

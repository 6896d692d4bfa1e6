/*
 * Wizard step that lists the buckets of the current account as checkable items. Setting Account
 * only marks a reload; the load starts when the step is selected and runs on a BackgroundWorker
 * that fetches buckets off the UI thread. Results from a cancelled or replaced worker are ignored.
 * Checked items become CheckedBuckets for the policy, and check changes raise the step's change
 * notification, except during bulk select or unselect.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using TorbeRo.Explorer.Console.Wizard.Base;
using System.ComponentModel;
using TorbeRo.Explorer.Console.Properties;
using System.Windows.Forms;
using TextData;

namespace TorbeRo.Explorer.Console.Wizard.Policy
{
    /// <summary>
    /// select buckets
    /// </summary>
    public class SelectBuckets : WizardStep
    {
        /// <summary>
        /// account
        /// </summary>
        private CloudSession _owner;

        /// <summary>
        /// indicates that account changed
        /// </summary>
        private bool _pathChanged;

        /// <summary>
        /// background worker
        /// </summary>
        private BackgroundWorker _worker;

        /// <summary>
        /// indicates that select all was pressed
        /// </summary>
        private bool _selectAll;

        private IContainer components;
        private ListView _list;
        private Button _selectAllButton;
        private Button _unselectAllButton;
        private ImageList _smallImages;
        private ColumnHeader _colHeader;
        private ImageList _stateImages;

        /// <summary>
        /// worker object
        /// </summary>
        protected BackgroundWorker LoadWorker
        {
            get
            {
                // Created on first use; Selected sets the field to null to force a new worker for
                // the next load.
                if (_worker == null)
                {
                    _worker = new BackgroundWorker();
                    _worker.WorkerSupportsCancellation = true;
                    // The static handler reads the session from the worker argument rather than
                    // from instance state.
                    _worker.DoWork += SelectBuckets.RetrieveBuckets;
                    _worker.RunWorkerCompleted += WorkerCompleted;
                }

                return _worker;
            }
        }

        /// <summary>
        /// account
        /// </summary>
        [DefaultValue(null)]
        [Localizable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public CloudSession Account
        {
            set
            {
                // Only a different session marks a reload, so passing the same session again keeps
                // the loaded list and its checks.
                if (this._owner != value)
                {
                    this._owner = value;
                    _pathChanged = true;
                }
            }
        }

        /// <summary>
        /// checked buckets
        /// </summary>
        [Localizable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public List<Bucket> CheckedBuckets
        {
            get
            {
                // Built fresh on each read from the checked rows; an empty list when nothing is
                // checked or the list still shows the loading row.
                List<Bucket> buckets = new List<Bucket>();

                foreach (ListViewItem item in _list.Items)
                {
                    if (item.Checked)
                    {
                        // Each bucket row keeps its Bucket in Tag, set in WorkerCompleted.
                        buckets.Add((Bucket)item.Tag);
                    }
                }

                return buckets;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        [Localizable(false)]
        public override bool HasCheckedItems
        {
            get
            {

                // Stops at the first checked row; false for an empty list.
                foreach (ListViewItem item in _list.Items)
                {
                    if (item.Checked)
                    {
                        return true;
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// constructor
        /// </summary>
        public SelectBuckets()
            : base()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// indicates that data ready
        /// </summary>
        public override void Selected()
        {
            base.Selected();

            // The flag is cleared before loading, so selecting the step again without an account
            // change does not reload.
            if (this._pathChanged)
            {
                _pathChanged = false;

                // Cancelling an earlier load lets its result be dropped in WorkerCompleted.
                // A fresh worker is then used, so RunWorkerAsync just below does not wait on it.
                if (LoadWorker.IsBusy)
                {
                    LoadWorker.CancelAsync();
                    _worker = null;
                }

                _list.Items.Clear();
                // Checkboxes are hidden while the single placeholder row, with image 1, is shown,
                // so it cannot be checked.
                _list.CheckBoxes = false;
                _list.Items.Add(new ListViewItem(new string[]{Resources.strRetrievingData}, 1));

                // The session is passed as the worker argument and read in RetrieveBuckets.
                LoadWorker.RunWorkerAsync(_owner);
            }
        }

        /// <summary>
        /// resize listview column
        /// </summary>
        private void UpdateColumns()
        {
            // Column width = list width minus both 3D borders minus the scrollbar width when one
            // shows; for example, 300 - 2*2 - 17 = 279.
            _colHeader.Width = _list.Width - SystemInformation.Border3DSize.Width * 2 - (ControlHelper.IsVerticalScrollBarVisible(_list) ? SystemInformation.VerticalScrollBarWidth : 0);
        }

        /// <summary>
        /// update listview
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void WorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Results from a cancelled or replaced load are dropped, so buckets from an older
            // account are not shown.
            if (e.Cancelled || sender != _worker)
            {
                return;
            }

            // error. show it
            if ((e.Result is Exception))
            {
                // Load failures arrive as an exception object in Result, not as e.Error, because
                // RetrieveBuckets catches them.
                TorbeRo.Shared.Dialogs.ErrorForm.ShowError(this, Resources.strOperationCompleteWithErrors, (Exception)e.Result);
                return;
            }

            // update list
            Bucket[] buckets = (Bucket[])e.Result;
            // The list is redrawn once: the placeholder is replaced and checkboxes return.
            this._list.BeginUpdate();
            this._list.Items.Clear();

            this._list.CheckBoxes = true;
            foreach (Bucket bucket in buckets)
            {
                ListViewItem item = new ListViewItem(new string[] { bucket.Name }, 0);
                // The Bucket object is kept on the row for CheckedBuckets.
                item.Tag = bucket;
                this._list.Items.Add(item);
            }


            this._list.EndUpdate();

            // Column width is recalculated after filling, because the row count decides whether
            // the scrollbar appears.
            this.UpdateColumns();

        }

        /// <summary>
        /// retrive buckets
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private static void RetrieveBuckets(object sender, DoWorkEventArgs e)
        {
            // The worker is taken from sender so this static handler can check for cancellation.
            BackgroundWorker worker = (BackgroundWorker)sender;
            CloudSession owner = (CloudSession)e.Argument;

            // retrieve data
            try
            {
                // Buckets are fetched in full into an array; any exception is stored as the result
                // instead of propagating.
                e.Result = owner.ConnectedBucket.GetItems().Cast<Bucket>().ToArray();
            }
            catch (Exception ex)
            {
                e.Result = ex;
            }

            // if cancelled, tell it to parent
            if (worker.CancellationPending)
            {
                // Cancellation is checked only after the fetch; setting Cancel makes
                // WorkerCompleted return before it reads Result.
                e.Cancel = true;
                return;
            }

        }

        private void ListItemChecked(object sender, ItemCheckedEventArgs e)
        {
            // During bulk checking, each item's change is ignored; the click handler raises one
            // notification at the end.
            if (!_selectAll)
            {
                OnStepChanged();
            }
        }

        /// <summary>
        /// check all
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SelectAllClick(object sender, EventArgs e)
        {
            // The flag suppresses the ItemChecked notification raised for every row, so a list of
            // N buckets gives one change notification instead of N.
            _selectAll = true;
            foreach (ListViewItem item in this._list.Items)
            {
                item.Checked = true;
            }
            _selectAll = false;
            // One notification after all rows are checked.
            OnStepChanged();
        }

        /// <summary>
        /// uncheck all
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UnselectAllClick(object sender, EventArgs e)
        {
            // Same suppression as SelectAllClick, clearing every checkbox instead.
            _selectAll = true;
            foreach (ListViewItem item in this._list.Items)
            {
                item.Checked = false;
            }
            _selectAll = false;
            OnStepChanged();
        }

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
            components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(SelectBuckets));
            _list = new ListView();
            _colHeader = new ColumnHeader();
            _smallImages = new ImageList(components);
            _stateImages = new ImageList(components);
            _selectAllButton = new Button();
            _unselectAllButton = new Button();
            this.SuspendLayout();
            //
            // _list
            //
            resources.ApplyResources(_list, StringTable.BucketListName());
            _list.CheckBoxes = true;
            _list.Columns.AddRange(new ColumnHeader[] { _colHeader });
            _list.HeaderStyle = ColumnHeaderStyle.None;
            _list.MultiSelect = false;
            _list.Name = StringTable.BucketListName();
            _list.SmallImageList = _smallImages;
            _list.StateImageList = _stateImages;
            _list.UseCompatibleStateImageBehavior = false;
            _list.View = View.Details;
            _list.ItemChecked += ListItemChecked;
            //
            // _colHeader
            //
            resources.ApplyResources(_colHeader, StringTable.ColumnHeaderName());
            //
            // _smallImages
            //
            _smallImages.ImageStream = (ImageListStreamer)resources.GetObject(StringTable.CachedString22());
            _smallImages.TransparentColor = Color.Transparent;
            _smallImages.Images.SetKeyName(0, StringTable.SmallImageKey0());
            _smallImages.Images.SetKeyName(1, StringTable.SmallImageKey1());
            //
            // _stateImages
            //
            _stateImages.ImageStream = (ImageListStreamer)resources.GetObject(StringTable.StateImageStreamKey());
            _stateImages.TransparentColor = Color.Transparent;
            _stateImages.Images.SetKeyName(0, StringTable.StateImageKey0());
            _stateImages.Images.SetKeyName(1, StringTable.StateImageKey1());
            //
            // _selectAllButton
            //
            resources.ApplyResources(_selectAllButton, StringTable.SelectAllButtonName());
            _selectAllButton.Name = StringTable.SelectAllButtonName();
            _selectAllButton.UseVisualStyleBackColor = true;
            _selectAllButton.Click += SelectAllClick;
            //
            // _unselectAllButton
            //
            resources.ApplyResources(_unselectAllButton, StringTable.UnselectAllButtonName());
            _unselectAllButton.Name = StringTable.UnselectAllButtonName();
            _unselectAllButton.UseVisualStyleBackColor = true;
            _unselectAllButton.Click += UnselectAllClick;
            //
            // SelectBuckets
            //
            resources.ApplyResources(this, StringTable.CachedString34());
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(_unselectAllButton);
            this.Controls.Add(_selectAllButton);
            this.Controls.Add(_list);
            this.Name = StringTable.SelectBucketsName();
            this.ResumeLayout(false);
        }
    }
}

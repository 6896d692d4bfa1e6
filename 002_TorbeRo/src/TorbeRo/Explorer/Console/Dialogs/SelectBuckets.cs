/*
 * Dialog that lists a cloud account's buckets and returns the ones the user selects. Setting
 * Session stores the account and takes the window text and title from the provider entry for its
 * cloud type. On Load, a BackgroundWorker fetches the connected bucket's items and keeps only the
 * Bucket objects. The completed handler then either fills the list or shows the error both as a
 * row and in an error dialog. OK is enabled only while a row is selected and the worker is idle.
 */
using System;
using TorbeRo.Base;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using TextData;
using TorbeRo.Explorer.Console.Properties;
using TorbeRo.Base;
using TorbeRo.Shared;
using TorbeRo.Shared.Dialogs;

namespace TorbeRo.Explorer.Console.Dialogs
{
    public class SelectBuckets : BaseDialog
    {
        private CloudAccount _accountclient;

        #region Public properties

        public CloudAccount Session
        {
            get
            {
                return _accountclient;
            }
            set
            {
                _accountclient = value;
                // The provider table is keyed by the account's cloud type; the same entry supplies
                // both the window text and the title label.
                Text = CloudImageCatalog.GetProviderEntries()[value.GetSettings().CloudType].SelectBucketsText;
                TitleLabel.Text = CloudImageCatalog.GetProviderEntries()[value.GetSettings().CloudType].SelectBucketsDescription;
            }
        }

        #endregion

        public SelectBuckets()
        {
            InitializeComponent();
        }

        private void ListViewSelectedIndexChanged(object sender, EventArgs eventArgs)
        {
            UI();
        }

        private void ListViewResize(object sender, EventArgs eventArgs)
        {
            // Keeps the single column 25 pixels narrower than the list; for example, a list 300
            // pixels wide gets a column 275 pixels wide.
            m_listView.Columns[0].Width = m_listView.Size.Width - 25;
        }


        private void SelectBucketsLoad(object sender, EventArgs eventArgs)
        {
            bgWorker = new BackgroundWorker();
            bgWorker.WorkerSupportsCancellation = true;
            bgWorker.DoWork += BgWorkerDoWork;
            bgWorker.RunWorkerCompleted += BgWorkerRunWorkerCompleted;

            // The account is passed as the worker argument, so DoWork never reads the Session
            // property from the worker thread.
            bgWorker.RunWorkerAsync(Session);
        }

        /// <summary>
        /// Runs on a worker thread and stores either a Bucket array or the caught exception in
        /// Result, so the completed handler can tell them apart by type. Cancellation is checked
        /// only after the fetch returns, so closing the form discards the result but does not
        /// interrupt GetItems.
        /// </summary>
        private void BgWorkerDoWork(object sender, DoWorkEventArgs e)
        {
            CloudAccount list = e.Argument as CloudAccount;

            if (list == null)
            {
                return;
            }

            try
            {
                e.Result = list.ConnectedBucket.GetItems().OfType<Bucket>().ToArray();
            }
            catch (Exception ex)
            {
                e.Result = ex;
            }

            if (bgWorker.CancellationPending)
            {
                e.Cancel = true;
            }

        }

        private void BgWorkerRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Checked first because reading Result after a cancelled run throws.
            if (e.Cancelled)
            {
                return;
            }

            if (e.Result is Bucket[])
            {
                Bucket[] list = (Bucket[]) e.Result;

                FillList(list, false);
            }
            else if (e.Result is Exception)
            {
                // The error row gets image 1 and no Tag, so SelectedBuckets skips it even if it is
                // selected.
                m_listView.Items.Clear();
                m_listView.Items.Add(((Exception) e.Result).Message, 1);
                ErrorForm.ShowError(this, Resources.strErrorIsOccurred, (Exception) e.Result);
            }
        }


        // Make items for listView and select the last or the first one

        private void FillList(Bucket[] argList, bool argSelectLast)
        {
            m_listView.Items.Clear();

            foreach (Bucket bucket in argList)
            {
                ListViewItem item = new ListViewItem(bucket.Name, 0);
                item.Tag = bucket;
                m_listView.Items.Add(item);
            }

            if (m_listView.Items.Count > 0)
            {
                // Selecting a row raises SelectedIndexChanged, which re-evaluates OK.
                m_listView.Items[argSelectLast ? (m_listView.Items.Count - 1) : 0].Selected = true;
            }
        }

        private void SelectBucketsFormClosing(object sender, FormClosingEventArgs e)
        {
            if (bgWorker != null && bgWorker.IsBusy)
            {
                // CancelAsync only sets CancellationPending, which DoWork checks after its fetch.
                bgWorker.CancelAsync();
            }
        }

        private void UI()
        {
            btnOK.Enabled = m_listView.SelectedItems.Count > 0 && !bgWorker.IsBusy;
        }

        /// <summary>
        /// Collects the Bucket held in the Tag of each selected row; with nothing selected, the
        /// list is empty.
        /// </summary>
        public List<Bucket> SelectedBuckets
        {
            get
            {
                List<Bucket> resultList = new List<Bucket>();

                foreach (ListViewItem item in m_listView.SelectedItems)
                {
                    Bucket bucket = item.Tag as Bucket;
                    if (bucket != null)
                    {
                        resultList.Add(bucket);
                    }
                }

                return resultList;
            }
        }

        /// <summary>
        /// Here, components holds the image list, so disposing it also releases the images.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Designer layout; image 0 marks bucket rows and image 1 marks the error row, matching the
        /// indices that FillList and the completed handler use.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectBuckets));
            this.m_listView = new System.Windows.Forms.ListView();
            this.m_columnName = new System.Windows.Forms.ColumnHeader();
            this.m_imageList = new System.Windows.Forms.ImageList(this.components);
            this.TitleLabel = new System.Windows.Forms.Label();
            this.AclShareIconBox = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.AclShareIconBox)).BeginInit();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, StringTable.CachedString162());
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, StringTable.CachedString163());
            // 
            // bottomLine
            // 
            resources.ApplyResources(this.bottomLine, StringTable.CachedString164());
            // 
            // m_listView
            // 
            resources.ApplyResources(this.m_listView, StringTable.BucketListKey());
            this.m_listView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.m_columnName});
            this.m_listView.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.m_listView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.m_listView.HideSelection = false;
            // The designer's sample row is a hidden resource; without it the list starts empty.
            var sampleItem = resources.GetObject(StringTable.BucketListItemKey()) as System.Windows.Forms.ListViewItem;
            if (sampleItem != null)
                this.m_listView.Items.Add(sampleItem);
            this.m_listView.Name = StringTable.BucketListKey();
            this.m_listView.ShowItemToolTips = true;
            this.m_listView.SmallImageList = this.m_imageList;
            this.m_listView.UseCompatibleStateImageBehavior = false;
            this.m_listView.View = System.Windows.Forms.View.Details;
            this.m_listView.Resize += new System.EventHandler(this.ListViewResize);
            this.m_listView.SelectedIndexChanged += new System.EventHandler(this.ListViewSelectedIndexChanged);
            // 
            // m_columnName
            // 
            resources.ApplyResources(this.m_columnName, StringTable.CachedString52());
            // 
            // m_imageList
            // 
            this.m_imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject(StringTable.CachedString22())));
            this.m_imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.m_imageList.Images.SetKeyName(0, StringTable.BucketImageKey());
            this.m_imageList.Images.SetKeyName(1, StringTable.ErrorImageKey());
            // 
            // TitleLabel
            // 
            resources.ApplyResources(this.TitleLabel, StringTable.CachedString121());
            this.TitleLabel.Name = StringTable.CachedString121();
            // 
            // AclShareIconBox
            // 
            this.AclShareIconBox.Image = Resources.bucket_acl_share;
            resources.ApplyResources(this.AclShareIconBox, StringTable.CachedString29());
            this.AclShareIconBox.Name = StringTable.CachedString29();
            this.AclShareIconBox.TabStop = false;
            // 
            // SelectBuckets
            // 
            resources.ApplyResources(this, StringTable.CachedString34());
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.TitleLabel);
            this.Controls.Add(this.AclShareIconBox);
            this.Controls.Add(this.m_listView);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = StringTable.SelectBucketsFormKey();
            this.Load += new System.EventHandler(this.SelectBucketsLoad);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SelectBucketsFormClosing);
            this.Controls.SetChildIndex(this.m_listView, 0);
            this.Controls.SetChildIndex(this.AclShareIconBox, 0);
            this.Controls.SetChildIndex(this.TitleLabel, 0);
            ((System.ComponentModel.ISupportInitialize)(this.AclShareIconBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.ComponentModel.BackgroundWorker bgWorker;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ListView m_listView;
        private System.Windows.Forms.ColumnHeader m_columnName;
        protected System.Windows.Forms.Label TitleLabel;
        protected System.Windows.Forms.PictureBox AclShareIconBox;
        private System.Windows.Forms.ImageList m_imageList;
    }
}

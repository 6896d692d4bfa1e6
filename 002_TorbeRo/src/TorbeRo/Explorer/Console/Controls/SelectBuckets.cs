/*
 * Shows the selected bucket names as one read-only line, with a browse button that opens a bucket
 * picker for the set Account. When the user confirms, the chosen names replace the list, the text
 * is rebuilt and BucketsChanged fires. Setting SelectedBuckets rebuilds the text but raises no
 * event. Account must be set before picking, because the loop reads its settings.
 */
using System;
using TorbeRo.Base;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using TextData;

namespace TorbeRo.Explorer.Console.Controls {
    public class SelectBuckets : UserControl {
        /// <summary>
        /// To indicate if user has pressed OK
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Params</param>
        public event EventHandler BucketsChanged;

        private IContainer components;
        private TextBox tbFile;
        private Panel pnlSpacer;
        private Button btnBrowse;

        [Browsable(false), 
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        Localizable(false)]
        public CloudAccount Account {
            private get;
            set;
        }

        [Browsable(false), 
        Localizable(false), 
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<string> SelectedBuckets {
            get {
                return _files;
            }
            set {
                // Null becomes an empty list, so the getter never returns null.
                _files = value ?? new List<string>();
                OnSettingChanged();
            }
        }

        private List<string> _files = new List<string>();

        public SelectBuckets() {
            InitializeComponent();
        }

        public void AddBucketsChanged(EventHandler handler) {
            BucketsChanged += handler;
        }

        private void OnBucketsChanged() {
            if (BucketsChanged == null) {
                return;
            }

            BucketsChanged(this, EventArgs.Empty);
        }

        private void OnSettingChanged() {
            // Example: for "logs" and "media" the text becomes "logs", the list separator, then
            // "media". An empty list leaves the box empty.
            tbFile.Text = string.Empty;

            if (_files == null) {
                return;
            }
            
            for(var i = 0; i < _files.Count; i++) {
                tbFile.Text += (i == 0 ? String.Empty : StringTable.ListSeparator()) + _files[i];
            }
        }

        private void btnBrowse_Click(object sender, EventArgs e) {
            ShowBucketPicker();
        }

        public void ShowBucketPicker() {
            var cf = new Dialogs.SelectBuckets();
            cf.Session = Account;

            // Cancelling keeps the previous selection and raises nothing.
            if (cf.ShowDialog(this) != DialogResult.OK) {
                return;
            }
            
            // A fresh list replaces the old one, so a list handed in through SelectedBuckets is
            // left unchanged.
            _files = new List<string>();


            foreach (Bucket temp in cf.SelectedBuckets) {
                // Google Storage buckets are listed by their file name, which is their Name as
                // for all other cloud types.
                if (Account.GetSettings().CloudType == TorbeRo.Base.CloudType.GoogleStorage) {
                    _files.Add(((StorageItem) temp).Name);
                } else {
                    _files.Add(((StorageItem) temp).Name);
                }
            }
            
            // The text is rebuilt before BucketsChanged, so the box already shows the new names
            // when handlers run.
            OnSettingChanged();
            OnBucketsChanged();
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            tbFile = new TextBox();
            pnlSpacer = new Panel();
            btnBrowse = new Button();
            SuspendLayout();
            // 
            // tbFile
            // 
            tbFile.Dock = DockStyle.Fill;
            tbFile.Location = new System.Drawing.Point(0, 0);
            tbFile.Name = StringTable.CachedString30();
            tbFile.ReadOnly = true;
            tbFile.Size = new System.Drawing.Size(406, 20);
            tbFile.TabIndex = 0;
            // 
            // pnlSpacer
            // 
            pnlSpacer.Dock = DockStyle.Right;
            pnlSpacer.Location = new System.Drawing.Point(406, 0);
            pnlSpacer.Name = StringTable.BrowseSpacerName();
            pnlSpacer.Size = new System.Drawing.Size(6, 23);
            pnlSpacer.TabIndex = 1;
            // 
            // btnBrowse
            // 
            btnBrowse.Dock = DockStyle.Right;
            btnBrowse.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            btnBrowse.Location = new System.Drawing.Point(412, 0);
            btnBrowse.Name = StringTable.CachedString273();
            btnBrowse.Size = new System.Drawing.Size(27, 23);
            btnBrowse.TabIndex = 2;
            btnBrowse.Text = StringTable.BrowseButtonText();
            btnBrowse.UseVisualStyleBackColor = true;
            btnBrowse.Click += new EventHandler(btnBrowse_Click);
            // 
            // SelectBuckets
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(tbFile);
            Controls.Add(pnlSpacer);
            Controls.Add(btnBrowse);
            Name = StringTable.SelectBucketsName();
            Size = new System.Drawing.Size(439, 23);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}

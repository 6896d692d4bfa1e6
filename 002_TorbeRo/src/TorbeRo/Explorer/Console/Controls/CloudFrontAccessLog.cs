/*
 * A Windows Forms control that shows access log records from a DistributionSource, either as a
 * read-only grid or as a chart, for a chosen date range. The constructor picks a record type from
 * the kind of source, builds the grid's binding list and the chart builder over one shared
 * RecordList, and registers record and progress handlers on the source. LoadLogs runs the source's
 * Init on a BackgroundWorker for the current range. The handlers move work onto the UI thread with
 * Invoke before they add rows or update the status bar. Date choices, the stop/continue link and
 * reparenting all lead back into LoadLogs or into the status display.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using TorbeRo.Client.Log;
using TorbeRo.Explorer.Console.Controls.LogViewer;
using TorbeRo.Explorer.Console.Options;
using TorbeRo.Explorer.Console.Properties;
using TorbeRo.Shared.Dialogs;
using TorbeRo.S3Client.Log;
using TorbeRo.WalrusClient.Walrus;
using TextData;

namespace TorbeRo.Explorer.Console.Controls {
    public class CloudFrontAccessLog : UserControl {
       
        public CloudFrontAccessLog() {
            InitializeComponent();
            // The log database folder is the connection string cut at its last backslash, so
            // "C:\Data\logs.db" gives "C:\Data". The folder is created if it is absent.
            DirectoryInfo dbDir = new DirectoryInfo(OptionsFactory.LogDatabaseConnectionString.Substring(0, OptionsFactory.LogDatabaseConnectionString.LastIndexOf("\\")));
            if (!dbDir.Exists) {
                dbDir.Create();
            }
        }

        /// <summary>
        /// Create cloudfront log control
        /// </summary>
        /// <param name="bucket">bucket to get log</param>
        public CloudFrontAccessLog(DistributionSource bucket)
            : this() {
            _bucket = bucket;
            SetBucketName(bucket);

            // The streaming test sits inside the CloudFront test, so a source gets
            // LogKind.Streaming only if it is a CloudFrontDistribution that also implements
            // IStreamingLogSource. In each branch the binding list and the chart builder are built
            // over the same RecordList instance.
            if (_bucket is CloudFrontDistribution) {
                if (_bucket is IStreamingLogSource) {
                    RecordList<StreamingDistributionLogRecord> streamingRecords = new RecordList<StreamingDistributionLogRecord>();
                    _logRecords = new BindingRecordList<StreamingDistributionLogRecord>(streamingRecords);
                    _chartLogViever.ChartData = new LogChartBuilder(streamingRecords);

                    _logType = LogKind.Streaming;
                } else {
                    RecordList<DistributionLogRecord> distributionRecords = new RecordList<DistributionLogRecord>();
                    _logRecords = new BindingRecordList<DistributionLogRecord>(distributionRecords);
                    _chartLogViever.ChartData = new LogChartBuilder(distributionRecords);

                    _logType = LogKind.Distribution;
                }
                
                // The location-graph item (miLinks, bound to miLocationGraph_Click) is kept first
                // in the drop-down for CloudFront sources and removed for bucket sources. The
                // Contains checks stop it from being inserted twice or removed when it is absent.
                if(!i_cloudFrontLogInstance.DropDownItems.Contains(this.miLinks))
                    i_cloudFrontLogInstance.DropDownItems.Insert(0, this.miLinks);
                
            } else {
                RecordList<LogRecord> bucketRecords = new RecordList<LogRecord>();
                _logRecords = new BindingRecordList<LogRecord>(bucketRecords);
                _chartLogViever.ChartData = new LogChartSource(bucketRecords);

                _logType = LogKind.Bucket;

                if (i_cloudFrontLogInstance.DropDownItems.Contains(this.miLinks))
                    i_cloudFrontLogInstance.DropDownItems.Remove(this.miLinks);
                
            }

            // The handlers are registered only after _logRecords is assigned, because the records
            // handler adds to that list.
            _bucket.RegisterHandler(_bucket_LogRecordsReceived);
            _bucket.RegisterHandler(_bucket_ProgressChanged);
            _chartLogViever.SetChartMode(LogViewerChartMode.Traffic);
            _accessLogSource.DataSource = _logRecords;

            // A "Bytes" column exists only if the bound record type exposes such a property.
            // Format "n0" adds group separators and no decimals, so 1234567 shows as "1,234,567"
            // in an en-US culture.
            if (_accessLogSource.Columns["Bytes"] != null)
                _accessLogSource.Columns["Bytes"].DefaultCellStyle.Format = "n0";

            foreach(DataGridViewColumn col in _accessLogSource.Columns) {
                col.AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
            }

            // The default range runs from midnight seven days back to now. If now is day D at
            // 15:30, the start is day D-7 at 00:00. No load starts here; loading begins through
            // OnReloadRequested, a date choice or the Continue link.
            _dtEnd = DateTime.Now;
            _dtStart = _dtEnd.AddDays(-7.0);
            _dtStart = new DateTime(_dtStart.Year, _dtStart.Month, _dtStart.Day, 0, 0, 0);
            _dateRange.StartTime = _dtStart;
            _dateRange.EndTime = _dtEnd;
            _dateRange.ChooseDate += _dateRange_ChooseDate;
        }

        /// <summary>
        /// Each call creates a new worker after setting the chart's display range. The results
        /// arrive through the handlers registered on the source, not through the worker's Result.
        /// </summary>
        protected void LoadLogs() {
            _chartLogViever.DisplayRange(_dtStart, _dtEnd);
            BackgroundWorker logLoader = new BackgroundWorker();
            logLoader.DoWork += logLoader_DoWork;
            logLoader.RunWorkerCompleted += logLoader_RunWorkerCompleted;
            logLoader.RunWorkerAsync();
        }

        /// <summary>
        /// DoWork stores any exception from Init in Result instead of throwing. Here it is shown to
        /// the user, and the status is set to OperationFailed with zero counts.
        /// </summary>
        void logLoader_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e) {
            if (e.Cancelled)
                return;

            if(e.Result is Exception) {
                ErrorForm.ShowError(this, Resources.strOperationCompleteWithErrors, (Exception)e.Result);
                _bucket_ProgressReceived(new LogProgress(0, 0, LogState.OperationFailed));
            }
        }

        /// <summary>
        /// The argument is ignored, and each request starts a fresh load for the current range.
        /// </summary>
        public void OnReloadRequested(object arg) {
            LoadLogs();
        }

        /// <summary>
        /// This asks the source to stop. It does nothing when the control was built without a
        /// source.
        /// </summary>
        public void StopLoading() {
            if(_bucket!=null)
                _bucket.StopProcess();
        }

        /// <summary>
        /// An empty name hides the label. Otherwise the label is right-aligned in the top panel at
        /// x = panel width − label width − horizontal margin; for example 600 − 150 − 6 = 444. The
        /// chart receives the name even when it is empty.
        /// </summary>
        private void SetBucketName(DistributionSource bucket) {
            if (bucket == null)
                return;
            if (String.IsNullOrEmpty(bucket.GetBucketName()))
                l_bucketName.Visible = false;
            else {
                l_bucketName.Visible = true;
                l_bucketName.Text = String.Format(Resources.strBucket2, bucket.GetBucketName());
                l_bucketName.Location = new Point(_topPanel.Width - l_bucketName.Size.Width - l_bucketName.Margin.Horizontal, l_bucketName.Location.Y);
            }
            _chartLogViever.Bucket = bucket.GetBucketName();
        }

        private void AddLogRecords(LogRecordsEventArgs e)
        {
            // When called off the UI thread, the method re-runs itself through Invoke, which
            // blocks the caller until the rows are added. _logRecords is held as object because
            // its generic record type varies, so it is reached through the IBindingListView
            // interface.
            if (this.InvokeRequired)
            {
                Invoke((MethodInvoker)delegate { AddLogRecords(e); });
                return;
            }

            foreach (BaseLogRecord rec in e.GetLogRecords())
            {
                ((IBindingListView)_logRecords).Add(rec);
            }
        }

        /// <summary>
        /// This maps a progress state to a status text, a link text and an icon. States not listed
        /// leave action empty. WaitingForRequest sets no action, so the previous status text stays
        /// while the link changes to Continue.
        /// </summary>
        void _bucket_ProgressReceived(LogProgress e) {
            String action = String.Empty;
            String link = String.Empty;

            bool showOverallProgressBar = false;
            Image pic = null;

            switch(e.CurrentStatus) {
                case LogState.PreparingToListingFiles: {
                        action = Resources.strPreparingToListingFiles;
                        break;
                    }
                case LogState.OperationFailed: {
                        action = Resources.strOperationFailed;
                        pic = Resources.error1;
                        break;
                    }
                case LogState.FileLoading: {
                        // A zero loaded count shows the generic loading text. Otherwise it shows
                        // loaded and total, for example 3 of 10.
                        action = e.LoadedCount == 0 ? 
                                Resources.strLoadingFromDatabase : 
                                String.Format(Resources.strLoadingFromDatabaseCount, e.LoadedCount, e.TotalCount);
                        link = Resources.strStop;
                        pic = Resources.process4;
                        showOverallProgressBar = true;
                        break;
                    }
                    
                case LogState.ScanningForLogs: {
                        action = e.TotalCount == 0 ? 
                                Resources.strListingFiles : 
                                String.Format(Resources.strFoundNLogFiles, e.TotalCount);
                        link = Resources.strStop;
                        pic = Resources.process4;
                        showOverallProgressBar = true;
                        break;
                    }
                case LogState.ListingFiles: {
                        action = String.Format(Resources.strNLogFilesLoaded, e.LoadedCount, e.TotalCount);
                        link = Resources.strStop;
                        pic = Resources.process4;
                        showOverallProgressBar = true;
                        break;
                    }
                case LogState.WaitingForRequest: {
                        link = Resources.strContinue;
                        pic = Resources.Pause;
                        break;
                    }
                    case LogState.DownloadCompleted: {
                        action = String.Format(Resources.strLogsAreDownloaded); 
                        link = string.Empty;
                        pic = Resources.ok;
                        break;
                    }
            }
            // Only a non-empty action is wrapped in the wording for the log kind chosen in the
            // constructor.
            if(!String.IsNullOrEmpty(action)) switch (_logType)
            {
                case LogKind.Bucket:
                    action = String.Format(Resources.strBucketLogStatus, action);
                    break;
                case LogKind.Distribution:
                    action = String.Format(Resources.strCloudFrontAccessLogStatus, action);
                    break;
                case LogKind.Streaming:
                    action = String.Format(Resources.strStreamingAccessLogStatus, action);
                    break;
                case LogKind.Storage:
                    action = String.Format(Resources.strStorageRequestsLog, action);
                    break;
            }
            SetStatus(action, link, pic, showOverallProgressBar);
        }

        /// <summary>
        /// An empty action keeps the current label text. The link is shown only when its text is
        /// non-empty, and a null picture clears the icon.
        /// </summary>
        private void SetStatus(String action, String link, Image pic, bool ShowProgressBar) {
            if (!String.IsNullOrEmpty(action))
                l_refreshLabel.Text = action;
            llb_stop.Text = link;
            llb_stop.Visible = !String.IsNullOrEmpty(link);
            pb_icon.Image = pic;
        }

        /// <summary>
        /// This runs on a thread-pool thread with the range fields as they stand when the worker
        /// starts. An exception is returned as Result for logLoader_RunWorkerCompleted.
        /// </summary>
        private void logLoader_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                if (_bucket != null)
                    _bucket.Init(_dtStart, _dtEnd);
            }
            catch (Exception ex)
            {
                e.Result = ex;
            }
        }

        /// <summary>
        /// Records are dropped while the control is outside a form or detached from its parent, and
        /// they are not replayed later. The chart receives records only in graph mode, while the
        /// grid receives them in every mode.
        /// </summary>
        void _bucket_LogRecordsReceived(object sender, LogRecordsEventArgs e)
        {
            if (FindForm() == null)
                return;
            if (_isHidden)
                return;
            if (_isGraphMode)
                _chartLogViever.AddRecords(e.GetLogRecords());
            AddLogRecords(e);
        }

        /// <summary>
        /// The progress is saved before the visibility checks, so that
        /// _CloudFrontAccessLog_ParentChanged can replay the latest state on reattach. Invoke
        /// blocks the raising thread until the status is updated.
        /// </summary>
        void _bucket_ProgressChanged(object sender, LogProgress e)
        {
            _lastProgress = e;
            if (FindForm() == null)
                return;
            if (_isHidden)
                return;
            Invoke((MethodInvoker)delegate { _bucket_ProgressReceived(e); });
        }

        private void _topPanel_SizeChanged(object sender, EventArgs e)
        {
            // This keeps the link directly after the status label: x = label X + label width, for
            // example 10 + 200 = 210. It is wired to the label's SizeChanged event.
            llb_stop.Location = new Point(l_refreshLabel.Location.X + l_refreshLabel.Width, llb_stop.Location.Y);
        }

        /// <summary>
        /// Handles stop logs downoloading event
        /// </summary>
        private void llb_stop_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The action depends on the link text that _bucket_ProgressReceived set. "Stop" stops
            // the source, "Continue" reloads, and any other text does nothing.
            if (llb_stop.Text == Resources.strStop)
                _bucket.StopProcess();
            else if (llb_stop.Text == Resources.strContinue)
                LoadLogs();
        }

        /// <summary>
        /// _isHidden follows whether there is a parent. When the control is attached again, the
        /// last saved progress is replayed so the status bar matches the current state.
        /// </summary>
        private void _CloudFrontAccessLog_ParentChanged(object sender, EventArgs e) {
            _isHidden = Parent == null;
            if (Parent == null)
                return;
            if (_lastProgress == null)
                return;
            _bucket_ProgressReceived(_lastProgress);
        }

        private void _dateRange_ChooseDate(object sender, DateRangeEventArgs e) {
            _dtStart = e.StartTime;
            _dtEnd = e.EndTime;
            ((IBindingListView)_logRecords).Filter = "LogTime >= #" + _dtStart + "# AND LogTime <= #" + _dtEnd + "#";
            LoadLogs();
        }

        /// <summary>
        /// This switches to table view. It returns early if table view is already shown.
        /// </summary>
        private void llTable_Click(object sender, EventArgs e) {
            if (!_isGraphMode)
                return;
            _isGraphMode = false;
            _accessLogSource.Visible = true;
            _chartLogViever.Visible = false;
        }

        /// <summary>
        /// This switches to graph view. It brings the chart to the front and reapplies its current
        /// mode to the chart that is now visible.
        /// </summary>
        private void llGraph_Click(object sender, EventArgs e) {
            if (_isGraphMode)
                return;
            _isGraphMode = true;
            _accessLogSource.Visible = false;
            _chartLogViever.Visible = true;
            _chartLogViever.BringToFront();
            _chartLogViever.SetChartMode(_chartLogViever.GetChartMode());
        }

        /// <summary>
        /// Each menu item sets the chart mode and then shows the graph. llGraph_Click returns early
        /// when graph mode is already on, so in that case only the mode changes.
        /// </summary>
        private void miLocationGraph_Click(object sender, EventArgs e) {
            _chartLogViever.SetChartMode(LogViewerChartMode.Location);
            llGraph_Click(null, null);
        }

        private void miRequestGraph_Click(object sender, EventArgs e) {
            _chartLogViever.SetChartMode(LogViewerChartMode.Request);
            llGraph_Click(null, null);
        }

        private void miTrafficGraph_Click(object sender, EventArgs e) {
            _chartLogViever.SetChartMode(LogViewerChartMode.Traffic);
            llGraph_Click(null, null);
        }

        /// <summary>
        /// The components container owns the two GradientPanels that were created with it.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// This builds the child controls and applies layout from resources. It wires the table
        /// button to llTable_Click, the split button to llGraph_Click and the three menu items to
        /// the chart modes. The range and chart mode set here are replaced by the parameterized
        /// constructor.
        /// </summary>
        private void InitializeComponent() {
            components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(CloudFrontAccessLog));
            _accessLogSource = new DataGridView();
            lblSeparator1 = new Label();
            lblSeparator2 = new Label();
            lblSeparator3 = new Label();
            _chartLogViever = new LogViewerChartControl();
            _toolStrip = new CustomToolStrip();
            _conditionalButton = new ConditionalToolStripButton();
            llTable = new ToolStripButton();
            i_cloudFrontLogInstance = new ToolStripSplitButton();
            miLinks = new ToolStripMenuItem();
            miRequestGraph = new ToolStripMenuItem();
            miTrafficGraph = new ToolStripMenuItem();
            _datePanel = new GradientPanel(components);
            _dateRange = new DateChooser();
            _topPanel = new GradientPanel(components);
            l_bucketName = new Label();
            pb_icon = new PictureBox();
            llb_stop = new LinkLabel();
            l_refreshLabel = new Label();
            _azureLogInstancePanel = new AzureLogInstancePanel();
            ((ISupportInitialize)_accessLogSource).BeginInit();
            _toolStrip.SuspendLayout();
            _datePanel.SuspendLayout();
            _topPanel.SuspendLayout();
            ((ISupportInitialize)pb_icon).BeginInit();
            SuspendLayout();
            // 
            // _accessLogSource
            // 
            _accessLogSource.AllowUserToAddRows = false;
            _accessLogSource.AllowUserToDeleteRows = false;
            _accessLogSource.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            resources.ApplyResources(_accessLogSource, StringTable.CachedString676());
            _accessLogSource.Name = StringTable.CachedString676();
            _accessLogSource.ReadOnly = true;
            _accessLogSource.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            // 
            // lblSeparator1
            // 
            resources.ApplyResources(lblSeparator1, StringTable.CachedString1691());
            lblSeparator1.BackColor = Color.FromArgb(188, 188, 188);
            lblSeparator1.Name = StringTable.CachedString1691();
            // 
            // lblSeparator2
            // 
            resources.ApplyResources(lblSeparator2, StringTable.CachedString985());
            lblSeparator2.BackColor = Color.FromArgb(188, 188, 188);
            lblSeparator2.Name = StringTable.CachedString985();
            // 
            // lblSeparator3
            // 
            resources.ApplyResources(lblSeparator3, StringTable.CachedString1692());
            lblSeparator3.BackColor = Color.FromArgb(188, 188, 188);
            lblSeparator3.Name = StringTable.CachedString1692();
            // 
            // _chartLogViever
            // 
            _chartLogViever.BackColor = SystemColors.Window;
            _chartLogViever.Bucket = null;
            _chartLogViever.ChartData = null;
            resources.ApplyResources(_chartLogViever, StringTable.CachedString1693());
            _chartLogViever.SetChartMode(LogViewerChartMode.Location);
            _chartLogViever.Name = StringTable.CachedString1693();
            _chartLogViever.ShowHeader = false;
            // 
            // _toolStrip
            // 
            _toolStrip.BorderColor = Color.FromArgb(192, 192, 192);
            _toolStrip.GradientEndColor = Color.FromArgb(228, 229, 229);
            _toolStrip.GripStyle = ToolStripGripStyle.Hidden;
            _toolStrip.Items.AddRange(new ToolStripItem[] { _conditionalButton, llTable, i_cloudFrontLogInstance });
            resources.ApplyResources(_toolStrip, StringTable.CachedString56());
            _toolStrip.Name = StringTable.CachedString56();
            _toolStrip.RenderMode = ToolStripRenderMode.Professional;
            _toolStrip.GradientStartColor = Color.FromArgb(208, 208, 207);
            // 
            // _conditionalButton
            // 
            _conditionalButton.BackColor = Color.Transparent;
            resources.ApplyResources(_conditionalButton, StringTable.CachedString57());
            _conditionalButton.Name = StringTable.CachedString57();
            // 
            // llTable
            // 
            llTable.Image = Resources.google16;
            resources.ApplyResources(llTable, StringTable.CachedString1694());
            llTable.Name = StringTable.CachedString1694();
            llTable.Click += llTable_Click;
            // 
            // i_cloudFrontLogInstance
            // 
            i_cloudFrontLogInstance.DropDownItems.AddRange(new ToolStripItem[] { miLinks, miRequestGraph, miTrafficGraph });
            i_cloudFrontLogInstance.Image = Resources.chart;
            resources.ApplyResources(i_cloudFrontLogInstance, StringTable.CachedString1695());
            i_cloudFrontLogInstance.Name = StringTable.CachedString1695();
            i_cloudFrontLogInstance.Click += llGraph_Click;
            // 
            // miLinks
            // 
            miLinks.Name = StringTable.CachedString1696();
            resources.ApplyResources(miLinks, StringTable.CachedString1696());
            miLinks.Click += miLocationGraph_Click;
            // 
            // miRequestGraph
            // 
            miRequestGraph.Name = StringTable.CachedString1697();
            resources.ApplyResources(miRequestGraph, StringTable.CachedString1697());
            miRequestGraph.Click += miRequestGraph_Click;
            // 
            // miTrafficGraph
            // 
            miTrafficGraph.Name = StringTable.CachedString1698();
            resources.ApplyResources(miTrafficGraph, StringTable.CachedString1698());
            miTrafficGraph.Click += miTrafficGraph_Click;
            // 
            // _datePanel
            // 
            _datePanel.BackgroundBitmap = null;
            _datePanel.BorderColor = Color.FromArgb(192, 192, 192);
            _datePanel.GradientEndColor = Color.FromArgb(204, 204, 204);
            _datePanel.Controls.Add(_dateRange);
            resources.ApplyResources(_datePanel, StringTable.CachedString7());
            _datePanel.Name = StringTable.CachedString7();
            _datePanel.DrawBottomBorder = true;
            _datePanel.DrawTopBorder = true;
            _datePanel.GradientStartColor = Color.FromArgb(180, 180, 180);
            // 
            // _dateRange
            // 
            resources.ApplyResources(_dateRange, StringTable.CachedString1699());
            _dateRange.StartTime = new DateTime(2009, 5, 7, 19, 10, 11, 268);
            _dateRange.Name = StringTable.CachedString1699();
            _dateRange.EndTime = new DateTime(2009, 5, 14, 19, 10, 11, 268);
            // 
            // _topPanel
            // 
            _topPanel.BackgroundBitmap = null;
            _topPanel.BorderColor = Color.FromArgb(192, 192, 192);
            _topPanel.GradientEndColor = Color.FromArgb(255, 200, 78);
            _topPanel.Controls.Add(l_bucketName);
            _topPanel.Controls.Add(pb_icon);
            _topPanel.Controls.Add(llb_stop);
            _topPanel.Controls.Add(l_refreshLabel);
            resources.ApplyResources(_topPanel, StringTable.CachedString1700());
            _topPanel.Name = StringTable.CachedString1700();
            _topPanel.DrawBottomBorder = true;
            _topPanel.DrawTopBorder = false;
            _topPanel.GradientStartColor = Color.FromArgb(255, 230, 150);
            // 
            // l_bucketName
            // 
            resources.ApplyResources(l_bucketName, StringTable.CachedString1701());
            l_bucketName.BackColor = Color.Transparent;
            l_bucketName.Name = StringTable.CachedString1701();
            // 
            // pb_icon
            // 
            resources.ApplyResources(pb_icon, StringTable.CachedString1702());
            pb_icon.BackColor = Color.Transparent;
            pb_icon.Image = Resources.process4;
            pb_icon.Name = StringTable.CachedString1702();
            pb_icon.TabStop = false;
            // 
            // llb_stop
            // 
            resources.ApplyResources(llb_stop, StringTable.CachedString1703());
            llb_stop.BackColor = Color.Transparent;
            llb_stop.Name = StringTable.CachedString1703();
            llb_stop.TabStop = true;
            llb_stop.LinkClicked += llb_stop_LinkClicked;
            // 
            // l_refreshLabel
            // 
            resources.ApplyResources(l_refreshLabel, StringTable.CachedString1704());
            l_refreshLabel.BackColor = Color.Transparent;
            l_refreshLabel.Name = StringTable.CachedString1704();
            l_refreshLabel.SizeChanged += _topPanel_SizeChanged;
            // 
            // _azureLogInstancePanel
            // 
            resources.ApplyResources(_azureLogInstancePanel, StringTable.CachedString1705());
            _azureLogInstancePanel.Name = StringTable.CachedString1705();
            // 
            // CloudFrontAccessLog
            // 
            AutoScaleMode = AutoScaleMode.Inherit;
            BackColor = Color.White;
            Controls.Add(lblSeparator2);
            Controls.Add(lblSeparator3);
            Controls.Add(lblSeparator1);
            Controls.Add(_accessLogSource);
            Controls.Add(_chartLogViever);
            Controls.Add(_toolStrip);
            Controls.Add(_datePanel);
            Controls.Add(_topPanel);
            Controls.Add(_azureLogInstancePanel);
            Name = StringTable.CachedString1706();
            resources.ApplyResources(this, StringTable.CachedString34());
            ParentChanged += _CloudFrontAccessLog_ParentChanged;
            ((ISupportInitialize)_accessLogSource).EndInit();
            _toolStrip.ResumeLayout(false);
            _toolStrip.PerformLayout();
            _datePanel.ResumeLayout(false);
            _topPanel.ResumeLayout(false);
            _topPanel.PerformLayout();
            ((ISupportInitialize)pb_icon).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        #region Private members

        /// <summary>
        /// Set once in the constructor. It chooses the status wording in _bucket_ProgressReceived.
        /// </summary>
        private readonly LogKind _logType;

        private DistributionSource _bucket;
        /// <summary>
        /// This is a BindingRecordList of the record type that matches the source, stored as
        /// object.
        /// </summary>
        private readonly object _logRecords;
        /// <summary>
        /// This is the most recent progress from the source. It stays null until the first event
        /// arrives.
        /// </summary>
        private LogProgress _lastProgress;
        /// <summary>
        /// This is true while the control has no parent. When it is true, incoming records and
        /// progress updates are ignored.
        /// </summary>
        private bool _isHidden;
        /// <summary>
        /// This starts false, in table mode. When true, incoming records are also passed to the
        /// chart.
        /// </summary>
        private bool _isGraphMode;

        /// <summary>
        /// This is the current log range. It is read by the background worker and updated by the
        /// date chooser.
        /// </summary>
        private DateTime _dtEnd;
        private DateTime _dtStart;

        private IContainer components;
        private GradientPanel _topPanel;
        private Label l_refreshLabel;
        private CustomToolStrip _toolStrip;
        private ConditionalToolStripButton _conditionalButton;
        private GradientPanel _datePanel;
        private DataGridView _accessLogSource;
        private LinkLabel llb_stop;
        private PictureBox pb_icon;
        private LogViewerChartControl _chartLogViever;
        private ToolStripButton llTable;
        private ToolStripMenuItem miLinks;
        private ToolStripMenuItem miRequestGraph;
        private ToolStripMenuItem miTrafficGraph;
        private ToolStripSplitButton i_cloudFrontLogInstance;
        private DateChooser _dateRange;
        private Label lblSeparator1;
        private Label lblSeparator2;
        private Label lblSeparator3;
        private Label l_bucketName;
        private AzureLogInstancePanel _azureLogInstancePanel;

        /// <summary>
        /// The log kind selects which status format string wraps the action text.
        /// </summary>
        private enum LogKind {
            Bucket = 0,
            Distribution = 1,
            Streaming = 2,
            Storage = 3
        }

        #endregion
    }
}

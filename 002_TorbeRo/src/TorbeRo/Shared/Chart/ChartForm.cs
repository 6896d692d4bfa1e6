/*
 * A tool window that charts log records from six days ago up to now. The constructor builds the
 * controls, subscribes to the tracker's records event, lists three chart modes, and starts a
 * background worker that calls tracker.Init for the same range. Records raised by the tracker are
 * passed to the chart on the UI thread. The combo switches the chart mode, and the close button
 * collapses or expands the chart.
 */
using System;
using System.Runtime;
using System.Windows.Forms;
using TorbeRo.Explorer.Console.Controls.LogViewer;
using TorbeRo.Shared.Chart;
using System.ComponentModel;

namespace TorbeRo.Shared.Chart
{
    public class ChartForm : System.Windows.Forms.Form
    {
        #region Private Fields

        private CloudFrontDistribution tracker;

        #endregion private Fields

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button closeButton;
        private LogViewerChartControl chartControl;
        private System.Windows.Forms.ComboBox modeCombo;
        private TorbeRo.Explorer.Console.Controls.DateChooser dateChooser;

        /// <summary>
        /// Initializes a new instance of the <see cref="ChartForm"/> class.
        /// </summary>
        public ChartForm(CloudFrontDistribution tracker)
        {
            this.InitializeComponent();

            this.tracker = tracker;
            // The handler is registered before loading starts, so records raised during Init reach
            // the chart.
            this.tracker.RegisterHandler(new EventHandler<LogRecordsEventArgs>(this.OnRecordsLoaded));

            // The combo starts with no selection, while InitializeComponent has already set the
            // chart to Traffic.
            this.modeCombo.Items.Add(LogViewerChartMode.Location);
            this.modeCombo.Items.Add(LogViewerChartMode.Request);
            this.modeCombo.Items.Add(LogViewerChartMode.Traffic);

            // This range and the one in OnLoadWork each read DateTime.Now separately, so their
            // ends can differ slightly.
            this.chartControl.DisplayRange(DateTime.Now.AddDays(-6), DateTime.Now);
            this.LoadAsync();
        }

        #region Private Methods

        private void LoadAsync()
        {
            BackgroundWorker worker = new BackgroundWorker();
            worker.DoWork += new DoWorkEventHandler(OnLoadWork);

            worker.RunWorkerAsync();
        }
        
        private void OnLoadWork(object sender, DoWorkEventArgs e)
        {
            this.tracker.Init(DateTime.Now.AddDays(-6), DateTime.Now);
        }
        
        private void OnRecordsLoaded(object sender, LogRecordsEventArgs e)
        {
            // Records are raised on the loading worker's thread; the chart is updated on its own.
            if (this.InvokeRequired)
            {
                // Invoke blocks the loading thread until the chart has taken the records.
                this.Invoke(new EventHandler<LogRecordsEventArgs>(this.OnRecordsLoaded), sender, e);
                return;
            }
            this.chartControl.AddRecords(e.GetLogRecords());
        }
        
        private void OnCloseClick(object sender, EventArgs e)
        {
            // The chart is collapsed or expanded and the form stays open.
            this.chartControl.SetCollapsed(!this.chartControl.IsCollapsed());
        }
                
        private void OnModeChanged(object sender, EventArgs e)
        {
            try
            {
                // With no selection, unboxing null throws, and the empty catch ignores that error
                // as well as any error from SetChartMode.
                LogViewerChartMode mode = (LogViewerChartMode)this.modeCombo.SelectedItem;
                this.chartControl.SetChartMode(mode);
            }
            catch { }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The designer container is disposed only on an explicit Dispose, not when called from
            // a finalizer.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        /// <summary>
        /// 	ChartForm
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ChartForm));
            this.closeButton = new System.Windows.Forms.Button();
            this.modeCombo = new System.Windows.Forms.ComboBox();
            this.chartControl = new TorbeRo.Explorer.Console.Controls.LogViewer.LogViewerChartControl();
            this.dateChooser = new TorbeRo.Explorer.Console.Controls.DateChooser();
            this.SuspendLayout();
            // 
            // 	closeButton
            // 
            resources.ApplyResources(this.closeButton, TextData.StringTable.CloseButtonName());
            this.closeButton.Name = TextData.StringTable.CloseButtonName();
            this.closeButton.UseVisualStyleBackColor = true;
            this.closeButton.Click += new System.EventHandler(this.OnCloseClick);
            // 
            // 	modeCombo
            // 
            this.modeCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.modeCombo.FormattingEnabled = true;
            resources.ApplyResources(this.modeCombo, TextData.StringTable.ModeComboName());
            this.modeCombo.Name = TextData.StringTable.ModeComboName();
            this.modeCombo.SelectedIndexChanged += new System.EventHandler(this.OnModeChanged);
            // 
            // 	chartControl
            // 
            resources.ApplyResources(this.chartControl, TextData.StringTable.ChartControlName());
            this.chartControl.BackColor = System.Drawing.SystemColors.Window;
            this.chartControl.SetChartMode(LogViewerChartMode.Traffic);
            this.chartControl.Name = TextData.StringTable.ChartControlName();
            // 
            // 	dateChooser
            // 
            resources.ApplyResources(this.dateChooser, TextData.StringTable.DateChooserName());
            this.dateChooser.StartTime = new System.DateTime(2009, 4, 14, 16, 36, 22, 290);
            this.dateChooser.Name = TextData.StringTable.DateChooserName();
            this.dateChooser.EndTime = new System.DateTime(2009, 5, 14, 16, 36, 22, 290);
            // 
            // 	ChartForm
            // 
            resources.ApplyResources(this, TextData.StringTable.CachedString34());
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.Controls.Add(this.dateChooser);
            this.Controls.Add(this.modeCombo);
            this.Controls.Add(this.chartControl);
            this.Controls.Add(this.closeButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Name = TextData.StringTable.ChartFormName();
            this.ResumeLayout(false);
        }
        #endregion // Private Methods
    }
}

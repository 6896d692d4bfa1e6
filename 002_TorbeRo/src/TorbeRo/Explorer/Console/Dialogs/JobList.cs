/*
 * Dialog that lists import/export jobs for the S3 account chosen in a combo box, with a
 * right-click menu to cancel jobs, view a job's status or open the job wizard. Choosing an account
 * calls RefreshAccount, which holds m_syncStart while it shows a placeholder row and starts a
 * BackgroundWorker. DoWork fetches the jobs into a DataTable whose "Object" field holds each
 * JobMember. RunWorkerCompleted then binds that table, or a one-row table holding the error
 * message. The menu actions and cell formatting read the JobMember back from that field, and
 * cancelling jobs triggers a new refresh.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Threading;
using System.Collections.Generic;
using TorbeRo.S3Client.ImportExport;
using TorbeRo.S3Client.ImportExport.Data;
using TorbeRo.Client.Options;
using TorbeRo.Explorer.Console.Options;
using TorbeRo.Explorer.Console.Properties;
using TorbeRo.S3Client;
using System.Windows.Forms;
using TorbeRo.Base;
using TorbeRo.Shared.Dialogs;

namespace TorbeRo.Explorer.Console.Dialogs
{
    /// <summary>
    /// Displays Amazon Import/Export Job List
    /// </summary>
    public class JobList : BaseDialog
    {
        /// <summary>
        /// These are grid column names, not DataTable field names: column 7 is bound to the
        /// "Object" field that holds the JobMember, and column 1 to "Id".
        /// </summary>
        private const string C_JOB_OBJECT_INDEX = "dataGridViewTextBoxColumn7";
        private const string C_ID_COLUMN_INDEX = "dataGridViewTextBoxColumn1";

        /// <summary>
        /// This is the current job-list worker. It is replaced rather than restarted while a load
        /// is still running, and it is created, started and cancelled only under m_syncStart.
        /// </summary>
        private BackgroundWorker _worker;
        /// <summary>
        /// RefreshAccount and BtnOK_Click share this lock, so starting and cancelling loads happen
        /// one at a time.
        /// </summary>
        private readonly object m_syncStart = new object();
        private System.ComponentModel.IContainer components = null;

        public JobList()
        {
            //Initialize form
            InitializeComponent();

            //Register events
            m_dataGrid.MouseClick += M_dataGrid_MouseClick;

            // In design mode account loading is skipped, so the designer never reads account
            // options.
            if (!BrowserLauncher.IsDesignMode())
            {
                //Initializes account selection box
                var accounts = new AccountList();

                foreach (CloudAccount conSettings in OptionsFactory.Factory.Instances)
                {
                    // Only accounts whose settings report AmazonS3 are offered, because the jobs
                    // are fetched through the account's S3 model.
                    if (conSettings.GetSettings().CloudType == CloudType.AmazonS3)
                    {
                        accounts.Add(conSettings);
                    }
                }

                // Accounts are sorted by display name, ignoring case under the current culture, so
                // "alpha" comes before "Beta".
                accounts.Sort((delegate (CloudAccount x, CloudAccount y)
                {
                    return string.Compare(x.GetSettings().Name, y.GetSettings().Name,
                                          StringComparison.CurrentCultureIgnoreCase);
                }));

                m_cboAccount.Initialize(accounts);
            }
        }

        private void M_dataGrid_MouseClick(object sender, MouseEventArgs e)
        {
            // Menu items are indexed in the order InitializeComponent adds them: 0 cancel, 1
            // status, 2 wizard. Their enabled state is set from the current selection before the
            // menu opens at the pointer.
            if (e.Button.Equals(MouseButtons.Right))
            {
                // With several rows selected only cancel is offered; status and the wizard read
                // just the first selected row, and the cancel handler skips canceled jobs itself.
                if (m_dataGrid.SelectedRows.Count > 1)
                {
                    m_cmGridPopup.Items[0].Enabled = true;
                    m_cmGridPopup.Items[1].Enabled = false;
                    m_cmGridPopup.Items[2].Enabled = false;
                }
                else if (m_dataGrid.SelectedRows.Count == 1)
                {
                    var job = m_dataGrid.SelectedRows[0].Cells[C_JOB_OBJECT_INDEX].Value as JobMember;

                    // A row without a JobMember is the placeholder from
                    // CreateLoadingErrorDataSource (retrieving or error text), so every item is
                    // disabled.
                    if (job == null)
                    {
                        m_cmGridPopup.Items[0].Enabled = false;
                        m_cmGridPopup.Items[1].Enabled = false;
                        m_cmGridPopup.Items[2].Enabled = false;
                    }
                    else
                    {
                        // A job that is already canceled cannot be canceled again, but its status
                        // and wizard stay available.
                        if (job.IsCanceled)
                        {
                            m_cmGridPopup.Items[0].Enabled = false;
                        }
                        else
                        {
                            m_cmGridPopup.Items[0].Enabled = true;
                        }
                        m_cmGridPopup.Items[1].Enabled = true;
                        m_cmGridPopup.Items[2].Enabled = true;
                    }
                }
                else
                {
                    m_cmGridPopup.Items[0].Enabled = false;
                    m_cmGridPopup.Items[1].Enabled = false;
                    m_cmGridPopup.Items[2].Enabled = false;
                }

                m_cmGridPopup.Show(m_dataGrid, e.Location);
            }
            else
            {
                base.OnMouseClick(e);
            }
        }


        private void M_GetJobListWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // This runs on the UI thread. It resets the wait cursors set by RefreshAccount and the
            // grid before anything else.
            Cursor = Cursors.Default;
            m_dataGrid.Cursor = Cursors.Default;

            // A cancelled run leaves the grid as it is, which is usually the placeholder row of
            // the newer load.
            if (e.Cancelled)
            {
                return;
            }

            var dataSource = e.Result as DataTable;

            if (dataSource != null)
            {
                LoadJobGridWithData(dataSource);
            }
            else if (e.Result is Exception)
            {
                // DoWork stores a caught exception as its Result, so an error appears as a single
                // row with the exception message in the Id column. A null Result, from a missing
                // session, changes nothing.
                LoadJobGridWithData(CreateLoadingErrorDataSource(((Exception)e.Result).Message));
            }
            
        }

        private void LoadJobGridWithData(object dataSource)
        {
            // Rebinding swaps the whole table. The grid columns map by DataPropertyName (Id, Type,
            // CreationDate, Object), so both the job table and the placeholder table fit.
            m_dataGrid.DataSource = dataSource;
            
            m_dataGrid.Refresh();
        }

        private void M_GetJobListWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // This runs on the worker thread and touches no controls; the session arrives as the
            // RunWorkerAsync argument. A null or non-CloudSession argument returns with a null
            // Result.
            var cfm = e.Argument as CloudSession;

            if (cfm == null)
            {
                return;
            }

            try
            {
                // One client is built per load from the session's S3 model. GetJobs is the
                // blocking call that keeps this work off the UI thread.
                var jobManager = new ImportExportClient(cfm.GetS3Model());
                DataTable dataSource = new DataTable(Resources.JobMemberCollection);
                dataSource.Columns.Add("Id", typeof (string));
                dataSource.Columns.Add("Type", typeof (string));
                dataSource.Columns.Add("CreationDate", typeof (DateTime));
                // The JobMember itself is stored so that the menu actions and formatting can get
                // it back from a grid row.
                dataSource.Columns.Add("Object", typeof (object));

                foreach (JobMember job in jobManager.GetJobs().Jobs)
                {
                    dataSource.Rows.Add(job.JobId, job.JobTypeString, job.CreationDate, job);
                }

                e.Result = dataSource;
            }
            catch (Exception ex)
            {
                ErrorLogger.LogError(Resources.strErrorChkList, ex);
                e.Result = ex;
            }
            // Cancellation is checked only after the fetch has finished; the request itself is not
            // interrupted. A cancelled result is then discarded by the completed handler.
            if (sender is BackgroundWorker && ((BackgroundWorker)sender).CancellationPending)
            {
                e.Cancel = true;
            }
        }



        private void JobList_Load(object sender, EventArgs e)
        { 
        } 

        /// <summary>
        /// Pressing OK cancels a running load so its result is dropped, using the same lock as
        /// RefreshAccount.
        /// </summary>
        private void BtnOK_Click(object sender, EventArgs e)
        {
           
            bool flag = false;
            try
            {
                // This is the expanded form of lock: flag becomes true only if the lock was taken,
                // and Exit runs only in that case.
                Monitor.Enter(this.m_syncStart, ref flag);
                if (this._worker != null && this._worker.IsBusy)
                {
                    this._worker.CancelAsync();
                }
            }
            finally
            {
                if (flag)
                {
                    Monitor.Exit(this.m_syncStart);
                }
            }
            
        }
        private void M_cboAccount_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Only a selection that is a CloudSession triggers a reload; anything else leaves the
            // grid unchanged.
            var account = m_cboAccount.SelectedProfile as CloudSession;

            if (account == null)
            {
                return;
            }

            RefreshAccount();
        }
       
        private void RefreshAccount()
        {
            // The wait cursor is reset by the completed handler, or by the catch below if starting
            // the load throws.
            m_dataGrid.Cursor = Cursors.WaitCursor;

            try
            {
              
                    //Lock and operation do not allow more than one (another) operation at a time
                    lock (m_syncStart)
                    {
                        // The first load creates the worker, and a finished worker is reused. A
                        // busy BackgroundWorker cannot be started again, so a running one is asked
                        // to cancel and a new worker takes its place.
                        if (_worker == null)
                        {
                            _worker = new BackgroundWorker();
                            _worker.WorkerSupportsCancellation = true;
                            _worker.DoWork += M_GetJobListWorker_DoWork;
                            _worker.RunWorkerCompleted += M_GetJobListWorker_RunWorkerCompleted;
                        }
                        else if (_worker.IsBusy)
                        {
                            // The old worker keeps running until GetJobs returns; its completed
                            // handler then sees Cancelled and returns without touching the grid.
                            _worker.CancelAsync();
                            _worker = new BackgroundWorker();
                            _worker.WorkerSupportsCancellation = true;
                            _worker.DoWork += M_GetJobListWorker_DoWork;
                            _worker.RunWorkerCompleted += M_GetJobListWorker_RunWorkerCompleted;
                        }

                        // The placeholder row shows the retrieving message until
                        // RunWorkerCompleted replaces the table.
                        LoadJobGridWithData(CreateLoadingErrorDataSource(Resources.strRetrievingData));

                        _worker.RunWorkerAsync(m_cboAccount.SelectedProfile);
                    }
                
                
            }
            catch
            {
                m_dataGrid.Cursor = Cursors.Default;
                throw;
            }
            
        }

        private static DataTable CreateLoadingErrorDataSource(string strErrorLoading)
        {
            // This table has the same field names as the job table, so the bound grid columns
            // still match. CreationDate is typed string here so that an empty string fits.
            DataTable dataSource = new DataTable(Resources.JobMemberCollection);
            dataSource.Columns.Add("Id", typeof(string));
            dataSource.Columns.Add("Type", typeof(string));
            dataSource.Columns.Add("CreationDate", typeof(string));
            dataSource.Columns.Add("Object", typeof(object));
            
            // Only three values are supplied, so Object stays DBNull; every handler reads that as
            // "no job".
            dataSource.Rows.Add(strErrorLoading, string.Empty, string.Empty);
            return dataSource;
        }


        /// <summary>
        /// Cancels each selected job that is not already canceled, with one client per job, then
        /// reloads the list so the new state shows.
        /// </summary>
        private void M_btnCancelJob_Click(object sender, EventArgs e)
        {
            if (m_cboAccount.SelectedProfile == null)
            {
                return;
            }

            var account = m_cboAccount.SelectedProfile as CloudSession;

            if (account == null)
            {
                return;
            }

            Cursor = Cursors.WaitCursor;
            try
            {
                foreach (DataGridViewRow row in m_dataGrid.SelectedRows)
                {
                    var job = row.Cells[C_JOB_OBJECT_INDEX].Value as JobMember;

                    if (job == null || job.IsCanceled)
                    {
                        continue;
                    }

                    var jobManager = new ImportExportClient(account.GetS3Model());

                    jobManager.CancelJob(job.JobId);
                }

            }
            catch (Exception ex)
            {
                ErrorLogger.LogError(Resources.strErrorChkList, ex);
                throw;
            }
            finally
            {
                Cursor = Cursors.Default;
            }
            //refresh job list
            RefreshAccount();
        }

        /// <summary>
        /// Fetches the status of the first selected job synchronously and shows it in a modal
        /// JobStatusDialog, which is disposed after it closes.
        /// </summary>
        private void M_btnJobStatus_Click(object sender, EventArgs e)
        {
            if (m_cboAccount.SelectedProfile == null)
            {
                return;
            }

            var account = m_cboAccount.SelectedProfile as CloudSession;

            if (account == null)
            {
                return;
            }

            if (m_dataGrid.SelectedRows.Count > 0)
            {
                var job = m_dataGrid.SelectedRows[0].Cells[C_JOB_OBJECT_INDEX].Value as JobMember;

                if (job == null)
                {
                    return;
                }

                Cursor = Cursors.WaitCursor;
                try
                {
                    
                    var jobManager = new ImportExportClient(account.GetS3Model());
                    GetStatusResult status = jobManager.GetJobStatus(job.JobId);

                    var dlg = new JobStatusDialog(account, status);
                    dlg.ShowDialog(this);
                    dlg.Dispose();
                }
                catch (Exception ex)
                {
                    ErrorLogger.LogError(Resources.strErrorChkList, ex);
                    throw;
                }
                finally
                {
                    Cursor = Cursors.Default;
                }
            }
        
        }

        /// <summary>
        /// Generates log file for selected job.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void M_btnGetLogFile_Click(object sender, EventArgs e)
        {
            // Opens the ImportExportWizard for the first selected job, passing whether it is an
            // export job, its id and the account's S3 model.
            var account = m_cboAccount.SelectedProfile as CloudSession;

            if (account == null)
            {
                return;
            }

            if (m_dataGrid.SelectedRows.Count > 0)
            {
                var job = m_dataGrid.SelectedRows[0].Cells[C_JOB_OBJECT_INDEX].Value as JobMember;

                if (job == null)
                {
                    return;
                }

                Cursor = Cursors.WaitCursor;
                try
                {
                    S3Settings settings = (S3Settings)account.GetSettings();
                    var dlg = new ImportExportWizard(job.JobType == JobType.Export, job.JobId, account.GetS3Model());
                    dlg.ShowDialog(this);
                }

                finally
                {
                    Cursor = Cursors.Default;
                }
            }
        }

        /// <summary>
        /// This is called for each cell as it is formatted. Rows of canceled jobs get italic grey
        /// text.
        /// </summary>
        private void M_dataGrid_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            var job = m_dataGrid.Rows[e.RowIndex].Cells[C_JOB_OBJECT_INDEX].Value as JobMember;

            if (job != null && job.IsCanceled)
            {
                e.CellStyle.Font = new System.Drawing.Font(e.CellStyle.Font, 
                                                            e.CellStyle.Font.Style | System.Drawing.FontStyle.Italic);

                e.CellStyle.ForeColor = System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.GrayText);

                // Only the Id cell gets the canceled suffix, and only on the displayed value, not
                // on the bound data.
                if (e.ColumnIndex == m_dataGrid.Columns[C_ID_COLUMN_INDEX].Index)
                {
                    e.Value = e.Value + Resources.strCanceled;
                }
            }
        }

        /// <summary>
        /// This disposes the components container, which owns the context menu, and then the base
        /// dialog.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Forms Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(JobList));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.m_dataGrid = new System.Windows.Forms.DataGridView();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn7 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.m_cboAccount = new TorbeRo.Explorer.Console.Controls.AccountComboBox();
            this.m_lblSelectAccount = new System.Windows.Forms.Label();
            this.m_cmGridPopup = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.m_cancelJob = new System.Windows.Forms.ToolStripMenuItem();
            this.m_btnJobStatus = new System.Windows.Forms.ToolStripMenuItem();
            this.m_btnGetLogFile = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.m_dataGrid)).BeginInit();
            this.m_cmGridPopup.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "m_btnCancel");
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "m_btnOK");
            this.btnOK.Click += new System.EventHandler(this.BtnOK_Click);
            // 
            // bottomLine
            // 
            resources.ApplyResources(this.bottomLine, "m_MainLine");
            // 
            // m_dataGrid
            // 
            this.m_dataGrid.AllowUserToAddRows = false;
            this.m_dataGrid.AllowUserToDeleteRows = false;
            this.m_dataGrid.AllowUserToResizeRows = false;
            resources.ApplyResources(this.m_dataGrid, "m_dataGrid");
            this.m_dataGrid.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.m_dataGrid.BackgroundColor = System.Drawing.SystemColors.Window;
            this.m_dataGrid.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.m_dataGrid.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            this.m_dataGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.m_dataGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewTextBoxColumn1,
            this.dataGridViewTextBoxColumn3,
            this.dataGridViewTextBoxColumn5,
            this.dataGridViewTextBoxColumn7});
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle1.Padding = new System.Windows.Forms.Padding(3, 0, 0, 0);
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.m_dataGrid.DefaultCellStyle = dataGridViewCellStyle1;
            this.m_dataGrid.Name = "m_dataGrid";
            this.m_dataGrid.ReadOnly = true;
            this.m_dataGrid.RowHeadersVisible = false;
            this.m_dataGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.m_dataGrid.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.M_dataGrid_CellFormatting);
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.DataPropertyName = "Id";
            resources.ApplyResources(this.dataGridViewTextBoxColumn1, "dataGridViewTextBoxColumn1");
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            // 
            // dataGridViewTextBoxColumn3
            // 
            this.dataGridViewTextBoxColumn3.DataPropertyName = "Type";
            resources.ApplyResources(this.dataGridViewTextBoxColumn3, "dataGridViewTextBoxColumn3");
            this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
            this.dataGridViewTextBoxColumn3.ReadOnly = true;
            // 
            // dataGridViewTextBoxColumn5
            // 
            this.dataGridViewTextBoxColumn5.DataPropertyName = "CreationDate";
            resources.ApplyResources(this.dataGridViewTextBoxColumn5, "dataGridViewTextBoxColumn5");
            this.dataGridViewTextBoxColumn5.Name = "dataGridViewTextBoxColumn5";
            this.dataGridViewTextBoxColumn5.ReadOnly = true;
            // 
            // dataGridViewTextBoxColumn7
            // 
            this.dataGridViewTextBoxColumn7.DataPropertyName = "Object";
            resources.ApplyResources(this.dataGridViewTextBoxColumn7, "dataGridViewTextBoxColumn7");
            this.dataGridViewTextBoxColumn7.Name = "dataGridViewTextBoxColumn7";
            this.dataGridViewTextBoxColumn7.ReadOnly = true;
            // 
            // m_cboAccount
            // 
            resources.ApplyResources(this.m_cboAccount, "m_cboAccount");
            this.m_cboAccount.Name = "m_cboAccount";
            this.m_cboAccount.SelectedIndexChanged += new System.EventHandler(this.M_cboAccount_SelectedIndexChanged);
            // 
            // m_lblSelectAccount
            // 
            resources.ApplyResources(this.m_lblSelectAccount, "m_lblSelectAccount");
            this.m_lblSelectAccount.Name = "m_lblSelectAccount";
            // 
            // m_cmGridPopup
            // 
            this.m_cmGridPopup.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_cancelJob,
            this.m_btnJobStatus,
            this.m_btnGetLogFile});
            this.m_cmGridPopup.Name = "m_cmGridPopup";
            resources.ApplyResources(this.m_cmGridPopup, "m_cmGridPopup");
            // 
            // m_cancelJob
            // 
            this.m_cancelJob.Name = "m_cancelJob";
            resources.ApplyResources(this.m_cancelJob, "m_cancelJob");
            this.m_cancelJob.Click += new System.EventHandler(this.M_btnCancelJob_Click);
            // 
            // m_btnJobStatus
            // 
            this.m_btnJobStatus.Name = "m_btnJobStatus";
            resources.ApplyResources(this.m_btnJobStatus, "m_btnJobStatus");
            this.m_btnJobStatus.Click += new System.EventHandler(this.M_btnJobStatus_Click);
            // 
            // m_btnGetLogFile
            // 
            this.m_btnGetLogFile.Name = "m_btnGetLogFile";
            resources.ApplyResources(this.m_btnGetLogFile, "m_btnGetLogFile");
            this.m_btnGetLogFile.Click += new System.EventHandler(this.M_btnGetLogFile_Click);
            // 
            // JobList
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_lblSelectAccount);
            this.Controls.Add(this.m_cboAccount);
            this.Controls.Add(this.m_dataGrid);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.Name = "JobList";
            this.Load += new System.EventHandler(this.JobList_Load);
            this.Controls.SetChildIndex(this.m_dataGrid, 0);
            this.Controls.SetChildIndex(this.m_cboAccount, 0);
            this.Controls.SetChildIndex(this.m_lblSelectAccount, 0);
            ((System.ComponentModel.ISupportInitialize)(this.m_dataGrid)).EndInit();
            this.m_cmGridPopup.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// These fields are designer-created. m_cmGridPopup item order matters, because
        /// M_dataGrid_MouseClick enables items by index.
        /// </summary>
        private DataGridView m_dataGrid;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn5;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn7;
        private Label m_lblSelectAccount;
        private Controls.AccountComboBox m_cboAccount;
        private ContextMenuStrip m_cmGridPopup;
        private ToolStripMenuItem m_cancelJob;
        private ToolStripMenuItem m_btnJobStatus;
        private ToolStripMenuItem m_btnGetLogFile;
        #endregion
    }
}

/*
 * Loads the access control list of the selected storage items on a background worker and shows
 * each principal with five permission flags in a grid. The user can add, remove, reset or toggle
 * these flags, then submit a modify-ACL command. SetObjects must be called before the form loads,
 * because the Load handler starts the worker that reads the selection. The worker builds an
 * AclPrincipalMap and a folder flag, and the completion handler stores them, picks the status mode
 * and fills the grid. Each button or cell edit changes the map in place, sets the modified flag
 * and rebuilds the grid from the map. OK then enqueues a command that carries that same map.
 */
namespace TorbeRo.Explorer.Console.Dialogs
{
    using System;
    using System.ComponentModel;
    using System.Collections.Generic;
    using System.Data;
    using System.Drawing;
    using System.Windows.Forms;
    using TorbeRo.Explorer.Console.Options;
    using TorbeRo.Explorer.Console.Properties;
    using TorbeRo.Shared.Dialogs;
    using TorbeRo.Base.Data;
    using TorbeRo.Base.IO;
    using TorbeRo.Client.Command;
    using TorbeRo.Client.IO;
    using TextData;
    using CommandType = TorbeRo.Client.Command.CommandType;

    public class AclHorisontal : BaseDialog
    {
        /// <summary>
        /// Stores the selection that the worker and CreateCommand read, so it must run before the
        /// form is shown.
        /// </summary>
        public void SetObjects(List<StorageItem> aObject) 
        {          
            _objects = aObject;
            // Only the first item decides bucket mode and supplies the bucket name. An empty list
            // counts as neither a bucket nor a multiple selection.
            if (aObject.Count > 0 && aObject[0].ItemType == ObjectType.Bucket)
            {
                _isBucket = true;
                _bucketName = aObject[0].Name;
            }                
            else
            {
                _isBucket = false;
            }

            // This flag only changes the wording of the bucket status messages in
            // SetAclObjectType.
            _isMultiple = aObject.Count > 1;
        }

        public AclOptions2 CommandOptions
        {
            get { return m_commandOptions; }
            private set { m_commandOptions = value; }
        }

        private string _bucketName = string.Empty;

        public AclHorisontal()
		{            
            InitializeComponent();
		}
                 
        /// <summary>
        /// A new worker is created on each Load. The edit buttons, grid and recursive checkbox are
        /// enabled only in the completion handler, once the ACL has arrived.
        /// </summary>
        private void AclHorisontal_Load(object sender, System.EventArgs e)
        {
            backgroundWorker1 = new BackgroundWorker();
            backgroundWorker1.WorkerSupportsCancellation = true;
            backgroundWorker1.DoWork += new DoWorkEventHandler(backgroundWorker1_DoWork);
            backgroundWorker1.RunWorkerCompleted += new RunWorkerCompletedEventHandler(backgroundWorker1_RunWorkerCompleted);
            backgroundWorker1.RunWorkerAsync();
        }

        private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // The early return is required: reading Result on a cancelled run throws
            // InvalidOperationException.
            if (e.Cancelled) return;
            // DoWork passes back either a two-element array (folder flag, ACL map) or the caught
            // exception. Because exceptions are caught there, e.Error is not consulted.
            if (e.Result is object[])
            {
                object[] results = (object[]) e.Result;
                m_objectIsCloudFolder = (bool)results[0];
                m_acl = (AclPrincipalMap)results[1];

                // The display mode is chosen before the grid is filled, and it needs both m_acl
                // and m_objectIsCloudFolder to be set first.
                UpdateDisplayMode(true);                
                btnDefaultE.Enabled = btnResetAcl.Enabled = btnAddUser.Enabled = true;
                dgvAclInfo.Enabled = cbSetACLRecursively.Enabled = true;
                FillAclDataTable(0);
            }
            if (e.Result is Exception)
            {
                statusLabel.Text = ((Exception)e.Result).Message;
                ErrorForm.ShowError(this, Resources.strErrorIsOccurred, (Exception)e.Result);
            }
        }

        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                AclPrincipalMap acl = new AclPrincipalMap(_objects, Me(), Permission(), Other());

                // Test if the Explorer file is in Clouud Folder 
                bool objStatus = true; 
                // The flag stays true unless some AccountContext or FileItem2 in the selection has
                // an ItemType other than Folder. Items of other types never clear it, so an empty
                // selection also yields true.
                foreach (StorageItem xa in _objects)  // Test all selected files 
                {
                    if ((xa is AccountContext) || (xa is FileItem2))
                      if (xa.ItemType != ObjectType.Folder)         
                     {
                        objStatus = false;
                        break;
                    }           
                }
                 e.Result = new object[] { objStatus, acl };
            }
            catch (Exception exception)
            {
                e.Result = exception;
            }
            // Cancellation is checked only after the work finishes. A cancelled run is then
            // dropped by the completion handler.
            if (backgroundWorker1.CancellationPending)
                e.Cancel = true;
        }
                
        /// <summary>
        /// Picks the grid row icon: the group picture for group principals, the single-user picture
        /// otherwise.
        /// </summary>
        private static Image GetImage(PrincipalPermissions principal)
        {
            if (!principal.IsGroup())             
                return Resources.user16x16;            

            return Resources.user_group16x16;
        }

        private BackgroundWorker backgroundWorker1;
        private List<StorageItem> _objects;
        private AclPrincipalMap m_acl;
        private bool _isMultiple;
        private bool m_objectIsCloudFolder;
        private bool _isBucket;
        /// <summary>
        /// Set by every ACL edit and by the recursive checkbox. FillAclDataTable copies it to
        /// btnOK.Enabled, so OK stays disabled until something changes.
        /// </summary>
        private bool _isModified;
        /// <summary>
        /// Created once by CreateDataModel and reused. Each refill clears it and adds the rows
        /// again.
        /// </summary>
        private DataTable m_gridData;                
        private AclOptions2 m_commandOptions;

        /// <summary>
        /// Wired to btnOK.Click. It builds the command from the current map and takes the first
        /// command item as the selected object, or null when there are none. It then enqueues the
        /// command through the command factory and keeps the returned options in CommandOptions.
        /// </summary>
        private void btnOther_Click(object sender, System.EventArgs e)
        {
            Cursor = Cursors.WaitCursor;
            try
            {
                CommandRequest order = CreateCommand();
                StorageItem selectedObject = null;
                if (order.GetItems() != null && order.GetItems().Count > 0)
                {
                    selectedObject = order.GetItems()[0] as StorageItem;
                }               
                CommandOptions = CommandDispatcher.GetInstance().Enqueue(OptionsFactory.Factory.GetCommandFactory(order.GetCommandType(), selectedObject, order.GetDestination()), order, false);

            }
            finally
            {
                // The cursor is restored in finally, so a failing enqueue still leaves the default
                // cursor.
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Bucket example: a group with ListObjects 1 gives BucketShare at once. A group with only
        /// JustRead 1 makes test true and gives BucketSpecific. If every non-owner principal is all
        /// zeros, the result is BucketPrivate. Non-bucket selections always use ObjectsSpecific.
        /// </summary>
        public void UpdateDisplayMode(bool setGroupVisibility)
        {
            AclDisplayMode objectType = AclDisplayMode.ObjectsSpecific;

            if (_isBucket)
            {
                bool isPrivate = true;
                if (m_acl != null)
                {
                    foreach (KeyValuePair<string, PrincipalPermissions> pair in m_acl.GetList())
                    {
                        switch (pair.Value.Principal.PrincipalType)
                        {

                            case (PrincipalType.Group):
                                if (pair.Value.ListObjects == 1)    //is this Public read
                                {
                                    SetAclObjectType(AclDisplayMode.BucketShare, setGroupVisibility);
                                    return;      // bucket is public
                                }
                                else
                                    // cearch for other permissions
                                    if (isPrivate && test(pair.Value))
                                        isPrivate = false; 

                                break;

                            // Owner entries never affect the private/specific decision, whatever
                            // their flags.
                            case (PrincipalType.Owner):
                                // ignore
                                break;

                            default:

                                if (isPrivate && test(pair.Value))
                                    isPrivate = false;
                                break;

                        }
                    }
                }

                objectType = isPrivate ? AclDisplayMode.BucketPrivate : AclDisplayMode.BucketSpecific;

            }
            SetAclObjectType(objectType, setGroupVisibility);
        }

        /// <summary>
        /// True when any of the five permission flags is non-zero. For example, 0+0+1+0+0 = 1 gives
        /// true.
        /// </summary>
        static bool test(PrincipalPermissions pair)
        {
            int summ = pair.JustRead + pair.ListObjects + pair.Write + pair.ReadAcl + pair.WriteAcl;
            return (summ != 0);
        }
       

        private static string Me()
        {
            return null;
        }

        private static string Permission()
        {
            return null;
        }

        private static string Other()
        {
            return null;
        }

        /// <summary>
        /// The command carries the live m_acl instance edited in the grid. The checkbox decides
        /// between the recursive and the plain modify type.
        /// </summary>
        public CommandRequest CreateCommand()
        {
            return new CommandRequest(_objects, cbSetACLRecursively.Checked ? CommandType.ModifyACLRecursive : CommandType.ModifyACL, m_acl);
        }

        /// <summary>
        /// Sets the status icon and text. For bucket modes with several items selected, an extra
        /// string is formatted into the message. For object mode, the folder flag from the worker
        /// switches between a warning and the normal text.
        /// </summary>
        private void SetAclObjectType(AclDisplayMode objectType, bool setGroupVisibility)
        {
            switch (objectType)
            {
                case AclDisplayMode.BucketSpecific:
                    statusIcon.Image = Resources.bucket_acl;
                    statusLabel.Text = string.Format(Resources.strAclBucketSpecific, _isMultiple ? StringTable.jA() : string.Empty);
                    break;
                case AclDisplayMode.BucketPrivate:
                    statusIcon.Image = Resources.bucket_acl_private;
                    statusLabel.Text = string.Format(Resources.strAclBucketPrivate, _isMultiple ? StringTable.jA() : string.Empty);
                    break;
                case AclDisplayMode.BucketShare:
                    statusIcon.Image = Resources.bucket_acl_share;
                    statusLabel.Text = string.Format(Resources.strAclBucketShare, _isMultiple ? StringTable.jA() : string.Empty);
                    break;
                default:
                    if (m_objectIsCloudFolder)
                    {
                        statusIcon.Image = Resources.warning32;
                        statusLabel.Text = Resources.strWarningAclForVirtualFolder;
                    }
                    else
                    { 
                        statusIcon.Image = Resources.options;
                        statusLabel.Text = Resources.strAclObjectsSpecific;
                    }
                    break;
                
            }            
        }

        /// <summary>
        /// The column order matters: index 1 holds the PrincipalPermissions object, and indexes 3
        /// to 7 hold JustRead, ListObjects, Write, ReadAcl and WriteAcl.
        /// dgvAclInfo_CellContentClick relies on these positions.
        /// </summary>
        private DataTable CreateDataModel()
        {
            if (m_gridData == null)
            {
                m_gridData = new DataTable();
                m_gridData.Columns.Add(StringTable.ga(), typeof(Image));
                m_gridData.Columns.Add(StringTable.HH(), typeof(object));
                m_gridData.Columns.Add(StringTable.Ui(), typeof(string));
                m_gridData.Columns.Add(StringTable.UJ(), typeof(int));
                m_gridData.Columns.Add(StringTable.Uj(), typeof(int));
                m_gridData.Columns.Add(StringTable.UK(), typeof(int));
                m_gridData.Columns.Add(StringTable.Uk(), typeof(int));
                m_gridData.Columns.Add(StringTable.UL(), typeof(int));
            }
            return m_gridData;
        }

        /// <summary>
        /// Rebuilds every row from m_acl, in the order GetList returns, and rebinds the grid. It
        /// then selects rowNumber only if that row exists, for example row 0 of an empty grid is
        /// skipped.
        /// </summary>
        private void FillAclDataTable(int rowNumber)
        {
            CreateDataModel().Clear();
            if (m_acl != null)
            {
                foreach (KeyValuePair<string, PrincipalPermissions> pair in m_acl.GetList())
                {
                    CreateDataModel().Rows.Add(new object[] { GetImage(pair.Value), pair.Value, pair.Value.Name, pair.Value.JustRead, pair.Value.ListObjects, pair.Value.Write, pair.Value.ReadAcl, pair.Value.WriteAcl });
                }
            }
            dgvAclInfo.DataSource = CreateDataModel();
            if (dgvAclInfo.Rows.Count > rowNumber)
            {
                dgvAclInfo.Rows[rowNumber].Selected = true;
            }

            btnOK.Enabled = _isModified;
        }

        private void btnAddUser_Click(object sender, System.EventArgs e)
        {
            using (AddUser dlg = new AddUser())
            {
                if (DialogResult.OK == dlg.ShowDialog(this))
                {
                    // The new principal always lands in the map. Selection then returns to row 0,
                    // not to the added row.
                    m_acl.Add(dlg.Principal, dlg.Permissions);
                    _isModified = true;
                    FillAclDataTable(0);
                }
            }
        }

        private void btnRemoveUser_Click(object sender, System.EventArgs e)
        {
            if (dgvAclInfo.SelectedRows.Count > 0)
            {
                // The row is taken from the grid row's bound item, so the lookup holds when the
                // grid is sorted.
                PrincipalPermissions selectedPrincipal = (PrincipalPermissions)((DataRowView)dgvAclInfo.SelectedRows[0].DataBoundItem).Row[StringTable.HH()];
                DialogResult dlgResult = MessageBox.Show(this,
                    string.Format(Resources.strDoYouReallyWantDeleteACL, selectedPrincipal.Name),
                    OptionsFactory.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (dlgResult == DialogResult.Yes)
                {
                    try
                    {
                        m_acl.Remove(selectedPrincipal.Name);
                        _isModified = true;
                        FillAclDataTable(0);
                    }
                    catch (Exception ex)
                    {
                        ErrorForm.ShowError(this, Resources.strErrorIsOccurred, ex);
                    }
                }
            }
        }

        /// <summary>
        /// Groups and the owner cannot be removed, so the remove button stays disabled for them.
        /// Any other selected principal enables it.
        /// </summary>
        private void dgvAclInfo_SelectionChanged(object sender, System.EventArgs e)
        {
            if (dgvAclInfo.SelectedRows.Count > 0)
            {                
                PrincipalPermissions selectedPrincipal = (PrincipalPermissions)((DataRowView)dgvAclInfo.SelectedRows[0].DataBoundItem).Row[StringTable.HH()];
                btnRemoveUser.Enabled = !selectedPrincipal.IsGroup();
                if (selectedPrincipal != null && selectedPrincipal.Principal.PrincipalType == PrincipalType.Owner)
                {
                    btnRemoveUser.Enabled = false;
                    return;
                }

            }
            else
            {
                btnRemoveUser.Enabled = false;
            }
        }

        /// <summary>
        /// Sets ListObjects only on the first group principal found. With no group, no flag
        /// changes, but the dialog is still marked modified.
        /// </summary>
        private void btnPublicRead_Click(object sender, System.EventArgs e)
        {
            foreach (KeyValuePair<string, PrincipalPermissions> pair in m_acl.GetList())
            {
                if (pair.Value.Principal.PrincipalType == PrincipalType.Group)
                {
                    pair.Value.ListObjects = 1;
                    break;
                }
            }

            _isModified = true;
            FillAclDataTable(0);
        
        }

        /// <summary>
        /// Group, AuthUsers and Canon principals keep their entries with all five flags set to 0.
        /// The owner is left untouched, and every other principal is removed.
        /// </summary>
        private void btnResetAcl_Click(object sender, EventArgs e)
        {
            List<string> deleteKeys = new List<string>();

            foreach (KeyValuePair<string, PrincipalPermissions> pair in m_acl.GetList())
            {

                switch (pair.Value.Principal.PrincipalType)
                {
                    case (PrincipalType.Group):
                    case (PrincipalType.AuthUsers):
                    case (PrincipalType.Canon):
                        pair.Value.JustRead = 0;
                        pair.Value.ListObjects = 0;
                        pair.Value.Write = 0;
                        pair.Value.ReadAcl = 0;
                        pair.Value.WriteAcl = 0;
                        break;
                    case (PrincipalType.Owner):
                        break;
                    default:
                        deleteKeys.Add(pair.Key);
                        break;

                }
            }

            // Removal waits until after the loop, so the map is not changed while GetList is being
            // enumerated.
            foreach (string delete in deleteKeys)
            {
                m_acl.Remove(delete);
            }
            _isModified = true;
            FillAclDataTable(0);
        }


        private void dgvAclInfo_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // Columns 3 to 7 are the permission checkboxes, and RowIndex -1 is the header row.
            // Clicks anywhere else are ignored.
            if (e.ColumnIndex >= 3 && e.RowIndex >= 0)
            {
                // Toggle rule: 1 becomes 0, and any other value, including the indeterminate 2,
                // becomes 1.
                var newValue = (int)dgvAclInfo.Rows[e.RowIndex].Cells[e.ColumnIndex].Value == 1 ? 0 : 1;
                var principal = (PrincipalPermissions)dgvAclInfo.Rows[e.RowIndex].Cells[1].Value;

                // permissions changed

                switch (e.ColumnIndex)
                {
                    case 3:
                        principal.JustRead = newValue;
                        break;
                    case 4:
                        principal.ListObjects = newValue;
                        break;
                    case 5:
                        principal.Write = newValue;
                        break;
                    case 6:
                        principal.ReadAcl = newValue;
                        break;
                    case 7:
                        principal.WriteAcl = newValue;
                        break;
                }

                _isModified = true;
                // The grid is rebuilt with the clicked row reselected. The status is then
                // refreshed with false for the group-visibility argument.
                FillAclDataTable(e.RowIndex);
                UpdateDisplayMode(false);
            }
        }

        private void dgvAclInfo_CellContentDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // Double-clicking a cell's content runs the same toggle as a single click.
            dgvAclInfo_CellContentClick(sender, e);
        }

        /// <summary>
        /// Wired to the recursive checkbox's CheckedChanged. Changing the command type counts as a
        /// modification, so OK becomes available even when the map is untouched.
        /// </summary>
        private void btnSetDefaults_Click(object sender, EventArgs e)
        {
            btnOK.Enabled = _isModified = true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private IContainer components;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AclHorisontal));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            this.dgvAclInfo = new System.Windows.Forms.DataGridView();
            this.dataGridViewImageColumn1 = new System.Windows.Forms.DataGridViewImageColumn();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewCheckBoxColumn1 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.dataGridViewCheckBoxColumn2 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.dataGridViewCheckBoxColumn3 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.dataGridViewCheckBoxColumn4 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.dataGridViewCheckBoxColumn5 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.statusLabel = new System.Windows.Forms.Label();
            this.statusIcon = new System.Windows.Forms.PictureBox();
            this.btnAddUser = new System.Windows.Forms.Button();
            this.btnRemoveUser = new System.Windows.Forms.Button();
            this.cbSetACLRecursively = new System.Windows.Forms.CheckBox();
            this.btnDefaultE = new System.Windows.Forms.Button();
            this.btnResetAcl = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dgvAclInfo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusIcon)).BeginInit();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Click += new System.EventHandler(this.btnOther_Click);
            // 
            // bottomLine
            // 
            resources.ApplyResources(this.bottomLine, "bottomLine");
            // 
            // dgvAclInfo
            // 
            this.dgvAclInfo.AllowUserToAddRows = false;
            this.dgvAclInfo.AllowUserToDeleteRows = false;
            this.dgvAclInfo.AllowUserToResizeColumns = false;
            this.dgvAclInfo.AllowUserToResizeRows = false;
            resources.ApplyResources(this.dgvAclInfo, "dgvAclInfo");
            this.dgvAclInfo.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvAclInfo.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dgvAclInfo.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.dgvAclInfo.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            this.dgvAclInfo.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvAclInfo.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewImageColumn1,
            this.dataGridViewTextBoxColumn1,
            this.dataGridViewTextBoxColumn2,
            this.dataGridViewCheckBoxColumn1,
            this.dataGridViewCheckBoxColumn2,
            this.dataGridViewCheckBoxColumn3,
            this.dataGridViewCheckBoxColumn4,
            this.dataGridViewCheckBoxColumn5});
            dataGridViewCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle.Font = new System.Drawing.Font(global::TextData.StringTable.CachedString6(), 8.25F);
            dataGridViewCellStyle.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle.Padding = new System.Windows.Forms.Padding(3, 0, 0, 0);
            dataGridViewCellStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvAclInfo.DefaultCellStyle = dataGridViewCellStyle;
            this.dgvAclInfo.MultiSelect = false;
            this.dgvAclInfo.Name = "dgvAclInfo";
            this.dgvAclInfo.RowHeadersVisible = false;
            this.dgvAclInfo.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvAclInfo.CellContentDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvAclInfo_CellContentDoubleClick);
            this.dgvAclInfo.SelectionChanged += new System.EventHandler(this.dgvAclInfo_SelectionChanged);
            this.dgvAclInfo.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvAclInfo_CellContentClick);
            // 
            // dataGridViewImageColumn1
            // 
            this.dataGridViewImageColumn1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.dataGridViewImageColumn1.DataPropertyName = "Image";
            this.dataGridViewImageColumn1.FillWeight = 20F;
            this.dataGridViewImageColumn1.Frozen = true;
            this.dataGridViewImageColumn1.HeaderText = Resources.strEnabledDescription;
            this.dataGridViewImageColumn1.Name = "dgiImage";
            this.dataGridViewImageColumn1.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            resources.ApplyResources(this.dataGridViewImageColumn1, "dgiImage");
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.DataPropertyName = "Object";
            this.dataGridViewTextBoxColumn1.DividerWidth = 15;
            resources.ApplyResources(this.dataGridViewTextBoxColumn1, "dgtPrincipal");
            this.dataGridViewTextBoxColumn1.Name = "dgtPrincipal";
            // 
            // dataGridViewTextBoxColumn2
            // 
            this.dataGridViewTextBoxColumn2.DataPropertyName = "Name";
            this.dataGridViewTextBoxColumn2.FillWeight = 100.909F;
            resources.ApplyResources(this.dataGridViewTextBoxColumn2, "dgtName");
            this.dataGridViewTextBoxColumn2.Name = "dgtName";
            this.dataGridViewTextBoxColumn2.ReadOnly = true;
            // 
            // dataGridViewCheckBoxColumn1
            // 
            this.dataGridViewCheckBoxColumn1.DataPropertyName = "JustRead";
            this.dataGridViewCheckBoxColumn1.FalseValue = "0";
            this.dataGridViewCheckBoxColumn1.FillWeight = 70F;
            resources.ApplyResources(this.dataGridViewCheckBoxColumn1, "dgcJustRead");
            this.dataGridViewCheckBoxColumn1.IndeterminateValue = "2";
            this.dataGridViewCheckBoxColumn1.Name = "dgcJustRead";
            this.dataGridViewCheckBoxColumn1.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewCheckBoxColumn1.ThreeState = true;
            this.dataGridViewCheckBoxColumn1.TrueValue = "1";
            // 
            // dataGridViewCheckBoxColumn2
            // 
            this.dataGridViewCheckBoxColumn2.DataPropertyName = "ListObjects";
            this.dataGridViewCheckBoxColumn2.FalseValue = "0";
            this.dataGridViewCheckBoxColumn2.FillWeight = 50F;
            resources.ApplyResources(this.dataGridViewCheckBoxColumn2, "dgcListObjects");
            this.dataGridViewCheckBoxColumn2.IndeterminateValue = "2";
            this.dataGridViewCheckBoxColumn2.Name = "dgcListObjects";
            this.dataGridViewCheckBoxColumn2.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewCheckBoxColumn2.ThreeState = true;
            this.dataGridViewCheckBoxColumn2.TrueValue = "1";
            // 
            // dataGridViewCheckBoxColumn3
            // 
            this.dataGridViewCheckBoxColumn3.DataPropertyName = "Write";
            this.dataGridViewCheckBoxColumn3.FalseValue = "0";
            this.dataGridViewCheckBoxColumn3.FillWeight = 50F;
            resources.ApplyResources(this.dataGridViewCheckBoxColumn3, "dgcWrite");
            this.dataGridViewCheckBoxColumn3.IndeterminateValue = "2";
            this.dataGridViewCheckBoxColumn3.Name = "dgcWrite";
            this.dataGridViewCheckBoxColumn3.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewCheckBoxColumn3.ThreeState = true;
            this.dataGridViewCheckBoxColumn3.TrueValue = "1";
            // 
            // dataGridViewCheckBoxColumn4
            // 
            this.dataGridViewCheckBoxColumn4.DataPropertyName = "ReadAcl";
            this.dataGridViewCheckBoxColumn4.FalseValue = "0";
            this.dataGridViewCheckBoxColumn4.FillWeight = 60F;
            resources.ApplyResources(this.dataGridViewCheckBoxColumn4, "dgcReadAcl");
            this.dataGridViewCheckBoxColumn4.IndeterminateValue = "2";
            this.dataGridViewCheckBoxColumn4.Name = "dgcReadAcl";
            this.dataGridViewCheckBoxColumn4.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewCheckBoxColumn4.ThreeState = true;
            this.dataGridViewCheckBoxColumn4.TrueValue = "1";
            // 
            // dataGridViewCheckBoxColumn5
            // 
            this.dataGridViewCheckBoxColumn5.DataPropertyName = "WriteAcl";
            this.dataGridViewCheckBoxColumn5.FalseValue = "0";
            this.dataGridViewCheckBoxColumn5.FillWeight = 60F;
            resources.ApplyResources(this.dataGridViewCheckBoxColumn5, "dgcWriteAcl");
            this.dataGridViewCheckBoxColumn5.IndeterminateValue = "2";
            this.dataGridViewCheckBoxColumn5.Name = "dgcWriteAcl";
            this.dataGridViewCheckBoxColumn5.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewCheckBoxColumn5.ThreeState = true;
            this.dataGridViewCheckBoxColumn5.TrueValue = "1";
            // 
            // statusLabel
            // 
            resources.ApplyResources(this.statusLabel, "lblAclObjectType");
            this.statusLabel.Name = "lblAclObjectType";
            // 
            // statusIcon
            // 
            this.statusIcon.Image = global::TorbeRo.Explorer.Console.Properties.Resources.options;
            resources.ApplyResources(this.statusIcon, "pictureBox1");
            this.statusIcon.Name = "pictureBox1";
            this.statusIcon.TabStop = false;
            // 
            // btnAddUser
            // 
            resources.ApplyResources(this.btnAddUser, "btnAddUser");
            this.btnAddUser.Name = "btnAddUser";
            this.btnAddUser.UseVisualStyleBackColor = true;
            this.btnAddUser.Click += new System.EventHandler(this.btnAddUser_Click);
            // 
            // btnRemoveUser
            // 
            resources.ApplyResources(this.btnRemoveUser, "btnRemoveUser");
            this.btnRemoveUser.Name = "btnRemoveUser";
            this.btnRemoveUser.UseVisualStyleBackColor = true;
            this.btnRemoveUser.Click += new System.EventHandler(this.btnRemoveUser_Click);
            // 
            // cbSetACLRecursively
            // 
            resources.ApplyResources(this.cbSetACLRecursively, "cbSetACLRecursively");
            this.cbSetACLRecursively.Name = "cbSetACLRecursively";
            this.cbSetACLRecursively.UseVisualStyleBackColor = true;
            this.cbSetACLRecursively.CheckedChanged += new System.EventHandler(this.btnSetDefaults_Click);
            // 
            // btnDefaultE
            // 
            resources.ApplyResources(this.btnDefaultE, "btnDefaultE");
            this.btnDefaultE.Name = "btnDefaultE";
            this.btnDefaultE.UseVisualStyleBackColor = true;
            this.btnDefaultE.Click += new System.EventHandler(this.btnPublicRead_Click);
            // 
            // btnResetAcl
            // 
            resources.ApplyResources(this.btnResetAcl, "btnResetAcl");
            this.btnResetAcl.Name = "btnResetAcl";
            this.btnResetAcl.UseVisualStyleBackColor = true;
            this.btnResetAcl.Click += new System.EventHandler(this.btnResetAcl_Click);
            // 
            // AclHorisontal
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnDefaultE);
            this.Controls.Add(this.btnResetAcl);
            this.Controls.Add(this.cbSetACLRecursively);
            this.Controls.Add(this.btnAddUser);
            this.Controls.Add(this.btnRemoveUser);
            this.Controls.Add(this.statusLabel);
            this.Controls.Add(this.statusIcon);
            this.Controls.Add(this.dgvAclInfo);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.MaximizeBox = true;
            this.Name = global::TextData.StringTable.Ur();
            this.Load += new System.EventHandler(this.AclHorisontal_Load);
            this.Controls.SetChildIndex(this.dgvAclInfo, 0);
            this.Controls.SetChildIndex(this.statusIcon, 0);
            this.Controls.SetChildIndex(this.statusLabel, 0);
            this.Controls.SetChildIndex(this.btnRemoveUser, 0);
            this.Controls.SetChildIndex(this.btnAddUser, 0);
            this.Controls.SetChildIndex(this.cbSetACLRecursively, 0);
            this.Controls.SetChildIndex(this.btnResetAcl, 0);
            this.Controls.SetChildIndex(this.btnDefaultE, 0);
            ((System.ComponentModel.ISupportInitialize)(this.dgvAclInfo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusIcon)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        private DataGridView dgvAclInfo;
        protected Label statusLabel;
        protected PictureBox statusIcon;
        private Button btnAddUser;
        private Button btnRemoveUser;
        private CheckBox cbSetACLRecursively;
        private Button btnResetAcl;
        private Button btnDefaultE;
        private DataGridViewImageColumn dataGridViewImageColumn1;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        /// <summary>
        /// The five permission columns are three-state checkboxes whose false, true and
        /// indeterminate values are "0", "1" and "2". They are bound to the int columns of the data
        /// table.
        /// </summary>
        private DataGridViewCheckBoxColumn dataGridViewCheckBoxColumn1;
        private DataGridViewCheckBoxColumn dataGridViewCheckBoxColumn2;
        private DataGridViewCheckBoxColumn dataGridViewCheckBoxColumn3;
        private DataGridViewCheckBoxColumn dataGridViewCheckBoxColumn4;
        private DataGridViewCheckBoxColumn dataGridViewCheckBoxColumn5;        

        /// <summary>
        /// UpdateDisplayMode picks one of these values and SetAclObjectType renders it.
        /// ObjectsSpecific covers every non-bucket selection.
        /// </summary>
        private enum AclDisplayMode
        {
            BucketSpecific = 0,
            BucketShare = 1,
            BucketPrivate = 2,
            ObjectsSpecific = 3
        }
    }
}

namespace TorbeRo.Explorer.Console.Dialogs
{
	partial class ObjectExpiration
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ObjectExpiration));
			this.listView = new System.Windows.Forms.ListView();
			this.clmnEnabled = new System.Windows.Forms.ColumnHeader();
			this.clmnDeleteObjects = new System.Windows.Forms.ColumnHeader();
			this.clmnChangeToIA = new System.Windows.Forms.ColumnHeader();
			this.clmnArchiveToGlacier = new System.Windows.Forms.ColumnHeader();
			this.clmnExpiration = new System.Windows.Forms.ColumnHeader();
			this.clmnChangeVersionToIA = new System.Windows.Forms.ColumnHeader();
			this.clmnVersionArchiveToGlacier = new System.Windows.Forms.ColumnHeader();
			this.clmnVersionExpiration = new System.Windows.Forms.ColumnHeader();
			this.btnRemove = new System.Windows.Forms.Button();
			this.btnEdit = new System.Windows.Forms.Button();
			this.btnAdd = new System.Windows.Forms.Button();
			this.lblDescription = new System.Windows.Forms.Label();
			this.backgroundGetConfiguration = new System.ComponentModel.BackgroundWorker();
			this.backgroundSaveConfiguration = new System.ComponentModel.BackgroundWorker();
			this.blockControl = new TorbeRo.Shared.Controls.BlockControl();
			this.noteControl = new TorbeRo.Shared.Controls.NoteControl();
			this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
			this.lblDescription1 = new System.Windows.Forms.Label();
			this.lblDescription2 = new System.Windows.Forms.Label();
			this.lblDescription3 = new System.Windows.Forms.Label();
			this.flowLayoutPanel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// btnCancel
			// 
			resources.ApplyResources(this.btnCancel, "btnCancel");
			// 
			// btnOK
			// 
			resources.ApplyResources(this.btnOK, "btnOK");
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// bottomLine
			// 
			resources.ApplyResources(this.bottomLine, "bottomLine");
			// 
			// listView
			// 
			resources.ApplyResources(this.listView, "listView");
			this.listView.CheckBoxes = true;
			this.listView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.clmnEnabled,
			this.clmnDeleteObjects,
			this.clmnChangeToIA,
			this.clmnArchiveToGlacier,
			this.clmnExpiration,
			this.clmnVersionArchiveToGlacier,
			this.clmnVersionExpiration});
			this.listView.FullRowSelect = true;
			this.listView.HideSelection = false;
			this.listView.Name = "listView";
			this.listView.UseCompatibleStateImageBehavior = false;
			this.listView.View = System.Windows.Forms.View.Details;
			this.listView.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.listView_ItemChecked);
			this.listView.SelectedIndexChanged += new System.EventHandler(this.listView_SelectedIndexChanged);
			this.listView.DoubleClick += new System.EventHandler(this.listView_DoubleClick);
			this.listView.Resize += new System.EventHandler(this.listView_Resize);
			// 
			// clmnEnabled
			// 
			resources.ApplyResources(this.clmnEnabled, "clmnEnabled");
			// 
			// clmnDeleteObjects
			// 
			resources.ApplyResources(this.clmnDeleteObjects, "clmnDeleteObjects");
			// 
			// clmnChangeToIA
			// 
			resources.ApplyResources(this.clmnChangeToIA, "clmnChangeToIA");
			// 
			// clmnArchiveToGlacier
			// 
			resources.ApplyResources(this.clmnArchiveToGlacier, "clmnArchiveToGlacier");
			// 
			// clmnExpiration
			// 
			resources.ApplyResources(this.clmnExpiration, "clmnExpiration");
			// 
			// clmnChangeVersionToIA
			// 
			resources.ApplyResources(this.clmnChangeVersionToIA, "clmnChangeVersionToIA");
			// 
			// clmnVersionArchiveToGlacier
			// 
			resources.ApplyResources(this.clmnVersionArchiveToGlacier, "clmnVersionArchiveToGlacier");
			// 
			// clmnVersionExpiration
			// 
			resources.ApplyResources(this.clmnVersionExpiration, "clmnVersionExpiration");
			// 
			// btnRemove
			// 
			resources.ApplyResources(this.btnRemove, "btnRemove");
			this.btnRemove.Name = "btnRemove";
			this.btnRemove.UseVisualStyleBackColor = true;
			this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
			// 
			// btnEdit
			// 
			resources.ApplyResources(this.btnEdit, "btnEdit");
			this.btnEdit.Name = "btnEdit";
			this.btnEdit.UseVisualStyleBackColor = true;
			this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
			// 
			// btnAdd
			// 
			resources.ApplyResources(this.btnAdd, "btnAdd");
			this.btnAdd.Name = "btnAdd";
			this.btnAdd.UseVisualStyleBackColor = true;
			this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
			// 
			// lblDescription
			// 
			resources.ApplyResources(this.lblDescription, "lblDescription");
			this.flowLayoutPanel1.SetFlowBreak(this.lblDescription, true);
			this.lblDescription.Name = "lblDescription";
			// 
			// backgroundGetConfiguration
			// 
			this.backgroundGetConfiguration.WorkerSupportsCancellation = true;
			this.backgroundGetConfiguration.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundGetConfiguration_DoWork);
			this.backgroundGetConfiguration.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundGetConfiguration_RunWorkerCompleted);
			// 
			// backgroundSaveConfiguration
			// 
			this.backgroundSaveConfiguration.WorkerSupportsCancellation = true;
			this.backgroundSaveConfiguration.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundSaveConfiguration_DoWork);
			this.backgroundSaveConfiguration.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundSaveConfiguration_RunWorkerCompleted);
			// 
			// blockControl
			// 
			resources.ApplyResources(this.blockControl, "blockControl");
			this.blockControl.BackColor = System.Drawing.SystemColors.Control;
			this.blockControl.Cursor = System.Windows.Forms.Cursors.WaitCursor;
			this.blockControl.Name = "blockControl";
			this.blockControl.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// noteControl
			// 
			this.noteControl.BackColor = System.Drawing.Color.Transparent;
			this.noteControl.BoldLabelText = "Note:";
			this.flowLayoutPanel1.SetFlowBreak(this.noteControl, true);
			resources.ApplyResources(this.noteControl, "noteControl");
			this.noteControl.Name = "noteControl";
			this.noteControl.TabStop = false;
			// 
			// flowLayoutPanel1
			// 
			this.flowLayoutPanel1.Controls.Add(this.noteControl);
			this.flowLayoutPanel1.Controls.Add(this.lblDescription);
			this.flowLayoutPanel1.Controls.Add(this.lblDescription1);
			this.flowLayoutPanel1.Controls.Add(this.lblDescription2);
			this.flowLayoutPanel1.Controls.Add(this.lblDescription3);
			resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
			this.flowLayoutPanel1.Name = "flowLayoutPanel1";
			// 
			// lblDescription1
			// 
			resources.ApplyResources(this.lblDescription1, "lblDescription1");
			this.lblDescription1.Name = "lblDescription1";
			// 
			// lblDescription2
			// 
			resources.ApplyResources(this.lblDescription2, "lblDescription2");
			this.lblDescription2.Name = "lblDescription2";
			// 
			// lblDescription3
			// 
			resources.ApplyResources(this.lblDescription3, "lblDescription3");
			this.lblDescription3.Name = "lblDescription3";
			// 
			// ObjectExpiration
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.flowLayoutPanel1);
			this.Controls.Add(this.listView);
			this.Controls.Add(this.btnRemove);
			this.Controls.Add(this.btnEdit);
			this.Controls.Add(this.btnAdd);
			this.Controls.Add(this.blockControl);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
			this.KeyPreview = true;
			this.Name = "ObjectExpiration";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ObjectExpiration_FormClosing);
			this.Load += new System.EventHandler(this.ObjectExpiration_Load);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ObjectExpiration_KeyDown);
			this.Controls.SetChildIndex(this.blockControl, 0);
			this.Controls.SetChildIndex(this.btnAdd, 0);
			this.Controls.SetChildIndex(this.btnEdit, 0);
			this.Controls.SetChildIndex(this.btnRemove, 0);
			this.Controls.SetChildIndex(this.listView, 0);
			this.Controls.SetChildIndex(this.flowLayoutPanel1, 0);
			this.flowLayoutPanel1.ResumeLayout(false);
			this.flowLayoutPanel1.PerformLayout();
			this.ResumeLayout(false);
		}

		private System.Windows.Forms.ListView listView;
		private System.Windows.Forms.ColumnHeader clmnEnabled;
		private System.Windows.Forms.ColumnHeader clmnDeleteObjects;
		private System.Windows.Forms.ColumnHeader clmnExpiration;
		private System.Windows.Forms.Button btnRemove;
		private System.Windows.Forms.Button btnEdit;
		private System.Windows.Forms.Button btnAdd;
		private System.Windows.Forms.Label lblDescription;
		private System.ComponentModel.BackgroundWorker backgroundGetConfiguration;
		private System.ComponentModel.BackgroundWorker backgroundSaveConfiguration;
		protected TorbeRo.Shared.Controls.BlockControl blockControl;
		private System.Windows.Forms.ColumnHeader clmnArchiveToGlacier;
		private TorbeRo.Shared.Controls.NoteControl noteControl;
		private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
		private System.Windows.Forms.Label lblDescription1;
		private System.Windows.Forms.Label lblDescription2;
		private System.Windows.Forms.Label lblDescription3;
		private System.Windows.Forms.ColumnHeader clmnVersionArchiveToGlacier;
		private System.Windows.Forms.ColumnHeader clmnChangeToIA;
		private System.Windows.Forms.ColumnHeader clmnVersionExpiration;
		private System.Windows.Forms.ColumnHeader clmnChangeVersionToIA;
	}
}

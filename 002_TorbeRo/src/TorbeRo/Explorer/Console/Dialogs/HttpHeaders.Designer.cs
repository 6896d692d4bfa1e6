namespace TorbeRo.Explorer.Console.Dialogs
{
    partial class HttpHeaders
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HttpHeaders));
            this.headersWorker = new System.ComponentModel.BackgroundWorker();
            this.normalPanel = new System.Windows.Forms.SplitContainer();
            this.keepHeadersOptions = new TorbeRo.Explorer.Console.Controls.KeepHeadersOptions();
            this.progressPanel = new System.Windows.Forms.SplitContainer();
            this.label1 = new System.Windows.Forms.Label();
            this.removeBtn = new System.Windows.Forms.Button();
            this.addBtn = new System.Windows.Forms.Button();
            this.changeHeaderBtn = new System.Windows.Forms.Button();
            this.headersLV = new System.Windows.Forms.ListView();
            this.nameCh = new System.Windows.Forms.ColumnHeader();
            this.valueCh = new System.Windows.Forms.ColumnHeader();
            this.flagCh = new System.Windows.Forms.ColumnHeader();
            this.noteControl1 = new TorbeRo.Shared.Controls.NoteControl();
            this.normalPanel.Panel1.SuspendLayout();
            this.normalPanel.Panel2.SuspendLayout();
            this.normalPanel.SuspendLayout();
            this.progressPanel.Panel1.SuspendLayout();
            this.progressPanel.Panel2.SuspendLayout();
            this.progressPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            // 
            // bottomLine
            // 
            resources.ApplyResources(this.bottomLine, "bottomLine");
            // 
            // headersWorker
            // 
            this.headersWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.headersWorker_DoWork);
            this.headersWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.headersWorker_RunWorkerCompleted);
            // 
            // normalPanel
            // 
            resources.ApplyResources(this.normalPanel, "normalPanel");
            this.normalPanel.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.normalPanel.Name = "normalPanel";
            // 
            // normalPanel.Panel1
            // 
            this.normalPanel.Panel1.Controls.Add(this.progressPanel);
            // 
            // normalPanel.Panel2
            // 
            this.normalPanel.Panel2.Controls.Add(this.keepHeadersOptions);
            // 
            // keepHeadersOptions
            // 
            resources.ApplyResources(this.keepHeadersOptions, "keepHeadersOptions");
            this.keepHeadersOptions.Name = "keepHeadersOptions";
            // 
            // progressPanel
            // 
            resources.ApplyResources(this.progressPanel, "progressPanel");
            this.progressPanel.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.progressPanel.Name = "progressPanel";
            // 
            // progressPanel.Panel1
            // 
            this.progressPanel.Panel1.Controls.Add(this.noteControl1);
            // 
            // progressPanel.Panel2
            // 
            this.progressPanel.Panel2.Controls.Add(this.label1);
            this.progressPanel.Panel2.Controls.Add(this.removeBtn);
            this.progressPanel.Panel2.Controls.Add(this.addBtn);
            this.progressPanel.Panel2.Controls.Add(this.changeHeaderBtn);
            this.progressPanel.Panel2.Controls.Add(this.headersLV);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // removeBtn
            // 
            resources.ApplyResources(this.removeBtn, "removeBtn");
            this.removeBtn.Name = "removeBtn";
            this.removeBtn.UseVisualStyleBackColor = true;
            this.removeBtn.Click += new System.EventHandler(this.removeBtn_Click);
            // 
            // addBtn
            // 
            resources.ApplyResources(this.addBtn, "addBtn");
            this.addBtn.Name = "addBtn";
            this.addBtn.UseVisualStyleBackColor = true;
            this.addBtn.Click += new System.EventHandler(this.addBtn_Click);
            // 
            // changeHeaderBtn
            // 
            resources.ApplyResources(this.changeHeaderBtn, "changeHeaderBtn");
            this.changeHeaderBtn.Name = "changeHeaderBtn";
            this.changeHeaderBtn.UseVisualStyleBackColor = true;
            this.changeHeaderBtn.Click += new System.EventHandler(this.changeHeaderBtn_Click);
            // 
            // headersLV
            // 
            resources.ApplyResources(this.headersLV, "headersLV");
            this.headersLV.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.nameCh,
            this.valueCh,
            this.flagCh});
            this.headersLV.FullRowSelect = true;
            this.headersLV.GridLines = true;
            this.headersLV.HideSelection = false;
            this.headersLV.MultiSelect = false;
            this.headersLV.Name = "headersLV";
            this.headersLV.UseCompatibleStateImageBehavior = false;
            this.headersLV.View = System.Windows.Forms.View.Details;
            this.headersLV.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.headersLV_ColumnClick);
            this.headersLV.SelectedIndexChanged += new System.EventHandler(this.headersLV_SelectedIndexChanged);
            this.headersLV.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.headersLV_MouseDoubleClick);
            this.headersLV.Resize += new System.EventHandler(this.headersLV_Resize);
            // 
            // nameCh
            // 
            resources.ApplyResources(this.nameCh, "nameCh");
            // 
            // valueCh
            // 
            resources.ApplyResources(this.valueCh, "valueCh");
            // 
            // flagCh
            // 
            resources.ApplyResources(this.flagCh, "flagCh");
            // 
            // noteControl1
            // 
            this.noteControl1.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.noteControl1, "noteControl1");
            this.noteControl1.Name = "noteControl1";
            // 
            // HttpHeaders
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.normalPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.MaximizeBox = true;
            this.Name = "HttpHeaders";
            this.Load += new System.EventHandler(this.HttpHeaders_Load);
            this.Controls.SetChildIndex(this.normalPanel, 0);
            this.normalPanel.Panel1.ResumeLayout(false);
            this.normalPanel.Panel2.ResumeLayout(false);
            this.normalPanel.ResumeLayout(false);
            this.progressPanel.Panel1.ResumeLayout(false);
            this.progressPanel.Panel2.ResumeLayout(false);
            this.progressPanel.Panel2.PerformLayout();
            this.progressPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.ComponentModel.BackgroundWorker headersWorker;
        private System.Windows.Forms.SplitContainer normalPanel;
        private Controls.KeepHeadersOptions keepHeadersOptions;
        private System.Windows.Forms.SplitContainer progressPanel;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button addBtn;
        private System.Windows.Forms.Button changeHeaderBtn;
        private System.Windows.Forms.Button removeBtn;
        private System.Windows.Forms.ListView headersLV;
        private System.Windows.Forms.ColumnHeader nameCh;
        private System.Windows.Forms.ColumnHeader valueCh;
        private System.Windows.Forms.ColumnHeader flagCh;
        private Shared.Controls.NoteControl noteControl1;

    }
}

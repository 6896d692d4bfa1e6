namespace TorbeRo.Explorer.Console.Controls
{
    partial class CheckAccountsControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CheckAccountsControl));
            this.lvAccounts = new System.Windows.Forms.ListView();
            this.stateImageList = new System.Windows.Forms.ImageList(this.components);
            this.lblAccounts = new System.Windows.Forms.Label();
            this.llSelectAll = new System.Windows.Forms.LinkLabel();
            this.lblSeparator = new System.Windows.Forms.Label();
            this.llClearAll = new System.Windows.Forms.LinkLabel();
            this.SuspendLayout();
            // 
            // lvAccounts
            // 
            resources.ApplyResources(this.lvAccounts, "lvAccounts");
            this.lvAccounts.CheckBoxes = true;
            this.lvAccounts.FullRowSelect = true;
            this.lvAccounts.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.lvAccounts.Name = "lvAccounts";
            this.lvAccounts.StateImageList = this.stateImageList;
            this.lvAccounts.UseCompatibleStateImageBehavior = false;
            this.lvAccounts.View = System.Windows.Forms.View.SmallIcon;
            this.lvAccounts.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.lvAccounts_ItemChecked);
            // 
            // stateImageList
            // 
            this.stateImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("stateImageList.ImageStream")));
            this.stateImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.stateImageList.Images.SetKeyName(0, "uncheck.png");
            this.stateImageList.Images.SetKeyName(1, "check.png");
            // 
            // lblAccounts
            // 
            resources.ApplyResources(this.lblAccounts, "lblAccounts");
            this.lblAccounts.Name = "lblAccounts";
            // 
            // llSelectAll
            // 
            resources.ApplyResources(this.llSelectAll, "llSelectAll");
            this.llSelectAll.Name = "llSelectAll";
            this.llSelectAll.TabStop = true;
            this.llSelectAll.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llSelectAll_LinkClicked);
            // 
            // lblSeparator
            // 
            resources.ApplyResources(this.lblSeparator, "lblSeparator");
            this.lblSeparator.Name = "lblSeparator";
            // 
            // llClearAll
            // 
            resources.ApplyResources(this.llClearAll, "llClearAll");
            this.llClearAll.Name = "llClearAll";
            this.llClearAll.TabStop = true;
            this.llClearAll.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llClearAll_LinkClicked);
            // 
            // CheckAccountsControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.llClearAll);
            this.Controls.Add(this.lblSeparator);
            this.Controls.Add(this.llSelectAll);
            this.Controls.Add(this.lblAccounts);
            this.Controls.Add(this.lvAccounts);
            resources.ApplyResources(this, "$this");
            this.Name = "CheckAccountsControl";
            this.Load += new System.EventHandler(this.CheckAccountsControl_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ListView lvAccounts;
        private System.Windows.Forms.Label lblAccounts;
        private System.Windows.Forms.ImageList stateImageList;
        private System.Windows.Forms.LinkLabel llSelectAll;
        private System.Windows.Forms.Label lblSeparator;
        private System.Windows.Forms.LinkLabel llClearAll;
    }
}

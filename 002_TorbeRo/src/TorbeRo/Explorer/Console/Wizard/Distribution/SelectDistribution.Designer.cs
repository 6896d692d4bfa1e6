using System;

namespace TorbeRo.Explorer.Console.Wizard.Distribution
{
	/// <summary>
	/// Description of SelectDistribution.
	/// </summary>
	partial class SelectDistribution : TorbeRo.Explorer.Console.Wizard.Base.WizardStep
	{
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Disposes resources used by the control.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		
		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectDistribution));
			this.dataGrid = new System.Windows.Forms.DataGridView();
			this.clmImage = new System.Windows.Forms.DataGridViewImageColumn();
			this.clmOrigin = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.clmComment = new System.Windows.Forms.DataGridViewTextBoxColumn();
			((System.ComponentModel.ISupportInitialize)(this.dataGrid)).BeginInit();
			this.SuspendLayout();
			// 
			// dataGrid
			// 
			this.dataGrid.AllowUserToAddRows = false;
			this.dataGrid.AllowUserToDeleteRows = false;
			this.dataGrid.AllowUserToResizeRows = false;
			resources.ApplyResources(this.dataGrid, "dataGrid");
			this.dataGrid.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
			this.dataGrid.BackgroundColor = System.Drawing.SystemColors.Window;
			this.dataGrid.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.dataGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dataGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
									this.clmImage,
									this.clmOrigin,
									this.clmComment});
			this.dataGrid.GridColor = System.Drawing.SystemColors.Control;
			this.dataGrid.MultiSelect = false;
			this.dataGrid.Name = "dataGrid";
			this.dataGrid.ReadOnly = true;
			this.dataGrid.RowHeadersVisible = false;
			this.dataGrid.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
			this.dataGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.dataGrid.SelectionChanged += new System.EventHandler(this.dataGrid_SelectionChanged);
			// 
			// clmImage
			// 
			this.clmImage.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
			this.clmImage.DataPropertyName = "Image";
			this.clmImage.FillWeight = 36.54822F;
			this.clmImage.Frozen = true;
			this.clmImage.HeaderText = TorbeRo.Explorer.Console.Properties.Resources.strDistributionIdDescription;
			resources.ApplyResources(this.clmImage, "clmImage");
			this.clmImage.Name = "clmImage";
			this.clmImage.ReadOnly = true;
			this.clmImage.Resizable = System.Windows.Forms.DataGridViewTriState.False;
			// 
			// clmOrigin
			// 
			this.clmOrigin.DataPropertyName = "OriginName";
			this.clmOrigin.FillWeight = 50F;
			resources.ApplyResources(this.clmOrigin, "clmOrigin");
			this.clmOrigin.Name = "clmOrigin";
			this.clmOrigin.ReadOnly = true;
			// 
			// clmComment
			// 
			this.clmComment.DataPropertyName = "Comment";
			this.clmComment.FillWeight = 50F;
			resources.ApplyResources(this.clmComment, "clmComment");
			this.clmComment.Name = "clmComment";
			this.clmComment.ReadOnly = true;
			// 
			// SelectDistribution
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.dataGrid);
			this.Name = "SelectDistribution";
			((System.ComponentModel.ISupportInitialize)(this.dataGrid)).EndInit();
			this.ResumeLayout(false);
		}
		private System.Windows.Forms.DataGridViewTextBoxColumn clmComment;
		private System.Windows.Forms.DataGridViewTextBoxColumn clmOrigin;
		private System.Windows.Forms.DataGridViewImageColumn clmImage;
		private System.Windows.Forms.DataGridView dataGrid;
	}
}

/*
 * Displays an import/export GetStatusResult in a resizable tool window through a PropertyGrid,
 * which lists the object's properties for browsing.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using TorbeRo.S3Client.ImportExport.Data;

namespace TorbeRo.Explorer.Console.Dialogs
{
    public class ImportExportJobStatus : Form
    {
        public ImportExportJobStatus()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The grid shows the given status object, while the parameterless constructor leaves the
        /// grid empty.
        /// </summary>
        public ImportExportJobStatus(GetStatusResult data)
        {
            InitializeComponent();
            propertyGrid1.SelectedObject = data;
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
        
        private PropertyGrid propertyGrid1;
        
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ImportExportJobStatus));
            this.propertyGrid1 = new System.Windows.Forms.PropertyGrid();
            this.SuspendLayout();
            // 
            // propertyGrid1
            // 
            resources.ApplyResources(this.propertyGrid1, "propertyGrid1");
            this.propertyGrid1.Name = global::TextData.StringTable.US();
            // 
            // ImportExportJobStatus
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.propertyGrid1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = global::TextData.StringTable.Us();
            this.ResumeLayout(false);
        }

    }
}

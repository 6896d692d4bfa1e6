/*
 * Dialog that hosts a PathPatternControl with the path pattern shown, passing the origins table
 * and cache behavior through to it. RootFolder must be assigned before the dialog loads, because
 * the Load handler passes it to the control's Init. The control's Changed event drives whether OK
 * is enabled.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Reflection;
using System.Windows.Forms;
using TorbeRo.Explorer.Console.CloudFront;

namespace TorbeRo.Explorer.Console.CloudFront
{
    [Obfuscation]
    public class PathPatternDialog : TorbeRo.Shared.Dialogs.BaseDialog
    {
        /// <summary>
        /// Write-only. It is kept until Load passes it to Init.
        /// </summary>
        public Bucket RootFolder { set { m_rootFolder = value; } }

        private Bucket m_rootFolder;

        public DataTable OriginsTable { set { pathPatternControl.OriginsTable = value; } }

        /// <summary>
        /// Reading builds a fresh behavior from the control's current fields.
        /// </summary>
        public PathCacheBehavior CacheBehavior { get { return pathPatternControl.CacheBehavior; } set { pathPatternControl.CacheBehavior = value; } }

        public PathPatternDialog()
        {
            InitializeComponent();
        }

        private void PathPattern_Load(object sender, EventArgs e)
        {
            // A null folder makes any created identity use the generic name.
            pathPatternControl.Init(m_rootFolder, null); 
        }

        private void pathPatternControl_Changed(object sender, EventArgs e)
        {
            // OK is refreshed only when Changed fires, which happens on path-pattern edits.
            btnOK.Enabled = pathPatternControl.IsValid;
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PathPatternDialog));
            this.pathPatternControl = new TorbeRo.Explorer.Console.CloudFront.PathPatternControl();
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
            // pathPatternControl
            // 
            this.pathPatternControl.HidePathPattern = false;
            resources.ApplyResources(this.pathPatternControl, "pathPatternControl");
            this.pathPatternControl.Name = "pathPatternControl";
            this.pathPatternControl.Changed += new System.EventHandler(this.pathPatternControl_Changed);
            // 
            // PathPatternDialog
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pathPatternControl);
            this.Name = "PathPatternDialog";
            this.Load += new System.EventHandler(this.PathPattern_Load);
            this.Controls.SetChildIndex(this.pathPatternControl, 0);
            this.ResumeLayout(false);
        }

        #endregion
        private System.ComponentModel.IContainer components;
        private PathPatternControl pathPatternControl;
    }
}

/*
 * A wait dialog that runs a caller-supplied action through the inherited background worker.
 * WaitFormBase starts the worker on load and closes the form when the action finishes.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using TorbeRo.Explorer.Console.Properties;
using TorbeRo.Shared.Dialogs;

namespace TorbeRo.Explorer.Console.Dialogs.EditForm
{
    public class GoogleSignOutWaitForm : WaitFormBase
    {
        public GoogleSignOutWaitForm(Action action)
        {   
            InitializeComponent();

            _method = action;
        }

        private readonly Action _method;
        private IContainer components;

        /// <summary>
        /// Runs on the BackgroundWorker's thread, so the action should not touch controls directly.
        /// Its exceptions reach the base completion handler.
        /// </summary>
        public override void backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            _method();
        }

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
            var resources = new ComponentResourceManager(typeof(GoogleSignOutWaitForm));
            ((ISupportInitialize)(this.picWaitIcon)).BeginInit();
            this.SuspendLayout();
            // 
            // lblMessage
            // 
            resources.ApplyResources(this.lblMessage, "lblMessage");
            // 
            // picWaitIcon
            // 
            this.picWaitIcon.Image = global::TorbeRo.Explorer.Console.Properties.Resources.process4;
            resources.ApplyResources(this.picWaitIcon, "picWaitIcon");
            // 
            // GoogleSignOutWaitForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "GoogleSignOutWaitForm";
            this.Text = global::TorbeRo.Explorer.Console.Properties.Resources.strEnabledDescription;
            ((ISupportInitialize)(this.picWaitIcon)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}

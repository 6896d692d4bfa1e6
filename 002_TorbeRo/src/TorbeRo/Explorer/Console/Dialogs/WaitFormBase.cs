/*
 * Shows a borderless wait form that starts its background worker as soon as the form loads and
 * runs the overridable DoWork handler on a worker thread. When that work finishes, the form closes
 * itself and rethrows any worker error wrapped in a new exception.
 */
namespace TorbeRo.Explorer.Console.Dialogs
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;

    public class WaitFormBase : Form
    {
        private System.ComponentModel.IContainer components;
        protected System.ComponentModel.BackgroundWorker backgroundWorker;
        protected System.Windows.Forms.Label labelMessage;
        protected System.Windows.Forms.PictureBox pictureBoxProgress;

        public WaitFormBase()
        {
            InitializeComponent();
        }

        private void backgroundWorker_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            // Close runs before the outcome is checked, so the form closes on cancellation, error
            // and success alike.
            Close();
            if (e.Cancelled) {
                return;
            }

            if (e.Error != null) {
                throw new Exception(e.Error.Message, e.Error);
            }
        }

        /// <summary>
        /// Subclasses override this to supply the work; it runs off the UI thread.
        /// </summary>
        public virtual void backgroundWorker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
        }

        private void WaitFormBase_Load(object sender, System.EventArgs e)
        {
            // Skipped in the designer so the work only starts at run time.
            if (!this.DesignMode) {
                this.backgroundWorker.RunWorkerAsync();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null) {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WaitFormBase));
            this.backgroundWorker = new System.ComponentModel.BackgroundWorker();
            labelMessage = new System.Windows.Forms.Label();
            pictureBoxProgress = new System.Windows.Forms.PictureBox();
            ((ISupportInitialize)pictureBoxProgress).BeginInit();
            this.SuspendLayout();
            // backgroundWorker
            this.backgroundWorker.WorkerSupportsCancellation = true;
            this.backgroundWorker.DoWork += backgroundWorker_DoWork;
            this.backgroundWorker.RunWorkerCompleted += backgroundWorker_RunWorkerCompleted;
            // labelMessage
            resources.ApplyResources(labelMessage, aom.aoq.bx());
            labelMessage.Name = aom.aoq.bx();
            // pictureBoxProgress
            pictureBoxProgress.Image = global::TorbeRo.Explorer.Console.Properties.Resources.process4;
            resources.ApplyResources(pictureBoxProgress, aom.aoq.bY());
            pictureBoxProgress.Name = aom.aoq.bY();
            pictureBoxProgress.TabStop = false;
            // WaitFormBase
            resources.ApplyResources(this, aom.aoq.R());
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(pictureBoxProgress);
            this.Controls.Add(labelMessage);
            FormBorderStyle = FormBorderStyle.None;
            MaximizeBox = false;
            MinimizeBox = false;
            this.Name = aom.aoq.by();
            ShowInTaskbar = false;
            Load += WaitFormBase_Load;
            ((ISupportInitialize)pictureBoxProgress).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}

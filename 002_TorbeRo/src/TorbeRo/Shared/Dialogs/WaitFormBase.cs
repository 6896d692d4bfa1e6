/*
 * A borderless wait dialog that runs work on a BackgroundWorker. Load starts the worker, except in
 * the designer. Subclasses supply the work by overriding backgroundWorker_DoWork. On completion
 * the form closes and records any error. It then rethrows the error or reports OK.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace TorbeRo.Shared.Dialogs
{
	public class WaitFormBase : Form
	{
		public WaitFormBase()
		{
			InitializeComponent();

		    // Errors are rethrown by default; subclasses can clear this to read Error instead.
		    ThrowError = true;
		}

		public System.Exception Error { get; private set; }
        protected bool ThrowError { get; set; }


		private void backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			Close();
			if (e.Cancelled)
			{
				return;
			}

			Error = e.Error;

			// The error is wrapped in a new Exception that keeps the original as InnerException.
			// When ThrowError is false, the dialog still reports OK even after an error.
			if (e.Error != null && ThrowError)
			{
                throw new Exception(e.Error.Message, e.Error);
			}

			DialogResult = DialogResult.OK;
		}

		public virtual void backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
	    {

	    }

		private void WaitFormBase_Load(object sender, EventArgs e)
		{
			if (!DesignMode)
			{
				backgroundWorker.RunWorkerAsync();
			}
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
			var resources = new ComponentResourceManager(typeof(WaitFormBase));
			this.backgroundWorker = new System.ComponentModel.BackgroundWorker();
			this.lblMessage = new System.Windows.Forms.Label();
			this.picWaitIcon = new System.Windows.Forms.PictureBox();
			((ISupportInitialize)(this.picWaitIcon)).BeginInit();
			this.SuspendLayout();
			// 
			// backgroundWorker
			// 
			this.backgroundWorker.WorkerSupportsCancellation = true;
			this.backgroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker_DoWork);
			this.backgroundWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker_RunWorkerCompleted);
			// 
			// lblMessage
			// 
			resources.ApplyResources(this.lblMessage, "lblMessage");
			this.lblMessage.Name = "lblMessage";
			// 
			// picWaitIcon
			// 
			resources.ApplyResources(this.picWaitIcon, "picWaitIcon");
			this.picWaitIcon.Name = "picWaitIcon";
			this.picWaitIcon.TabStop = false;
			// 
			// WaitFormBase
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.picWaitIcon);
			this.Controls.Add(this.lblMessage);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "WaitFormBase";
			this.ShowInTaskbar = false;
			this.Load += new System.EventHandler(this.WaitFormBase_Load);
			((ISupportInitialize)(this.picWaitIcon)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private IContainer components;
		protected BackgroundWorker backgroundWorker;
		protected Label lblMessage;
		protected PictureBox picWaitIcon;
	}
}

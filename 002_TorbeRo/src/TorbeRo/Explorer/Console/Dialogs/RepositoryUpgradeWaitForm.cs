/*
 * Keeps a wait dialog open while its background worker blocks until another thread calls
 * SignalWorker. DoWork waits on the shared syncRoot lock until the signalled flag is set, then
 * clears it. SignalWorker sets the flag and pulses the lock. FormClosing cancels any close request
 * while the worker is still busy.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using TorbeRo.Explorer.Console.Properties;
using TorbeRo.Shared.Dialogs;

namespace TorbeRo.Explorer.Console.Dialogs
{
    /// <summary>
    /// Show the progress of Loading information
    /// </summary>
    public class RepositoryUpgradeWaitForm : WaitFormBase
    {
        private IContainer components;
        private object syncRoot = new object();
        private bool signalled;

        public RepositoryUpgradeWaitForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Blocks the background worker until the dialog is signalled to stop.
        /// </summary>
        public override void backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            lock (syncRoot)
            {
                // Monitor.Wait releases syncRoot while blocked, so SignalWorker can take the lock;
                // the signalled flag keeps a signal sent before this wait starts.
                while (!signalled)
                {
                    Monitor.Wait(syncRoot);
                }
                // Clearing the flag makes a later run of the worker block again instead of
                // returning at once on an old signal.
                signalled = false;
            }
        }

        private void RepositoryUpgradeWaitForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (backgroundWorker.IsBusy)
            {
                // Cancelling here stops the dialog from being dismissed before SignalWorker has
                // released the worker.
                e.Cancel = true;
            }
        }

        public void SignalWorker()
        {
            lock (syncRoot)
            {
                signalled = true;
                // Monitor.Pulse must be called while holding syncRoot, which this lock provides;
                // it wakes one thread waiting in DoWork.
                Monitor.Pulse(syncRoot);
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        private void InitializeComponent()
        {
            ((ISupportInitialize)picWaitIcon).BeginInit();
            this.SuspendLayout();
            lblMessage.Size = new Size(185, 13);
            lblMessage.Text = TextData.StringTable.WaitFormMessage();
            picWaitIcon.Image = TorbeRo.Explorer.Console.Properties.Resources.process4;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(256, 37);
            this.Name = TextData.StringTable.WaitFormName();
            this.Text = TextData.StringTable.WaitFormName();
            this.FormClosing += new FormClosingEventHandler(RepositoryUpgradeWaitForm_FormClosing);
            ((ISupportInitialize)picWaitIcon).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}

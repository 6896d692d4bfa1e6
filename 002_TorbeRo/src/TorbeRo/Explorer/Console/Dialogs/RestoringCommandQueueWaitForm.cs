/*
 * A wait form that runs a supplied callback on the base class's background worker and refuses to
 * close while that worker is busy. A cancel button is shown only when a cancellation object is
 * passed in; clicking it calls Cancel on that object.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using TorbeRo.Shared;
using TorbeRo.Shared.Dialogs;
using TorbeRo.Explorer.Console.Properties;
using System.Diagnostics.CodeAnalysis;

namespace TorbeRo.Explorer.Console.Dialogs
{
    public class RestoringCommandQueueWaitForm : WaitFormBase
    {
        private CompletionCallback _commandQueue;
        private AclOptions _cancelable;
        private IContainer components;
        private Button buttonCancel;

        public RestoringCommandQueueWaitForm(CompletionCallback commandQueue, AclOptions cancelable)
        {
            InitializeComponent();
            _commandQueue = commandQueue;
            _cancelable = cancelable;
            this.buttonCancel.Visible = cancelable != null;
        }

        public override void backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            _commandQueue.Invoke();
        }

        /// <summary>
        /// The cancel button's DialogResult is OK, so a click also tries to close the form; this
        /// handler keeps the form open until the worker is no longer busy.
        /// </summary>
        private void RestoringCommandQueueWaitForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (backgroundWorker.IsBusy)
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// The null check is needed for consistency, although the button stays hidden when no
        /// cancellation object was given.
        /// </summary>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            if (this._cancelable != null)
            {
                this._cancelable.Cancel();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.buttonCancel = new Button();
            ((ISupportInitialize)this.picWaitIcon).BeginInit();
            this.SuspendLayout();
            this.lblMessage.Size = new Size(203, 13);
            this.lblMessage.Text = TextData.StringTable.EF();
            this.picWaitIcon.Image = Resources.process4;
            this.buttonCancel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.buttonCancel.DialogResult = DialogResult.OK;
            this.buttonCancel.Location = new Point(83, 2);
            this.buttonCancel.Name = TextData.StringTable.CachedString162();
            this.buttonCancel.Size = new Size(75, 23);
            this.buttonCancel.TabIndex = 2;
            this.buttonCancel.Text = TextData.StringTable.Ef();
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Visible = false;
            this.buttonCancel.Click += new EventHandler(this.buttonCancel_Click);
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(259, 37);
            this.Controls.Add(this.buttonCancel);
            this.Name = TextData.StringTable.EG();
            this.Text = TextData.StringTable.Eg();
            this.FormClosing += new FormClosingEventHandler(this.RestoringCommandQueueWaitForm_FormClosing);
            this.Controls.SetChildIndex(this.buttonCancel, 0);
            this.Controls.SetChildIndex(this.lblMessage, 0);
            this.Controls.SetChildIndex(this.picWaitIcon, 0);
            ((ISupportInitialize)this.picWaitIcon).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}

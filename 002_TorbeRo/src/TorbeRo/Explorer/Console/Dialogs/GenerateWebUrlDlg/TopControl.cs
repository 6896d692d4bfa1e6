/*
 * A small user control with a status button, disabled at creation, above a status label. The
 * public GetStatusButton property is how code outside the control reaches the button.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace TorbeRo.Explorer.Console.Dialogs.GenerateWebUrlDlg
{
    public class TopControl: UserControl
    {
        private IContainer components;
        protected Label StatusLabel;
        protected Button StatusButton;

        public TopControl()
        {
            InitializeComponent();
        }

        public Button GetStatusButton
        {
            get
            {
                return StatusButton;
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

        /// <summary>
        /// Nothing in this control enables StatusButton.
        /// </summary>
        private void InitializeComponent()
        {
            this.StatusLabel = new Label();
            this.StatusButton = new Button();
            this.SuspendLayout();
            this.StatusLabel.AutoSize = true;
            this.StatusLabel.ImeMode = ImeMode.NoControl;
            this.StatusLabel.Location = new Point(0, 31);
            this.StatusLabel.Name = TextData.StringTable.dY();
            this.StatusLabel.Size = new Size(81, 13);
            this.StatusLabel.TabIndex = 3;
            this.StatusLabel.Text = TextData.StringTable.dy();
            this.StatusButton.Enabled = false;
            this.StatusButton.ImeMode = ImeMode.NoControl;
            this.StatusButton.Location = new Point(0, 0);
            this.StatusButton.Name = TextData.StringTable.dZ();
            this.StatusButton.Size = new Size(75, 23);
            this.StatusButton.TabIndex = 2;
            this.StatusButton.Text = TextData.StringTable.dz();
            this.StatusButton.UseVisualStyleBackColor = true;
            this.AutoScaleMode = AutoScaleMode.Inherit;
            this.Controls.Add(this.StatusLabel);
            this.Controls.Add(this.StatusButton);
            this.Name = TextData.StringTable.EA();
            this.Size = new Size(348, 49);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}

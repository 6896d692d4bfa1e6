/*
 * A base dialog that adds an icon, a message label beside it and a thin 3D divider line beneath
 * both to the inherited BaseDialog layout; subclasses reach the three controls through the
 * protected fields.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics.CodeAnalysis;
using TorbeRo.Shared.Dialogs;
using TorbeRo.Explorer.Console.Properties;

namespace TorbeRo.Explorer.Console.Dialogs
{
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    public class BaseDialogImage : BaseDialog
    {
        private IContainer components;
        protected Label MessageLabel;
        protected Label DividerLine;
        protected PictureBox IconBox;

        public BaseDialogImage()
        {
            InitializeComponent();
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
        /// The divider is anchored left and right, so it stretches with the dialog width. Each
        /// SetChildIndex(x, 0) moves x to the front, so MessageLabel, placed last, ends up
        /// frontmost.
        /// </summary>
        private void InitializeComponent()
        {
            this.MessageLabel = new Label();
            this.DividerLine = new Label();
            this.IconBox = new PictureBox();
            ((ISupportInitialize)this.IconBox).BeginInit();
            this.SuspendLayout();
            this.MessageLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.MessageLabel.ImeMode = ImeMode.NoControl;
            this.MessageLabel.Location = new Point(55, 12);
            this.MessageLabel.Name = TextData.StringTable.CachedString121();
            this.MessageLabel.Size = new Size(323, 36);
            this.MessageLabel.TabIndex = 69;
            this.MessageLabel.Text = TextData.StringTable.EH();
            this.MessageLabel.TextAlign = ContentAlignment.MiddleLeft;
            this.DividerLine.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.DividerLine.BorderStyle = BorderStyle.Fixed3D;
            this.DividerLine.ImeMode = ImeMode.NoControl;
            this.DividerLine.Location = new Point(12, 51);
            this.DividerLine.Margin = new Padding(3);
            this.DividerLine.Name = TextData.StringTable.CachedString356();
            this.DividerLine.Size = new Size(366, 2);
            this.DividerLine.TabIndex = 70;
            this.IconBox.Image = Resources.options;
            this.IconBox.ImeMode = ImeMode.NoControl;
            this.IconBox.Location = new Point(12, 12);
            this.IconBox.Name = TextData.StringTable.CachedString29();
            this.IconBox.Size = new Size(37, 36);
            this.IconBox.SizeMode = PictureBoxSizeMode.AutoSize;
            this.IconBox.TabIndex = 71;
            this.IconBox.TabStop = false;
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(390, 318);
            this.Controls.Add(this.MessageLabel);
            this.Controls.Add(this.DividerLine);
            this.Controls.Add(this.IconBox);
            this.Name = TextData.StringTable.Eh();
            this.Text = TextData.StringTable.Eh();
            this.Controls.SetChildIndex(this.IconBox, 0);
            this.Controls.SetChildIndex(this.DividerLine, 0);
            this.Controls.SetChildIndex(this.MessageLabel, 0);
            ((ISupportInitialize)this.IconBox).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}

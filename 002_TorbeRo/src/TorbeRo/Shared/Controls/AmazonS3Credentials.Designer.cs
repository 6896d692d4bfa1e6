using System;

using TextData;
namespace TorbeRo.Shared.Controls
{
    partial class AmazonS3Credentials
    {
        private void InitializeComponent()
        {
            this.instanceProfileRadioButton = new System.Windows.Forms.RadioButton();
            this.accessKeysRadioButton = new System.Windows.Forms.RadioButton();
            this.label3 = new System.Windows.Forms.LinkLabel();
            this.secretKeyTextBox = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.accessKeyTextBox = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // instanceProfileRadioButton
            // 
            this.instanceProfileRadioButton.AutoSize = true;
            this.instanceProfileRadioButton.Font = new System.Drawing.Font(StringTable.CachedString6(), 8.25F, System.Drawing.FontStyle.Bold);
            this.instanceProfileRadioButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.instanceProfileRadioButton.Location = new System.Drawing.Point(0, 78);
            this.instanceProfileRadioButton.Name = StringTable.CachedString282();
            this.instanceProfileRadioButton.Size = new System.Drawing.Size(162, 17);
            this.instanceProfileRadioButton.TabIndex = 5;
            this.instanceProfileRadioButton.TabStop = true;
            this.instanceProfileRadioButton.Text = StringTable.CachedString283();
            this.instanceProfileRadioButton.UseVisualStyleBackColor = true;
            this.instanceProfileRadioButton.CheckedChanged += new System.EventHandler(this.checkedChanged);
            // 
            // accessKeysRadioButton
            // 
            this.accessKeysRadioButton.AutoSize = true;
            this.accessKeysRadioButton.Checked = true;
            this.accessKeysRadioButton.Font = new System.Drawing.Font(StringTable.CachedString6(), 8.25F, System.Drawing.FontStyle.Bold);
            this.accessKeysRadioButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.accessKeysRadioButton.Location = new System.Drawing.Point(0, 3);
            this.accessKeysRadioButton.Name = StringTable.CachedString284();
            this.accessKeysRadioButton.Size = new System.Drawing.Size(182, 17);
            this.accessKeysRadioButton.TabIndex = 0;
            this.accessKeysRadioButton.TabStop = true;
            this.accessKeysRadioButton.Text = StringTable.CachedString285();
            this.accessKeysRadioButton.UseVisualStyleBackColor = true;
            this.accessKeysRadioButton.CheckedChanged += new System.EventHandler(this.checkedChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label3.LinkArea = new System.Windows.Forms.LinkArea(37, 43);
            this.label3.Location = new System.Drawing.Point(18, 101);
            this.label3.Name = StringTable.CachedString286();
            this.label3.Size = new System.Drawing.Size(278, 17);
            this.label3.TabIndex = 6;
            this.label3.TabStop = true;
            this.label3.Text = StringTable.CachedString287();
            this.label3.UseCompatibleTextRendering = true;
            this.label3.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.callAmazon);
            // 
            // secretKeyTextBox
            // 
            this.secretKeyTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.secretKeyTextBox.Location = new System.Drawing.Point(108, 53);
            this.secretKeyTextBox.Name = StringTable.CachedString288();
            this.secretKeyTextBox.PasswordChar = '*';
            this.secretKeyTextBox.Size = new System.Drawing.Size(230, 20);
            this.secretKeyTextBox.TabIndex = 4;
            this.secretKeyTextBox.TextChanged += new System.EventHandler(this.secretKeyTextBox_TextChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label2.Location = new System.Drawing.Point(26, 55);
            this.label2.Name = StringTable.CachedString289();
            this.label2.Size = new System.Drawing.Size(61, 13);
            this.label2.TabIndex = 3;
            this.label2.Text = StringTable.CachedString290();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label1.Location = new System.Drawing.Point(26, 28);
            this.label1.Name = StringTable.CachedString212();
            this.label1.Size = new System.Drawing.Size(65, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = StringTable.CachedString291();
            // 
            // accessKeyTextBox
            // 
            this.accessKeyTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.accessKeyTextBox.Location = new System.Drawing.Point(108, 25);
            this.accessKeyTextBox.Name = StringTable.CachedString211();
            this.accessKeyTextBox.Size = new System.Drawing.Size(230, 20);
            this.accessKeyTextBox.TabIndex = 2;
            this.accessKeyTextBox.TextChanged += new System.EventHandler(this.accessKeyTextBox_TextChanged);
            // 
            // AmazonS3Credentials
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.accessKeyTextBox);
            this.Controls.Add(this.instanceProfileRadioButton);
            this.Controls.Add(this.accessKeysRadioButton);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.secretKeyTextBox);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Name = StringTable.CachedString292();
            this.Size = new System.Drawing.Size(338, 119);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #region - Designer -

		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.RadioButton instanceProfileRadioButton;
		private System.Windows.Forms.RadioButton accessKeysRadioButton;
		private System.Windows.Forms.LinkLabel label3;
		private System.Windows.Forms.TextBox secretKeyTextBox;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox accessKeyTextBox;

        #endregion
    }
}

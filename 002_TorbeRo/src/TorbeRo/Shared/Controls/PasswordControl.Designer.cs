using System;

using TextData;
namespace TorbeRo.Shared.Controls
{
	partial class PasswordControl
	{
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.TextBox repeatPassword;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox passwordTextBox;
		private System.Windows.Forms.Label label1;

		#region Windows Form Designer generated code

		/// <summary> 
		/// Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.repeatPassword = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.passwordTextBox = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// repeatPassword
			// 
			this.repeatPassword.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.repeatPassword.Location = new System.Drawing.Point(99, 26);
			this.repeatPassword.Name = StringTable.CachedString296();
			this.repeatPassword.Size = new System.Drawing.Size(246, 20);
			this.repeatPassword.TabIndex = 12;
			this.repeatPassword.UseSystemPasswordChar = true;
			this.repeatPassword.TextChanged += new System.EventHandler(this.passwordTextBox_TextChanged);
			this.repeatPassword.Enter += new System.EventHandler(this.passwordTextBox_Enter);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(0, 29);
			this.label2.Name = StringTable.CachedString297();
			this.label2.Size = new System.Drawing.Size(93, 13);
			this.label2.TabIndex = 11;
			this.label2.Text = StringTable.CachedString129();
			// 
			// passwordTextBox
			// 
			this.passwordTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.passwordTextBox.Location = new System.Drawing.Point(99, 0);
			this.passwordTextBox.Name = StringTable.CachedString298();
			this.passwordTextBox.Size = new System.Drawing.Size(246, 20);
			this.passwordTextBox.TabIndex = 10;
			this.passwordTextBox.UseSystemPasswordChar = true;
			this.passwordTextBox.TextChanged += new System.EventHandler(this.passwordTextBox_TextChanged);
			this.passwordTextBox.Enter += new System.EventHandler(this.passwordTextBox_Enter);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(0, 3);
			this.label1.Margin = new System.Windows.Forms.Padding(0);
			this.label1.Name = StringTable.CachedString299();
			this.label1.Size = new System.Drawing.Size(56, 13);
			this.label1.TabIndex = 9;
			this.label1.Text = StringTable.CachedString300();
			// 
			// PasswordControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.repeatPassword);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.passwordTextBox);
			this.Controls.Add(this.label1);
			this.Name = StringTable.CachedString301();
			this.Size = new System.Drawing.Size(348, 49);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

        #endregion
    }
}

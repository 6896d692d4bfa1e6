namespace TorbeRo.Explorer.Console.Dialogs.EditForm
{
    partial class SGEditForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SGEditForm));
            this.nameLbl = new System.Windows.Forms.Label();
            this.nameTb = new System.Windows.Forms.TextBox();
            this.txtUserName = new System.Windows.Forms.TextBox();
            this.lblUserName = new System.Windows.Forms.Label();
            this.txtPassword = new System.Windows.Forms.TextBox();
            this.lblPassword = new System.Windows.Forms.Label();
            this.idTb = new System.Windows.Forms.TextBox();
            this.idLbl = new System.Windows.Forms.Label();
            this.cbUseSSL = new System.Windows.Forms.CheckBox();
            this.txtServiceURL = new System.Windows.Forms.TextBox();
            this.lblServiceURL = new System.Windows.Forms.Label();
            this.cbCurrentUser = new System.Windows.Forms.RadioButton();
            this.lblAccount = new System.Windows.Forms.Label();
            this.rbCustom = new System.Windows.Forms.RadioButton();
            this.noteControl = new TorbeRo.Shared.Controls.NoteControl();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // testLbl
            // 
            resources.ApplyResources(this.testLbl, "testLbl");
            // 
            // testBtn
            // 
            resources.ApplyResources(this.btnTest, "testBtn");
            // 
            // cancelBtn
            // 
            resources.ApplyResources(this.btnCancel, "cancelBtn");
            // 
            // okBtn
            // 
            resources.ApplyResources(this.btnOK, "okBtn");
            // 
            // labelLeft
            // 
            resources.ApplyResources(this.titleLabel, "labelLeft");
            // 
            // nameLbl
            // 
            resources.ApplyResources(this.nameLbl, "nameLbl");
            this.nameLbl.Name = "nameLbl";
            // 
            // nameTb
            // 
            resources.ApplyResources(this.nameTb, "nameTb");
            this.nameTb.Name = "nameTb";
            this.nameTb.TextChanged += new System.EventHandler(this.Changed);
            // 
            // userNameTb
            // 
            resources.ApplyResources(this.txtUserName, "userNameTb");
            this.txtUserName.Name = "userNameTb";
            this.txtUserName.TextChanged += new System.EventHandler(this.Changed);
            // 
            // lblUserName
            // 
            resources.ApplyResources(this.lblUserName, "lblUserName");
            this.lblUserName.Name = "lblUserName";
            // 
            // pwTb
            // 
            resources.ApplyResources(this.txtPassword, "pwTb");
            this.txtPassword.Name = "pwTb";
            this.txtPassword.TextChanged += new System.EventHandler(this.Changed);
            // 
            // pwLbl
            // 
            resources.ApplyResources(this.lblPassword, "pwLbl");
            this.lblPassword.Name = "pwLbl";
            // 
            // idTb
            // 
            resources.ApplyResources(this.idTb, "idTb");
            this.idTb.Name = "idTb";
            this.idTb.TextChanged += new System.EventHandler(this.Changed);
            // 
            // idLbl
            // 
            resources.ApplyResources(this.idLbl, "idLbl");
            this.idLbl.Name = "idLbl";
            // 
            // cbUseSSL
            // 
            resources.ApplyResources(this.cbUseSSL, "cbUseSSL");
            this.cbUseSSL.Name = "cbUseSSL";
            this.cbUseSSL.UseVisualStyleBackColor = true;
            // 
            // txtServiceURL
            // 
            resources.ApplyResources(this.txtServiceURL, "txtServiceURL");
            this.txtServiceURL.Name = "txtServiceURL";
            this.txtServiceURL.TextChanged += new System.EventHandler(this.Changed);
            // 
            // lblServiceURL
            // 
            resources.ApplyResources(this.lblServiceURL, "lblServiceURL");
            this.lblServiceURL.Name = "lblServiceURL";
            // 
            // cbCurrentUser
            // 
            resources.ApplyResources(this.cbCurrentUser, "cbCurrentUser");
            this.cbCurrentUser.Name = "cbCurrentUser";
            this.cbCurrentUser.UseVisualStyleBackColor = true;
            this.cbCurrentUser.CheckedChanged += new System.EventHandler(this.cbCurrentUser_CheckedChanged);
            // 
            // lblAccount
            // 
            resources.ApplyResources(this.lblAccount, "lblAccount");
            this.lblAccount.Name = "lblAccount";
            // 
            // rbCustom
            // 
            resources.ApplyResources(this.rbCustom, "rbCustom");
            this.rbCustom.Checked = true;
            this.rbCustom.Name = "rbCustom";
            this.rbCustom.TabStop = true;
            this.rbCustom.UseVisualStyleBackColor = true;
            this.rbCustom.TextChanged += new System.EventHandler(this.cbCurrentUser_CheckedChanged);
            // 
            // noteControl
            // 
            this.noteControl.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.noteControl, "noteControl");
            this.noteControl.Name = "noteControl";
            // 
            // label1
            // 
            this.label1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // SGEditForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.noteControl);
            this.Controls.Add(this.rbCustom);
            this.Controls.Add(this.lblAccount);
            this.Controls.Add(this.cbCurrentUser);
            this.Controls.Add(this.txtServiceURL);
            this.Controls.Add(this.lblServiceURL);
            this.Controls.Add(this.cbUseSSL);
            this.Controls.Add(this.idTb);
            this.Controls.Add(this.idLbl);
            this.Controls.Add(this.txtPassword);
            this.Controls.Add(this.lblPassword);
            this.Controls.Add(this.txtUserName);
            this.Controls.Add(this.lblUserName);
            this.Controls.Add(this.nameTb);
            this.Controls.Add(this.nameLbl);
            this.SetDescription("Account settings");
            this.Name = "SGEditForm";
            this.Controls.SetChildIndex(this.btnTest, 0);
            this.Controls.SetChildIndex(this.testPic, 0);
            this.Controls.SetChildIndex(this.testLbl, 0);
            this.Controls.SetChildIndex(this.titleLabel, 0);
            this.Controls.SetChildIndex(this.nameLbl, 0);
            this.Controls.SetChildIndex(this.nameTb, 0);
            this.Controls.SetChildIndex(this.lblUserName, 0);
            this.Controls.SetChildIndex(this.txtUserName, 0);
            this.Controls.SetChildIndex(this.lblPassword, 0);
            this.Controls.SetChildIndex(this.txtPassword, 0);
            this.Controls.SetChildIndex(this.idLbl, 0);
            this.Controls.SetChildIndex(this.idTb, 0);
            this.Controls.SetChildIndex(this.cbUseSSL, 0);
            this.Controls.SetChildIndex(this.lblServiceURL, 0);
            this.Controls.SetChildIndex(this.txtServiceURL, 0);
            this.Controls.SetChildIndex(this.cbCurrentUser, 0);
            this.Controls.SetChildIndex(this.lblAccount, 0);
            this.Controls.SetChildIndex(this.rbCustom, 0);
            this.Controls.SetChildIndex(this.noteControl, 0);
            this.Controls.SetChildIndex(this.label1, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label nameLbl;
        private System.Windows.Forms.TextBox nameTb;
        private System.Windows.Forms.TextBox txtUserName;
        private System.Windows.Forms.Label lblUserName;
        private System.Windows.Forms.TextBox txtPassword;
        private System.Windows.Forms.Label lblPassword;
        private System.Windows.Forms.TextBox idTb;
        private System.Windows.Forms.Label idLbl;
        private System.Windows.Forms.CheckBox cbUseSSL;
        private System.Windows.Forms.TextBox txtServiceURL;
        private System.Windows.Forms.Label lblServiceURL;
        private System.Windows.Forms.RadioButton cbCurrentUser;
        private System.Windows.Forms.Label lblAccount;
        private System.Windows.Forms.RadioButton rbCustom;
        private TorbeRo.Shared.Controls.NoteControl noteControl;
        private System.Windows.Forms.Label label1;
    }
}

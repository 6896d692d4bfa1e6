namespace TorbeRo.Shared.Controls.Activation
{
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.Windows.Forms;

    partial class ActivationType
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        #region Component Designer generated code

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

        private void InitializeComponent()
        {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ActivationType));
        	this.rdbFree = new System.Windows.Forms.RadioButton();
        	this.rdbTrial = new System.Windows.Forms.RadioButton();
        	this.rdbPro = new System.Windows.Forms.RadioButton();
        	this.lblFree = new System.Windows.Forms.Label();
        	this.lblTrial = new System.Windows.Forms.Label();
        	this.lblPro = new System.Windows.Forms.Label();
        	this.elementHost = new System.Windows.Forms.Integration.ElementHost();
        	this.activationTypeWpf = new TorbeRo.Shared.Controls.Activation.ActivationTypeWpf();
        	this.pictureBoxCheck = new System.Windows.Forms.PictureBox();
        	((System.ComponentModel.ISupportInitialize)(this.pictureBoxCheck)).BeginInit();
        	this.SuspendLayout();
        	// 
        	// rdbFree
        	// 
        	this.rdbFree.Checked = true;
        	resources.ApplyResources(this.rdbFree, "rdbFree");
        	this.rdbFree.Name = "rdbFree";
        	this.rdbFree.TabStop = true;
        	this.rdbFree.UseVisualStyleBackColor = true;
        	// 
        	// rdbTrial
        	// 
        	resources.ApplyResources(this.rdbTrial, "rdbTrial");
        	this.rdbTrial.Name = "rdbTrial";
        	this.rdbTrial.UseVisualStyleBackColor = true;
        	// 
        	// rdbPro
        	// 
        	resources.ApplyResources(this.rdbPro, "rdbPro");
        	this.rdbPro.Name = "rdbPro";
        	this.rdbPro.UseVisualStyleBackColor = true;
        	// 
        	// lblFree
        	// 
        	resources.ApplyResources(this.lblFree, "lblFree");
        	this.lblFree.Name = "lblFree";
        	// 
        	// lblTrial
        	// 
        	resources.ApplyResources(this.lblTrial, "lblTrial");
        	this.lblTrial.Name = "lblTrial";
        	// 
        	// lblPro
        	// 
        	resources.ApplyResources(this.lblPro, "lblPro");
        	this.lblPro.Name = "lblPro";
        	// 
        	// elementHost
        	// 
        	resources.ApplyResources(this.elementHost, "elementHost");
        	this.elementHost.Name = "elementHost";
        	this.elementHost.Child = this.activationTypeWpf;
        	// 
        	// pictureBoxCheck
        	// 
        	resources.ApplyResources(this.pictureBoxCheck, "pictureBoxCheck");
        	this.pictureBoxCheck.Name = "pictureBoxCheck";
        	this.pictureBoxCheck.TabStop = false;
        	// 
        	// ActivationType
        	// 
        	resources.ApplyResources(this, "$this");
        	this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        	this.Controls.Add(this.elementHost);
        	this.Controls.Add(this.pictureBoxCheck);
        	this.Controls.Add(this.lblPro);
        	this.Controls.Add(this.rdbPro);
        	this.Controls.Add(this.lblTrial);
        	this.Controls.Add(this.rdbTrial);
        	this.Controls.Add(this.lblFree);
        	this.Controls.Add(this.rdbFree);
        	this.Name = "ActivationType";
        	((System.ComponentModel.ISupportInitialize)(this.pictureBoxCheck)).EndInit();
        	this.ResumeLayout(false);
        }
		#endregion

        private System.Windows.Forms.RadioButton rdbFree;
        private System.Windows.Forms.RadioButton rdbTrial;
        private System.Windows.Forms.RadioButton rdbPro;
        private System.Windows.Forms.Label lblFree;
        private System.Windows.Forms.Label lblTrial;
        private System.Windows.Forms.Label lblPro;
        private System.Windows.Forms.Integration.ElementHost elementHost;
        private TorbeRo.Shared.Controls.Activation.ActivationTypeWpf activationTypeWpf;
        private System.Windows.Forms.PictureBox pictureBoxCheck;
    }
}

/*
 * Text box editor for a list of CNAMEs, one per line, exposed as a string array. The Cnames setter
 * joins the array with newlines, and the getter splits the text back, dropping empty lines. The
 * KeyDown handler suppresses Enter once the box already holds more than nine lines.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace TorbeRo.Explorer.Console.CloudFront
{
    [Obfuscation]
    public class CNameControl : UserControl
    {
        public CNameControl()
        {
            InitializeComponent();
        }

        private void txtCnames_KeyDown(object sender, KeyEventArgs e)
        {
            // With 9 lines Enter still adds a tenth. With 10 lines Enter is swallowed, so typing
            // Enter alone cannot go past ten lines.
            if (e.KeyCode == Keys.Return && txtCnames.Lines.Length > 9)
            {
                e.SuppressKeyPress = true;
            }
        }

        #region Component Designer generated code

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CNameControl));
            this.txtCnames = new System.Windows.Forms.TextBox();
            this.lblCnames = new System.Windows.Forms.Label();
            this.noteCnames = new TorbeRo.Shared.Controls.NoteControl();
            this.SuspendLayout();
            // 
            // txtCnames
            // 
            this.txtCnames.AcceptsReturn = true;
            resources.ApplyResources(this.txtCnames, "txtCnames");
            this.txtCnames.Name = "txtCnames";
            this.txtCnames.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtCnames_KeyDown);
            // 
            // lblCnames
            // 
            resources.ApplyResources(this.lblCnames, "lblCnames");
            this.lblCnames.Name = "lblCnames";
            // 
            // noteCnames
            // 
            this.noteCnames.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.noteCnames, "noteCnames");
            this.noteCnames.Name = "noteCnames";
            this.noteCnames.TabStop = false;
            // 
            // CNameControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.txtCnames);
            this.Controls.Add(this.noteCnames);
            this.Controls.Add(this.lblCnames);
            this.Name = "CNameControl";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion Windows Form Designer generated code

        #endregion Component Designer generated code

        public string[] Cnames
        {
            get
            {
                // Blank lines are dropped. For example, "a", "", "b" gives ["a","b"], and an empty
                // box gives an empty array.
                return txtCnames.Text.Split(new string[] { System.Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
            }
            set
            {
                // String.Join throws on a null array, so value must not be null.
                txtCnames.Text = String.Join(System.Environment.NewLine, value);
            }
        }

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Protected so derived controls can reach the text box and label.
        /// </summary>
        protected System.Windows.Forms.TextBox txtCnames;
        protected System.Windows.Forms.Label lblCnames;
        private TorbeRo.Shared.Controls.NoteControl noteCnames;
    }
}

/*
 * A read-only window that shows signature text with "\n" converted to the platform newline, and OK
 * just closes it.
 */
using System;
using System.Windows.Forms;

using TextData;

namespace TorbeRo.Explorer.Console.Dialogs {
  public class ShowSignatureText : Form {
    private System.ComponentModel.IContainer components;
    private TextBox textBoxSignature;
    private Button btnOK;

    /// <summary>
    /// A null or empty value is ignored and the current text stays, so the setter never calls
    /// Replace on null.
    /// </summary>
    public string Signature { get { return textBoxSignature.Text; } set { if(!string.IsNullOrEmpty(value)) textBoxSignature.Text = value.Replace("\n", Environment.NewLine);  } }

    public ShowSignatureText() {
      InitializeComponent();
    }

    private void btnOK_Click(object sender, EventArgs e) {
      Close();
    }

    protected override void Dispose(bool disposing) {
      if (disposing && components != null) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent() {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ShowSignatureText));
      this.textBoxSignature = new TextBox();
      this.btnOK = new Button();
      this.SuspendLayout();
      resources.ApplyResources(this.textBoxSignature, StringTable.SignatureTextBoxName());
      this.textBoxSignature.BackColor = System.Drawing.SystemColors.ControlLightLight;
      this.textBoxSignature.Name = StringTable.SignatureTextBoxName();
      this.textBoxSignature.ReadOnly = true;
      resources.ApplyResources(this.btnOK, StringTable.SignatureOkButtonName());
      this.btnOK.Name = StringTable.SignatureOkButtonName();
      this.btnOK.UseVisualStyleBackColor = true;
      this.btnOK.Click += new EventHandler(this.btnOK_Click);
      resources.ApplyResources(this, StringTable.CachedString34());
      this.AutoScaleMode = AutoScaleMode.Font;
      this.Controls.Add(this.btnOK);
      this.Controls.Add(this.textBoxSignature);
      this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
      this.Name = StringTable.ShowSignatureTextFormName();
      this.ResumeLayout(false);
      this.PerformLayout();
    }
  }
}

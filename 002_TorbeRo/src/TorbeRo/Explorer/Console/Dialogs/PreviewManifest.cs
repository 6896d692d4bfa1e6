/*
 * A text-editing dialog that converts between "\n" line breaks and the platform's newline in both
 * directions through Content. Assigning Content also stores that text as the baseline that Reset
 * restores. OK and Cancel set DialogResult and close the form, and the help link opens a URL taken
 * from StringTable.
 */
using System;
using System.Windows.Forms;

using TextData;

namespace TorbeRo.Explorer.Console.Dialogs {
  public class PreviewManifest : TorbeRo.Shared.Dialogs.BaseDialog {
    /// <summary>
    /// Example: on Windows, setting "a\nb" shows "a\r\nb" and keeps it in originalManifest, and the
    /// getter turns the edited text back into "a\nb".
    /// </summary>
    public string Content { get { return textBoxManifest.Text.Replace(Environment.NewLine, "\n"); } set { textBoxManifest.Text = originalManifest = value.Replace("\n", Environment.NewLine); } }
    private string originalManifest;

    private System.ComponentModel.IContainer components;
    private TextBox textBoxManifest;
    private Button btnReset;
    private Label labelManifest;
    private LinkLabel showBackwardsLink;

    public PreviewManifest()
    {
      InitializeComponent();
    }

    private void btnCancel_Click(object sender, EventArgs e) {
      this.DialogResult = DialogResult.Cancel;
      Close();
    }

    private void btnReset_Click(object sender, EventArgs e) {
      // This restores the text from the last Content assignment, not the text from when the form
      // opened, if Content was set more than once.
      this.textBoxManifest.Text = originalManifest;
    }

    private void ShowBackwardsLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
      System.Diagnostics.Process.Start(StringTable.ManifestHelpLink());
    }

    private void btnOK_Click(object sender, EventArgs e)
    {
      DialogResult = DialogResult.OK;
      Close();
    }

    private void PreviewManifest_Load(object sender, EventArgs e)
    {
      // Puts the caret after the last character with nothing selected, so the whole text is not
      // highlighted when the dialog opens.
      textBoxManifest.Select(textBoxManifest.Text.Length, 0);
    }

    protected override void Dispose(bool disposing) {
      if (disposing && components != null) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent() {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PreviewManifest));
      this.textBoxManifest = new TextBox();
      this.btnReset = new Button();
      this.labelManifest = new Label();
      this.showBackwardsLink = new LinkLabel();
      this.SuspendLayout();
      resources.ApplyResources(this.btnCancel, StringTable.CachedString162());
      this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
      resources.ApplyResources(this.btnOK, StringTable.CachedString163());
      this.btnOK.Click += new EventHandler(this.btnOK_Click);
      resources.ApplyResources(this.bottomLine, StringTable.CachedString164());
      this.textBoxManifest.AcceptsReturn = true;
      resources.ApplyResources(this.textBoxManifest, StringTable.ManifestTextBoxName());
      this.textBoxManifest.BackColor = System.Drawing.Color.White;
      this.textBoxManifest.Cursor = Cursors.Arrow;
      this.textBoxManifest.Name = StringTable.ManifestTextBoxName();
      resources.ApplyResources(this.btnReset, StringTable.ResetButtonName());
      this.btnReset.Name = StringTable.ResetButtonName();
      this.btnReset.UseVisualStyleBackColor = true;
      this.btnReset.Click += new EventHandler(this.btnReset_Click);
      resources.ApplyResources(this.labelManifest, StringTable.CachedString217());
      this.labelManifest.Name = StringTable.CachedString217();
      resources.ApplyResources(this.showBackwardsLink, StringTable.ManifestLinkName());
      this.showBackwardsLink.Name = StringTable.ManifestLinkName();
      this.showBackwardsLink.TabStop = true;
      this.showBackwardsLink.UseCompatibleTextRendering = true;
      this.showBackwardsLink.LinkClicked += new LinkLabelLinkClickedEventHandler(this.ShowBackwardsLink_LinkClicked);
      resources.ApplyResources(this, StringTable.CachedString34());
      this.AutoScaleMode = AutoScaleMode.Font;
      this.Controls.Add(this.textBoxManifest);
      this.Controls.Add(this.btnReset);
      this.Controls.Add(this.labelManifest);
      this.Controls.Add(this.showBackwardsLink);
      this.FormBorderStyle = FormBorderStyle.Sizable;
      this.Name = StringTable.PreviewManifestFormName();
      this.Load += new EventHandler(this.PreviewManifest_Load);
      this.Controls.SetChildIndex(this.showBackwardsLink, 0);
      this.Controls.SetChildIndex(this.labelManifest, 0);
      this.Controls.SetChildIndex(this.btnReset, 0);
      this.Controls.SetChildIndex(this.textBoxManifest, 0);
      this.ResumeLayout(false);
      this.PerformLayout();
    }
  }
}

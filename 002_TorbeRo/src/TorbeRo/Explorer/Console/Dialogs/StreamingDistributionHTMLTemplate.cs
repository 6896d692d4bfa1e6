/*
 * An editor for the HTML streaming template kept in OptionsFactory.Factory.Templates. The
 * constructor loads the saved template. OK writes the text back and saves it. Reset only swaps the
 * text box back to the built-in Resources template, and that change is stored only if OK is
 * pressed afterwards.
 */
using System;
using System.Windows.Forms;

using TorbeRo.Explorer.Console.Options;
using TorbeRo.Explorer.Console.Properties;
using TextData;

namespace TorbeRo.Explorer.Console.Dialogs {
  public class StreamingDistributionHTMLTemplate : TorbeRo.Shared.Dialogs.BaseDialog {
    private System.ComponentModel.IContainer components;
    private Label labelTitle;
    private Label labelTemplate;
    private TextBox textBoxTemplate;
    private Button btnReset;

    public StreamingDistributionHTMLTemplate() {
      InitializeComponent();
      // This runs after InitializeComponent because textBoxTemplate does not exist before then.
      textBoxTemplate.Text = OptionsFactory.Factory.Templates.HtmlStreaming;
    }

    private void btnOK_Click(object sender, EventArgs e) {
      // Assigning HtmlStreaming alone does not persist the template; the Save call that follows
      // writes it.
      OptionsFactory.Factory.Templates.HtmlStreaming = textBoxTemplate.Text;
      OptionsFactory.Factory.Templates.Save();
    }

    private void btnReset_Click(object sender, EventArgs e) {
      textBoxTemplate.Text = Resources.strHtmlStreamingTemplate;
    }

    protected override void Dispose(bool disposing) {
      if (disposing && components != null) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent() {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StreamingDistributionHTMLTemplate));
      this.labelTitle = new Label();
      this.labelTemplate = new Label();
      this.textBoxTemplate = new TextBox();
      this.btnReset = new Button();
      this.SuspendLayout();
      resources.ApplyResources(this.btnCancel, StringTable.CachedString162());
      resources.ApplyResources(this.btnOK, StringTable.CachedString163());
      this.btnOK.Click += new EventHandler(this.btnOK_Click);
      resources.ApplyResources(this.bottomLine, StringTable.CachedString164());
      resources.ApplyResources(this.labelTitle, StringTable.CachedString121());
      this.labelTitle.Name = StringTable.CachedString121();
      resources.ApplyResources(this.labelTemplate, StringTable.TemplateLabelName());
      this.labelTemplate.Name = StringTable.TemplateLabelName();
      this.textBoxTemplate.AcceptsReturn = true;
      this.textBoxTemplate.AcceptsTab = true;
      resources.ApplyResources(this.textBoxTemplate, StringTable.TemplateTextBoxName());
      this.textBoxTemplate.Name = StringTable.TemplateTextBoxName();
      resources.ApplyResources(this.btnReset, StringTable.TemplateResetButtonName());
      this.btnReset.Name = StringTable.TemplateResetButtonName();
      this.btnReset.UseVisualStyleBackColor = true;
      this.btnReset.Click += new EventHandler(this.btnReset_Click);
      resources.ApplyResources(this, StringTable.CachedString34());
      this.AutoScaleMode = AutoScaleMode.Font;
      this.Controls.Add(this.labelTitle);
      this.Controls.Add(this.labelTemplate);
      this.Controls.Add(this.textBoxTemplate);
      this.Controls.Add(this.btnReset);
      this.Name = StringTable.HtmlTemplateFormName();
      this.Controls.SetChildIndex(this.btnReset, 0);
      this.Controls.SetChildIndex(this.textBoxTemplate, 0);
      this.Controls.SetChildIndex(this.labelTemplate, 0);
      this.Controls.SetChildIndex(this.labelTitle, 0);
      this.ResumeLayout(false);
      this.PerformLayout();
    }
  }
}

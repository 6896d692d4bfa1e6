/*
 * A content-type picker built on the MimeTypes dialog. When the user presses OK, the selected list
 * rows are copied into a dictionary keyed by the first column, with the second column as the
 * value.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using TorbeRo.Explorer.Console.Options;
using TextData;

namespace TorbeRo.Explorer.Console.Dialogs {
  public class SelectContentTypes : MimeTypes {
    private System.ComponentModel.IContainer components;
    private readonly Dictionary<string, string> typeMap = new Dictionary<string, string>();

    public SelectContentTypes(){
      InitializeComponent();
    }

    /// <summary>
    /// The map is rebuilt on each OK press. Add throws ArgumentException if two selected rows share
    /// the same first-column text.
    /// </summary>
    private void btnOK_Click(object sender, EventArgs e) {
      typeMap.Clear();
      foreach (ListViewItem lvi in contentTypeList.SelectedItems){
        typeMap.Add(lvi.SubItems[0].Text, lvi.SubItems[1].Text);
      }
    }

    /// <summary>
    /// This hides the base GetMimeTypes and returns the live dictionary, which stays empty until OK
    /// has been clicked.
    /// </summary>
    public new Dictionary<string, string> GetMimeTypes() { return typeMap; }

    protected override void Dispose(bool disposing) {
      if (disposing && components != null) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent() {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectContentTypes));
      this.SuspendLayout();
      resources.ApplyResources(this.addButton, StringTable.CachedString274());
      resources.ApplyResources(this.editButton, StringTable.CachedString273());
      resources.ApplyResources(this.deleteButton, StringTable.CachedString337());
      resources.ApplyResources(this.contentTypeList, StringTable.ContentTypeListName());
      resources.ApplyResources(this.resetButton, StringTable.ResetButtonName());
      resources.ApplyResources(this.btnCancel, StringTable.CachedString162());
      resources.ApplyResources(this.btnOK, StringTable.CachedString163());
      this.btnOK.Click += new EventHandler(this.btnOK_Click);
      resources.ApplyResources(this.bottomLine, StringTable.CachedString164());
      resources.ApplyResources(this, StringTable.CachedString34());
      this.AutoScaleMode = AutoScaleMode.Font;
      this.Name = StringTable.SelectContentTypesFormName();
      this.ResumeLayout(false);
      this.PerformLayout();
    }
  }
}

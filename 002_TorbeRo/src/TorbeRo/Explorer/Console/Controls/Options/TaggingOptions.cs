/*
 * Shows an item's tags as key/value rows, loads them on a background worker and saves the edited
 * list through a TagStore. SetTagStore must come before the worker runs. PreInit disables the add
 * button, WorkerDoWork fetches the tags, and WorkerCompleted swaps the placeholder row for them
 * and calls SetInit. The edit handlers change only the list view, and Apply rebuilds a
 * TagCollection from the rows and saves it.
 */
namespace TorbeRo.Explorer.Console.Controls.Options
{
    using TorbeRo.Explorer.Console.Dialogs;
    using TorbeRo.Explorer.Console.Properties;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Windows.Forms;

    public class TaggingOptions : BaseOptions
    {
        /// <summary>
        /// Null if SetTagStore gets anything that is not a TagStore, which makes WorkerDoWork and
        /// Apply throw.
        /// </summary>
        private TagStore viewModel;
        private IContainer components;
        private ListView lvTags;
        private ColumnHeader chTagKey;
        private ColumnHeader chTagValue;
        private Button cmdAnalyse;
        private Button cmdEditTag;
        private Button cmdAddTag;

        public TaggingOptions()
        {
            this.InitializeComponent();
            // A single-column placeholder row, kept until WorkerCompleted clears the list.
            this.lvTags.Items.Add(Resources.strRetrievingData);
        }

        public void SetTagStore(StorageItem source)
        {
            this.viewModel = source as TagStore;
        }

        public override void PreInit()
        {
            this.cmdAnalyse.Enabled = false;
        }

        public override void WorkerDoWork(object sender, DoWorkEventArgs e)
        {
            // Cancellation is checked only after the fetch returns, so a cancel still waits for
            // RetrieveData.
            e.Result = this.viewModel.RetrieveData();
            BackgroundWorker worker = (BackgroundWorker)sender;
            if (worker.CancellationPending)
                e.Cancel = true;
        }

        public override void WorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // A cancelled load keeps the placeholder row and the disabled add button, and skips
            // SetInit.
            if (e.Cancelled)
                return;
            if (e.Error != null)
                throw new Exception(e.Error.Message, e.Error);
            TagCollection objectAttributes = (TagCollection)e.Result;
            this.lvTags.Items.Clear();
            foreach (TagEntry tag in objectAttributes.Tagging)
            {
                ListViewItem itm = new ListViewItem(new string[] { tag.Key, tag.Value });
                this.lvTags.Items.Add(itm);
            }
            // The list was just cleared, so no row is selected and the edit and remove buttons are
            // disabled.
            this.UpdateInterface(null, null);
            this.cmdAnalyse.Enabled = true;
            base.SetInit(true);
        }

        private void UpdateInterface(object sender, EventArgs e)
        {
            // cmdEditTag removes the selected row and cmdAddTag edits it, so both need a
            // selection; EditTag reads SelectedItems[0].
            this.cmdEditTag.Enabled = this.lvTags.SelectedItems.Count > 0;
            this.cmdAddTag.Enabled = this.lvTags.SelectedItems.Count > 0;
        }

        private void AddTag(object sender, EventArgs e)
        {
           var drawingContext = new EditTag(GetTagging(lvTags.Items));
            DialogResult res = drawingContext.ShowDialog();
            if (res == DialogResult.OK)
            {
                this.SetTag(drawingContext);
                this.MarkChanged(true);
            }
        }

        /// <summary>
        /// Matches on the dialog's key by exact string equality: a new key adds a row, and a known
        /// key overwrites the value of the first row with that key. A key changed while editing
        /// therefore adds a row and leaves the old one.
        /// </summary>
        private void SetTag(EditTag et)
        {
            List<TagEntry> oldTagging = GetTagging(lvTags.Items);
            TagEntry t = oldTagging.Find(pi => pi.Key == et.GetKey());
            if (t == null)
            {
                ListViewItem itm = new ListViewItem(new string[] { et.GetKey(), et.GetValue() });
                lvTags.Items.Add(itm);
            }
            else
            {
                foreach (ListViewItem itm in this.lvTags.Items)
                {
                    if (itm.SubItems[0].Text == et.GetKey())
                    {
                        itm.SubItems[1].Text = et.GetValue();
                        break;
                    }
                }
            }

        }

        private static List<TagEntry> GetTagging(ListView.ListViewItemCollection items)
        {
            List<TagEntry> tagging = new List<TagEntry>();
            foreach (ListViewItem itm in items)
            {
                // Rows with a single column, such as the placeholder, get an empty value.
                tagging.Add(new TagEntry(itm.SubItems[0].Text, itm.SubItems.Count > 1 ? itm.SubItems[1].Text : ""));
            }
            return tagging;
        }

        public override bool Apply()
        {
            TagCollection objectAttributes = new TagCollection();
            objectAttributes.SetTagging(GetTagging(this.lvTags.Items));
            this.viewModel.SaveData(objectAttributes);
            this.MarkChanged(false);
            return true;
        }

        private void RemoveTag(object sender, EventArgs e)
        {
            // The selection is copied first because removing items changes SelectedItems, the
            // collection that would otherwise be enumerated.
            var selectedItems = new ListViewItem[this.lvTags.SelectedItems.Count];
            this.lvTags.SelectedItems.CopyTo(selectedItems, 0);
            foreach (var item in selectedItems)
                this.lvTags.Items.Remove(item);
            this.MarkChanged(true);
        }

        private void EditTag(object sender, EventArgs e)
        {
            ListViewItem item = this.lvTags.SelectedItems[0];
            // Skips the single-column placeholder, which can be selected before loading ends.
            if (item.SubItems.Count < 2)
                return;
            var drawingContext = new EditTag(GetTagging(lvTags.Items));
            drawingContext.SetKey(item.SubItems[0].Text);
            drawingContext.SetValue(item.SubItems[1].Text);
            DialogResult res = drawingContext.ShowDialog();
            if (res == DialogResult.OK)
            {
                this.SetTag(drawingContext);
                this.MarkChanged(true);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Clicks are wired as cmdAnalyse to AddTag, cmdEditTag to RemoveTag and cmdAddTag to
        /// EditTag; MultiSelect is off, so each handler acts on at most one row.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TaggingOptions));
            this.lvTags = new System.Windows.Forms.ListView();
            this.chTagKey = new System.Windows.Forms.ColumnHeader();
            this.chTagValue = new System.Windows.Forms.ColumnHeader();
            this.cmdAnalyse = new System.Windows.Forms.Button();
            this.cmdEditTag = new System.Windows.Forms.Button();
            this.cmdAddTag = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)this.optionIcon).BeginInit();
            this.SuspendLayout();
            // 
            // optionIcon
            // 
            resources.ApplyResources(this.optionIcon, "bPanel");
            // 
            // lvTags
            // 
            resources.ApplyResources(this.lvTags, "lvTags");
            this.lvTags.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chTagKey,
            this.chTagValue});
            this.lvTags.FullRowSelect = true;
            this.lvTags.GridLines = true;
            this.lvTags.HideSelection = false;
            this.lvTags.MultiSelect = false;
            this.lvTags.Name = "lvTags";
            this.lvTags.UseCompatibleStateImageBehavior = false;
            this.lvTags.View = System.Windows.Forms.View.Details;
            this.lvTags.SelectedIndexChanged += new System.EventHandler(this.UpdateInterface);
            // 
            // chTagKey
            // 
            resources.ApplyResources(this.chTagKey, "chTagKey");
            // 
            // chTagValue
            // 
            resources.ApplyResources(this.chTagValue, "chTagValue");
            // 
            // cmdAnalyse
            // 
            resources.ApplyResources(this.cmdAnalyse, "cmdAnalyse");
            this.cmdAnalyse.Name = "cmdAnalyse";
            this.cmdAnalyse.UseVisualStyleBackColor = true;
            this.cmdAnalyse.Click += new System.EventHandler(this.AddTag);
            // 
            // cmdEditTag
            // 
            resources.ApplyResources(this.cmdEditTag, "cmdEditTag");
            this.cmdEditTag.Name = "cmdEditTag";
            this.cmdEditTag.UseVisualStyleBackColor = true;
            this.cmdEditTag.Click += new System.EventHandler(this.RemoveTag);
            // 
            // cmdAddTag
            // 
            resources.ApplyResources(this.cmdAddTag, "cmdAddTag");
            this.cmdAddTag.Name = "cmdAddTag";
            this.cmdAddTag.UseVisualStyleBackColor = true;
            this.cmdAddTag.Click += new System.EventHandler(this.EditTag);
            // 
            // TaggingOptions
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.cmdAddTag);
            this.Controls.Add(this.cmdEditTag);
            this.Controls.Add(this.cmdAnalyse);
            this.Controls.Add(this.lvTags);
            resources.ApplyResources(this, "$this");
            this.Name = "TaggingOptions";
            this.Controls.SetChildIndex(this.optionIcon, 0);
            this.Controls.SetChildIndex(this.headerLabel, 0);
            this.Controls.SetChildIndex(this.titleLabel, 0);
            this.Controls.SetChildIndex(this.lvTags, 0);
            this.Controls.SetChildIndex(this.cmdAnalyse, 0);
            this.Controls.SetChildIndex(this.cmdEditTag, 0);
            this.Controls.SetChildIndex(this.cmdAddTag, 0);
            ((System.ComponentModel.ISupportInitialize)this.optionIcon).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}

/*
 * Maintains a map from content type names to file extensions held in an IMimeTypeStore and shows
 * it as a sortable two-column list. Load reads the store and fills the list. Add, edit and delete
 * change the store's dictionary and the matching row together; reset restores the store's defaults
 * and refills the list, and OK saves through the store. SetStore must be called before Load to use
 * a different store. MimeTypesWithSelect adds a Select button that opens a picker over an empty
 * dictionary store and merges the picked entries into its own store.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using TorbeRo.Explorer.Console.Properties;
using TorbeRo.Shared.Dialogs;
using TextData;

namespace TorbeRo.Explorer.Console.Dialogs
{
    public class MimeTypes : BaseDialog
    {
        private ColumnSorter2 _comparer;
        /// <summary>
        /// When true, deleting skips the Yes/No prompt.
        /// </summary>
        public bool SkipDeleteConfirmation;
        private IContainer components;
        private ColumnHeader chName;
        private ColumnHeader chExt;
        protected Button addButton;
        protected Button editButton;
        protected Button deleteButton;
        protected ListView contentTypeList;
        protected Button resetButton;
        protected Label descriptionLabel;

        /// <summary>
        /// A DictionaryMimeTypeStore is read through its own MimeTypes member; any other store is
        /// read through the IMimeTypeStore interface.
        /// </summary>
        public Dictionary<string,string> GetMimeTypes() =>
            _mimeTypesDispatcher is DictionaryMimeTypeStore mimesWithDefaults ? 
                mimesWithDefaults.MimeTypes : _mimeTypesDispatcher.MimeTypes;

        /// <summary>
        /// Starts as a MimeTypeStore. SetStore replaces it, and every later call uses the new
        /// store.
        /// </summary>
        private IMimeTypeStore _mimeTypesDispatcher = new MimeTypeStore();

        public MimeTypes()
        {
            InitializeComponent();
        }

        public IMimeTypeStore GetStore()
        {
            return _mimeTypesDispatcher;
        }

        public void SetStore(IMimeTypeStore store)
        {
            _mimeTypesDispatcher = store;
        }

        public new virtual void Load()
        {
            _mimeTypesDispatcher.LoadMimeTypes();
            RefreshList();
        }

        protected virtual void Save()
        {
            _mimeTypesDispatcher.SaveMimeTypes();
        }

        protected virtual void ResetToDefaults()
        {
            _mimeTypesDispatcher.ResetMimeTypes();            
            RefreshList();
        }


        public void RefreshList()
        {
            // Rows follow the dictionary's enumeration order. A fresh sorter replaces the old one,
            // so any column and order chosen by clicking are dropped.
            contentTypeList.Items.Clear();
            foreach (var mime in _mimeTypesDispatcher.MimeTypes)
            {
                var item = new ListViewItem(new[] {mime.Key, mime.Value});
                contentTypeList.Items.Add(item);
            }

            _comparer = new ColumnSorter2();
            contentTypeList.ListViewItemSorter = _comparer;
        }

        private void EditContentType()
        {
            // Only the first selected row is edited; with no selection nothing opens.
            if (contentTypeList.SelectedItems.Count == 0)
                return;
            
            using (var editMimeType = new EditMimeType())
            {
                editMimeType.ContentTypeName = contentTypeList.SelectedItems[0].Text;
                editMimeType.FileExt = contentTypeList.SelectedItems[0].SubItems[1].Text;

                if (DialogResult.OK == editMimeType.ShowDialog(this))
                {
                    // The dictionary is keyed by the name from the edit dialog, so a changed name
                    // replaces the old key and the row shows the new name.
                    var oldName = contentTypeList.SelectedItems[0].Text;
                    if (oldName != editMimeType.ContentTypeName)
                    {
                        // Renaming onto a name that already exists shows a warning and leaves both
                        // the store and the row untouched.
                        if (_mimeTypesDispatcher.MimeTypes.ContainsKey(editMimeType.ContentTypeName))
                        {
                            MessageBox.Show(this, Resources.strContenttypeAlreadyExist, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }
                        _mimeTypesDispatcher.MimeTypes.Remove(oldName);
                    }
                    // The indexer adds the key or overwrites its extension.
                    _mimeTypesDispatcher.MimeTypes[editMimeType.ContentTypeName] = editMimeType.FileExt;
                    contentTypeList.SelectedItems[0].Text = editMimeType.ContentTypeName;
                    contentTypeList.SelectedItems[0].SubItems[1].Text= editMimeType.FileExt;
                }
            }
        }

        private void OnBtnAdd(object sender, EventArgs e)
        {
            using (var editMimeType = new EditMimeType())
            {
                if (DialogResult.OK == editMimeType.ShowDialog(this))
                {
                    // A duplicate name shows a warning and adds nothing. Otherwise the pair goes
                    // into the store and a row is appended at the end without re-sorting.
                    if (_mimeTypesDispatcher.MimeTypes.ContainsKey(editMimeType.ContentTypeName.ToLowerInvariant()))
                    {
                        MessageBox.Show(this, Resources.strContenttypeAlreadyExist, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }

                    _mimeTypesDispatcher.MimeTypes.Add(editMimeType.ContentTypeName, editMimeType.FileExt);
                    var item = new ListViewItem(new[] { editMimeType.ContentTypeName, editMimeType.FileExt });
                    contentTypeList.Items.Add(item);
                }
            }
        }

        private void OnBtnEditclick(object sender, EventArgs e)
        {
            EditContentType();
        }

        protected virtual void OnDeleteClick(object sender, EventArgs e)
        {
            if (contentTypeList.SelectedItems.Count == 0)
                return;

            var answer = true;
            // The default button is No, so pressing Enter alone does not delete.
            if (!SkipDeleteConfirmation)
                answer = DialogResult.Yes ==
                         MessageBox.Show(this, Resources.strDeleteContentTypeConfirmation, Text,
                             MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
            if (answer)
            {
                foreach (ListViewItem item in contentTypeList.SelectedItems)
                {
                    // The default content type is kept and reported; every other selected row is
                    // removed from both the store and the list.
                    if (item.Text == StringTable.DefaultContentType())
                    {
                        MessageBox.Show(this, Resources.strYouCannnotDeleteDefaultContentType,
                            Text, MessageBoxButtons.OK,
                            MessageBoxIcon.Stop);
                        continue;
                    }
                    _mimeTypesDispatcher.MimeTypes.Remove(item.Text);
                    contentTypeList.Items.Remove(item);
                }
            }
        }

        private void OnBtnResetClick(object sender, EventArgs e)
        {
            if (DialogResult.OK ==
                MessageBox.Show(this, Resources.strResetConfirmation, Text,
                    MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2))
            {
                ResetToDefaults();
            }
        }

        private void OnResize(object sender, EventArgs e)
        {
            // The extension column takes the rest of the list width less 30 pixels. For example, a
            // 400-pixel list with a 150-pixel name column gives 220.
            chExt.Width = contentTypeList.Width - chName.Width - 30;
        }

        private void OnBtnOK(object sender, EventArgs e)
        {
            Save();
        }

        private void OnSelectedIndexChanged(object sender, EventArgs e)
        {
            // Delete is enabled for one or more selected rows, and the second assignment then
            // limits Edit to exactly one. With two rows selected, Delete is on and Edit is off.
            editButton.Enabled = deleteButton.Enabled = (contentTypeList.SelectedItems.Count > 0);
            editButton.Enabled = (contentTypeList.SelectedItems.Count == 1);
        }

        private void OnMimeListListDoubleClick(object sender, MouseEventArgs e)
        {
            var item = contentTypeList.GetItemAt(e.X, e.Y);
            if (item != null)
                EditContentType();
        }

        private void ColumnClick(object sender, ColumnClickEventArgs e)
        {
            // Clicking the sorted column again flips its order; clicking another column sorts it
            // ascending.
            if (e.Column == _comparer.Column)
            {
                if(_comparer.Order == SortOrder.Ascending)
                    _comparer.Order = SortOrder.Descending;
                else
                    _comparer.Order = SortOrder.Ascending;
            }
            else
            {
                _comparer.Column = e.Column;
                _comparer.Order = SortOrder.Ascending;
            }
            contentTypeList.Sort();
        }

        private void OnKeyDownOnMimeTypesList(object sender, KeyEventArgs e)
        {
            // Wired to KeyUp. Delete goes through the same path as the button, prompt included.
            if(e.KeyCode.Equals(Keys.Delete))
                OnDeleteClick(this, new EventArgs());
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Because addButton is the accept button, Enter triggers Add. The list's column click,
        /// selection, key, double-click and resize events are wired to the handlers above.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(MimeTypes));
            descriptionLabel = new Label();
            addButton = new Button();
            editButton = new Button();
            deleteButton = new Button();
            contentTypeList = new ListView();
            chName = new ColumnHeader();
            chExt = new ColumnHeader();
            resetButton = new Button();
            SuspendLayout();
            // 
            // btnCancel
            // 
            resources.ApplyResources(btnCancel, StringTable.CachedString162());
            // 
            // btnOK
            // 
            resources.ApplyResources(btnOK, StringTable.CachedString163());
            btnOK.Click += OnBtnOK;
            // 
            // bottomLine
            // 
            resources.ApplyResources(bottomLine, StringTable.CachedString164());
            // 
            // descriptionLabel
            // 
            resources.ApplyResources(descriptionLabel, StringTable.CachedString217());
            descriptionLabel.Name = StringTable.CachedString217();
            // 
            // addButton
            // 
            resources.ApplyResources(addButton, StringTable.CachedString274());
            addButton.Name = StringTable.CachedString274();
            addButton.UseVisualStyleBackColor = true;
            addButton.Click += OnBtnAdd;
            // 
            // editButton
            // 
            resources.ApplyResources(editButton, StringTable.CachedString273());
            editButton.Name = StringTable.CachedString273();
            editButton.UseVisualStyleBackColor = true;
            editButton.Click += OnBtnEditclick;
            // 
            // deleteButton
            // 
            resources.ApplyResources(deleteButton, StringTable.CachedString337());
            deleteButton.Name = StringTable.CachedString337();
            deleteButton.UseVisualStyleBackColor = true;
            deleteButton.Click += OnDeleteClick;
            // 
            // contentTypeList
            // 
            resources.ApplyResources(contentTypeList, StringTable.ContentTypeListName());
            contentTypeList.Columns.AddRange(new[] { chName, chExt });
            contentTypeList.FullRowSelect = true;
            contentTypeList.GridLines = true;
            contentTypeList.HideSelection = false;
            contentTypeList.Name = StringTable.ContentTypeListName();
            contentTypeList.UseCompatibleStateImageBehavior = false;
            contentTypeList.View = View.Details;
            contentTypeList.ColumnClick += ColumnClick;
            contentTypeList.SelectedIndexChanged += OnSelectedIndexChanged;
            contentTypeList.KeyUp += OnKeyDownOnMimeTypesList;
            contentTypeList.MouseDoubleClick += OnMimeListListDoubleClick;
            contentTypeList.Resize += OnResize;
            // 
            // chName
            // 
            resources.ApplyResources(chName, StringTable.NameColumnName());
            // 
            // chExt
            // 
            resources.ApplyResources(chExt, StringTable.ExtensionColumnName());
            // 
            // resetButton
            // 
            resources.ApplyResources(resetButton, StringTable.ResetButtonName());
            resetButton.Name = StringTable.ResetButtonName();
            resetButton.UseVisualStyleBackColor = true;
            resetButton.Click += OnBtnResetClick;
            // 
            // MimeTypes
            // 
            AcceptButton = addButton;
            resources.ApplyResources(this, StringTable.CachedString34());
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(resetButton);
            Controls.Add(deleteButton);
            Controls.Add(contentTypeList);
            Controls.Add(editButton);
            Controls.Add(addButton);
            Controls.Add(descriptionLabel);
            FormBorderStyle = FormBorderStyle.Sizable;
            MaximizeBox = true;
            Name = StringTable.MimeTypesFormName();
            Controls.SetChildIndex(descriptionLabel, 0);
            Controls.SetChildIndex(addButton, 0);
            Controls.SetChildIndex(editButton, 0);
            Controls.SetChildIndex(contentTypeList, 0);
            Controls.SetChildIndex(deleteButton, 0);
            Controls.SetChildIndex(resetButton, 0);
            ResumeLayout(false);
            PerformLayout();
        }
    }

    public class MimeTypesWithSelect: MimeTypes
    {
        private IContainer components;
        private Button selectButton;
        private readonly Dictionary<string, string> _availableMimes = new Dictionary<string, string>(); 

        public MimeTypesWithSelect()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Hides the base GetMimeTypes and always reads the store through the interface.
        /// </summary>
        public new Dictionary<string, string> GetMimeTypes() => GetStore().MimeTypes;

        private void OnBtnSelect(object sender, EventArgs e)
        {
            // The picker starts from an empty dictionary store, and Load is called on it before it
            // is shown.
            var select = new SelectContentTypes();
            select.SetStore(new DictionaryMimeTypeStore(new Dictionary<string, string>()));
            select.Load();
            if (select.ShowDialog() == DialogResult.OK)
            {
                foreach (var kvp in select.GetMimeTypes())
                {
                    // Picked entries overwrite the extension of an existing name or add a new
                    // name; the list is rebuilt afterwards.
                    if (GetStore().MimeTypes.ContainsKey(kvp.Key))
                        GetStore().MimeTypes[kvp.Key] = kvp.Value;
                    else
                        GetStore().MimeTypes.Add(kvp.Key, kvp.Value);
                }
                RefreshList();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Re-applies this form's resources to the inherited controls and adds the Select button,
        /// moving it to the front last.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(MimeTypesWithSelect));
            selectButton = new Button();
            SuspendLayout();
            resources.ApplyResources(addButton, StringTable.CachedString274());
            resources.ApplyResources(editButton, StringTable.CachedString273());
            resources.ApplyResources(deleteButton, StringTable.CachedString337());
            resources.ApplyResources(contentTypeList, StringTable.ContentTypeListName());
            resources.ApplyResources(resetButton, StringTable.ResetButtonName());
            resources.ApplyResources(descriptionLabel, StringTable.CachedString217());
            resources.ApplyResources(btnCancel, StringTable.CachedString162());
            resources.ApplyResources(btnOK, StringTable.CachedString163());
            resources.ApplyResources(bottomLine, StringTable.CachedString164());
            // 
            // selectButton
            // 
            resources.ApplyResources(selectButton, StringTable.SelectButtonName());
            selectButton.Name = StringTable.SelectButtonName();
            selectButton.UseVisualStyleBackColor = true;
            selectButton.Click += OnBtnSelect;
            // 
            // MimeTypesWithSelect
            // 
            resources.ApplyResources(this, StringTable.CachedString34());
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(selectButton);
            Name = StringTable.MimeTypesWithSelectFormName();
            Controls.SetChildIndex(descriptionLabel, 0);
            Controls.SetChildIndex(resetButton, 0);
            Controls.SetChildIndex(addButton, 0);
            Controls.SetChildIndex(editButton, 0);
            Controls.SetChildIndex(contentTypeList, 0);
            Controls.SetChildIndex(deleteButton, 0);
            Controls.SetChildIndex(selectButton, 0);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}

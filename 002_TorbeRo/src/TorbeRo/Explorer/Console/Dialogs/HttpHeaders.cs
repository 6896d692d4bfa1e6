/*
 * Shows a set of HTTP headers in a list view and lets the user edit them, backed by a
 * HeaderDictionary keyed by header name. On load, if exactly one source item is set and it is a
 * FileItem2, its headers are read on a background worker while the list shows a placeholder row
 * and the options panel is collapsed. Otherwise the dialog starts with an empty set in Custom keep
 * mode. Add, change and remove update the list rows and the dictionary together and enable OK.
 * Callers set source items before showing the dialog and read the result through GetHeaderSet.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using TorbeRo.Base;
using TorbeRo.Shared.Dialogs;
using TorbeRo.Explorer.Console.Controls;
using TorbeRo.Base.HttpUtil;
using TorbeRo.Shared.Controls;
using TorbeRo.Explorer.Console.Properties;

namespace TorbeRo.Explorer.Console.Dialogs
{
    public partial class HttpHeaders : BaseDialog
    {
        /// <summary>
        /// Header set being edited; null until loading, the worker or GetHeaderSet assigns it.
        /// </summary>
        HeaderDictionary headers;
        /// <summary>
        /// Sort state the list view uses: the column index and direction, changed by column clicks.
        /// </summary>
        ColumnSorter2 headersComparer;
        /// <summary>
        /// List width at the last column fit, so calculateWidth skips work when the width has not
        /// changed.
        /// </summary>
        int lastWidth;
        /// <summary>
        /// Source items, read by LoadHeaders at form load, so SetSourceItems must be called before
        /// the dialog is shown.
        /// </summary>
        List<StorageItem> fileOperations;
        
        public HttpHeaders() : this(true)
        {
        }

        /// <summary>
        /// With upload options hidden, the edit buttons and OK are hidden and disabled. The space
        /// they used is then given to the list.
        /// </summary>
        public HttpHeaders(bool showUploadOptions)
        {
            InitializeComponent();
            headersComparer = new ColumnSorter2();
            this.headersLV.ListViewItemSorter = this.headersComparer;
            keepHeadersOptions.SelectionChanged += new EventHandler(keepHeadersOptions_ChangeEvent);
            if (!showUploadOptions)
            {
                this.addBtn.Visible = false;
                this.addBtn.Enabled = false;
                this.changeHeaderBtn.Visible = false;
                this.changeHeaderBtn.Enabled = false;
                this.removeBtn.Visible = false;
                this.removeBtn.Enabled = false;
                this.btnOK.Visible = false;
                this.btnOK.Enabled = false;
                Size size = this.MinimumSize;
                // Gap between the list's right edge and the add button's right edge; e.g. list
                // right at 300 and button at 310 wide 80 gives 90, so the minimum width shrinks by
                // 90 and the list grows by 90.
                int diff = addBtn.Left + addBtn.Width - this.headersLV.Right;
                    size.Width -= diff;
                this.MinimumSize = size;
                this.headersLV.Width += diff;
                this.Width = size.Width;
            }
            // Fits the value column once before any resize event arrives.
            this.calculateWidth();
        }

        void keepHeadersOptions_ChangeEvent(object sender, EventArgs e)
        {
            // Goes through GetHeaderSet so a mode change before loading still has a set to update.
            GetHeaderSet().Keep = keepHeadersOptions.GetKeepHeadersType();
        }

        public List<StorageItem> GetSourceItems()
        {
            return fileOperations;
        }

        public void SetSourceItems(List<StorageItem> value)
        {
            fileOperations = value;
        }

        public HeaderDictionary GetHeaderSet()
        {
            // Creates the set on first use with the current keep mode, so callers never get null.
            return this.headers ?? (this.headers = new HeaderDictionary(keepHeadersOptions.GetKeepHeadersType()));
        }

        public bool CanEditHeaders()
        {
            return true;
        }

        private void headersLV_Resize(object sender, EventArgs e)
        {
            calculateWidth();
        }

        private void calculateWidth()
        {
            if (lastWidth != headersLV.Width)
            {
                lastWidth = headersLV.Width;
                // Value column takes what is left after the other two columns, less a 20-pixel
                // margin; e.g. width 500, name 120, flag 80 gives 280.
                valueCh.Width = headersLV.Width -
                    nameCh.Width - flagCh.Width - 20;
            }
        }

        private void headersLV_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Edit and remove are enabled only for a row tagged with a header that is not System;
            // the placeholder row has no tag, so both are disabled.
            if (headersLV.SelectedItems.Count > 0)
            {
                HttpFileHeader headerFile = headersLV.SelectedItems[0].Tag as HttpFileHeader;
                if (headerFile != null)
                {
                    this.changeHeaderBtn.Enabled = this.removeBtn.Enabled = !headerFile.System;
                    return;
                }
            }
            this.changeHeaderBtn.Enabled = this.removeBtn.Enabled = false;
        }

        private void headersLV_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Editing by double-click follows the same rule as the button, and only when the
            // pointer is over a row.
            if (changeHeaderBtn.Enabled)
            {
                ListViewItem item = headersLV.GetItemAt(e.X, e.Y);
                if (item != null)
                {
                    ChangeHeader();
                }
            }
        }

        private void changeHeaderBtn_Click(object sender, EventArgs e)
        {
            ChangeHeader();
        }

        private void addBtn_Click(object sender, EventArgs e)
        {
            using (EditHeader dlg = new EditHeader(this.headers))
            {
                if (DialogResult.OK == dlg.ShowDialog(this))
                {
                    // A name already in the set is rejected with a warning and nothing is added.
                    if(GetHeaderSet().ContainsKey(dlg.Header))
                    {
                        MessageBox.Show(this, Resources.strHeaderAlreadyExist, this.Text, 
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    GetHeaderSet().Add(dlg.Header, dlg.CheckedHeader);
                    ListViewItem item = new ListViewItem(new string[] { dlg.Header, 
                        dlg.CheckedHeader.Value,
                        dlg.CheckedHeader.System ?Resources.strSystem : Resources.strUserDefined });
                    // The tag links the row to its header object, which selection and editing read
                    // back.
                    item.Tag = dlg.CheckedHeader;
                    headersLV.Items.Add(item);
                    btnOK.Enabled = true;
                }
            }
        }

        private void removeBtn_Click(object sender, EventArgs e)
        {
            // Needs both a selected row and a loaded set.
            if (headersLV.SelectedItems.Count == 0 || this.headers == null)
                return;

            // Button2 makes No the default, so pressing Enter does not delete.
            if (DialogResult.Yes == MessageBox.Show(this, Resources.strDeleteHeaderConfirmation,
                this.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2))
            {
                // The row's text is the header name, which is the dictionary key.
                GetHeaderSet().Remove(headersLV.SelectedItems[0].Text);
                headersLV.Items.Remove(headersLV.SelectedItems[0]);
                btnOK.Enabled = true;
            }
        }

        private void ChangeHeader()
        {
            if (headersLV.SelectedItems.Count == 0)
                return;

            using (EditHeader dlg = new EditHeader(null))
            {
                string oldName = headersLV.SelectedItems[0].Text;
                dlg.Header = oldName;
                HttpFileHeader fileHeader = (HttpFileHeader)(headersLV.SelectedItems[0].Tag);
                dlg.CheckedHeader = fileHeader;

                if (DialogResult.OK == dlg.ShowDialog(this))
                {
                    // A name is rejected only if a different header object holds it, so keeping
                    // the same name passes.
                    if (GetHeaderSet().ContainsKey(dlg.Header) && GetHeaderSet()[dlg.Header] != fileHeader)
                    {
                        MessageBox.Show(this, Resources.strHeaderAlreadyExist, this.Text,
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    headersLV.SelectedItems[0].Text = dlg.Header;
                    headersLV.SelectedItems[0].SubItems[1].Text = dlg.CheckedHeader.Value;
                    // Removing the old key before storing under the new one leaves no stale entry
                    // after a rename.
                    GetHeaderSet().Remove(oldName);
                    GetHeaderSet()[dlg.Header] = dlg.CheckedHeader;
                    btnOK.Enabled = true;
                }
            }
        }

        private void HttpHeaders_Load(object sender, EventArgs e)
        {
            LoadHeaders();
        }

        private void LoadHeaders()
        {
            headersLV.Items.Clear();

            // Headers are read only for exactly one source item that is a FileItem2.
            bool needRetriveHeaders = fileOperations != null && fileOperations.Count == 1 && fileOperations[0] is FileItem2;

            if (needRetriveHeaders)
            {
                ListViewItem retrivingHeaders = new ListViewItem(
                    new string[]{
                        Resources.strRetrievingData,
                        String.Empty,
                        String.Empty
                });

                headersLV.Items.Add(retrivingHeaders);
                // Hides the keep options and the note panel until the worker finishes.
                normalPanel.Panel2Collapsed = true;
                progressPanel.Panel1Collapsed = true;
                keepHeadersOptions.SetKeepHeadersType(KeepHeadersType.Default);
                headersWorker.RunWorkerAsync(fileOperations);
            }
            else
            {
                addBtn.Enabled = true;
                this.headers = new HeaderDictionary();
                normalPanel.Panel2Collapsed = false;
                // The note panel shows only when no source items were set.
                progressPanel.Panel1Collapsed = (fileOperations != null);
                keepHeadersOptions.SetKeepHeadersType(KeepHeadersType.Custom);
            }
        }

        /// <summary>
        /// Runs on the worker thread and touches no controls; the result stays an empty set unless
        /// the item supplies headers.
        /// </summary>
        private void headersWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            List<StorageItem> operations = (List<StorageItem>) e.Argument;
            HeaderDictionary headers = new HeaderDictionary();
            if (operations[0] is HeaderSource)
            {
                headers = ((FileItem2)operations[0]).Headers;
            }
            e.Result = headers;
        }

        private void headersWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Runs on the UI thread; an error is shown and an empty set is used, so the list is
            // still rebuilt.
            if (e.Error != null)
            {
                MessageBox.Show(this, e.Error.Message, this.Text,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            this.headers = e.Error == null ? ((HeaderDictionary)e.Result) : new HeaderDictionary();

            // Clears the placeholder row before one row per header is added.
            headersLV.Items.Clear();
            foreach (HttpFileHeader fileHeader in this.headers.Values)
            {
                ListViewItem headerItem = new ListViewItem(new string[] { fileHeader.Name, fileHeader.Value,
                    fileHeader.System ? Resources.strSystem : Resources.strUserDefined });
                headerItem.Tag = fileHeader;
                headersLV.Items.Add(headerItem);
            }
            addBtn.Enabled = true;
        }

        private void headersLV_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            // Clicking the sorted column flips its direction; another column starts ascending.
            if (e.Column == headersComparer.Column)
            {
                if (headersComparer.Order == SortOrder.Ascending)
                {
                    headersComparer.Order = SortOrder.Descending;
                }
                else
                {
                    headersComparer.Order = SortOrder.Ascending;
                }
            }
            else
            {
                headersComparer.Column = e.Column;
                headersComparer.Order = SortOrder.Ascending;
            }
            // Re-orders the rows with the updated comparer.
            headersLV.Sort();
        }

        /// <summary>
        /// Releases designer components, then lets the base dialog dispose the rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}

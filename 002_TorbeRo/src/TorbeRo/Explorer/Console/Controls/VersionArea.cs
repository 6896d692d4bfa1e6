/*
 * Shows the versions of one or more storage sources in a virtual-mode list view and turns toolbar,
 * context-menu and key actions on the selected versions into CommandRequest events for the host. A
 * load cancels any previous one, then runs a BackgroundWorker on a new thread that asks each
 * CountedItem source for its versions. Versions come back either as a whole result in
 * OnWorkerCompleted or page by page through OnPageReceived, and both paths go through ShowItems.
 * Rows are built on demand from the sorted items array and cached under cacheLock. While more
 * pages are expected, a progress row with a cancel link sits at index 0, so every item row is
 * shifted down by one.
 */
namespace TorbeRo.Explorer.Console.Controls
{
  using System;
  using System.Collections;
  using System.Collections.Generic;
  using System.Collections.Specialized;
  using System.ComponentModel;
  using System.Drawing;
  using System.Threading;
  using System.Windows.Forms;
  using TorbeRo.Client.Command;
  using TorbeRo.Client.IO;
  using TorbeRo.Client.Options;
  using TorbeRo.Explorer.Console.Dialogs;
  using TorbeRo.Shared.Dialogs;
  using TextData;
  using Resources = TorbeRo.Explorer.Console.Properties.Resources;

  public partial class VersionArea : UserControl
  {
    /// <summary>
    /// Receives a CommandRequest built from the selected items each time a command is raised; it
    /// stays null until a handler is added.
    /// </summary>
    private PluginArea.CommandRequestHandler commandRequested;

    /// <summary>
    /// Raised with this control as sender when the Close toolbar button is clicked.
    /// </summary>
    private EventHandler closed;

    /// <summary>
    /// Sources the last worker finished requesting; OnWorkerCompleted still accepts a result whose
    /// sources match these element by element.
    /// </summary>
    private List<StorageItem> loadedSources;

    /// <summary>
    /// Sources currently shown; OnPageReceived is registered on them during loading and
    /// unregistered by SetSources before they are replaced.
    /// </summary>
    private List<StorageItem> sources;

    /// <summary>
    /// Bucket passed as the source bucket of every command, as the restore destination and to the
    /// properties dialog for its logging options.
    /// </summary>
    private Bucket bucket;

    /// <summary>
    /// Load target that incoming pages and worker results are checked against; LoadSource sets it
    /// to the same list as sources.
    /// </summary>
    private object currentSource;

    private BackgroundWorker worker;

    /// <summary>
    /// True from StartLoading until the next SetItems; meanwhile the list shows one progress row
    /// and no row maps to an item.
    /// </summary>
    private bool loading;

    /// <summary>
    /// Loaded versions, sorted in place by Sort; row i maps to items[i], or to items[i - 1] while
    /// allLoaded is false.
    /// </summary>
    private StorageItem[] items;

    /// <summary>
    /// Built ListViewItems for rows starting at cacheStart; guarded by cacheLock and dropped
    /// whenever the order or contents of items change.
    /// </summary>
    private List<ListViewItem> itemCache;

    private int cacheStart;

    private System.Windows.Forms.Timer searchTimer;

    /// <summary>
    /// Sort key and direction shared by Sort and the column-click handler.
    /// </summary>
    private SortComparer comparer;

    /// <summary>
    /// Cancellable context of the running load; replaced on each load and cancelled by Escape, the
    /// progress-row link or a newer load.
    /// </summary>
    private ILoadContext loadContext;

    /// <summary>
    /// One progress row reused for both the loading state and the pages-pending state; only its
    /// first cell text changes.
    /// </summary>
    private LinkListItem progressItem;

    private bool showLatestVersions = true;

    private readonly object cacheLock = new object();

    /// <summary>
    /// False while more pages are expected, which adds the progress row at index 0 and grows the
    /// list by one.
    /// </summary>
    private bool allLoaded = true;

    /// <summary>
    /// Prefix built from keystrokes for incremental search; cleared by the search timer or by any
    /// key outside D0 to Z.
    /// </summary>
    private string searchText = string.Empty;

    public VersionArea()
    {
      InitializeComponent();
      // Skips the runtime setup when BrowserLauncher.IsDesignMode() returns true, leaving only the
      // designer-built controls.
      if (BrowserLauncher.IsDesignMode())
      {
        return;
      }
      Initialize();
    }

    public void AddCommandRequested(PluginArea.CommandRequestHandler handler)
    {
      commandRequested += handler;
    }

    public void RemoveCommandRequested(PluginArea.CommandRequestHandler handler)
    {
      commandRequested -= handler;
    }

    public void AddClosed(EventHandler handler)
    {
      closed += handler;
    }

    public void RemoveClosed(EventHandler handler)
    {
      closed -= handler;
    }

    public bool IsIdle()
    {
      return !IsLoading();
    }

    public bool HasSelectionWithItems()
    {
      return HasSelection() && GetItems().Length > 0;
    }

    public bool CanActOnSelection()
    {
      // Only the first selected item is asked whether it can be deleted, so a mixed selection is
      // judged by that item alone.
      return sources != null && HasSelection() && GetSelectedItems()[0].CanDelete();
    }

    [DefaultValue(true)]
    public bool ShowLatestVersions
    {
      get
      {
        return showLatestVersions;
      }
      set
      {
        showLatestVersions = value;
        // The Move button shows a different image depending on whether latest versions are shown.
        menuItemMove.Image = showLatestVersions ? Resources.move1 : Resources.move2;
      }
    }

    private bool IsCopyAllowed()
    {
      return copyAllowed;
    }

    public void SetCopyAllowed(bool value)
    {
      copyAllowed = value;
    }

    public ConsoleForm GetOwnerForm()
    {
      return form;
    }

    public void SetOwnerForm(ConsoleForm value)
    {
      form = value;
    }

    protected bool IsLoading()
    {
      return loading;
    }

    protected void SetLoadingState(bool value)
    {
      // Clearing the flag does nothing else; SetItems resizes the list and sorts right after.
      loading = value;
      if (value)
      {
        ErrorLogger.WriteDebug(string.Format(Resources.strLogShowRetrievingData, ShowLatestVersions ? StringTable.Qw() : StringTable.rK()));
        // One row is enough while loading, because RetrieveVirtualItem returns the progress row
        // for every index in this state.
        SetVirtualListSize(1);
        // Cached rows describe the previous items and must not be shown once loading starts.
        ClearCache();
        Redraw();
      }
    }

    protected void SetItems(StorageItem[] newItems)
    {
      // A null array is ignored with a warning: items, the loading flag and the list size stay as
      // they were.
      if (newItems == null)
      {
        ErrorLogger.Warn(Resources.strLogElementsIsNull);
        return;
      }
      items = newItems;
      // Loading must end before the list is resized, or RetrieveVirtualItem would keep serving the
      // progress row.
      SetLoadingState(false);
      // Example: 3 items with allLoaded false gives a list of 4 rows, row 0 being the progress
      // row.
      int count = newItems.Length;
      count += allLoaded ? 0 : 1;
      if (count != GetVirtualListSize())
      {
        SetVirtualListSize(count);
      }
      Sort();
    }

    protected StorageItem[] GetItems()
    {
      return items;
    }

    protected void SetVirtualListSize(int size)
    {
      ErrorLogger.WriteInfo(string.Format(Resources.strLogListSizeSetTo, size));
      try
      {
        // The list may be resized from the worker's thread, so the assignment is marshalled to the
        // thread that owns the list view.
        if (lv.InvokeRequired)
        {
          lv.Invoke(new MethodInvoker(delegate { lv.VirtualListSize = size; }));
        }
        else
        {
          lv.VirtualListSize = size;
        }
      }
      catch
      {
      }
    }

    protected int GetVirtualListSize()
    {
      return lv.VirtualListSize;
    }

    protected bool HasSelection()
    {
      return GetSelectedItems().Count > 0;
    }

    protected List<StorageItem> GetSelectedItems()
    {
      List<StorageItem> selected = new List<StorageItem>();
      // Indices that do not map to an item (the progress row, or any row while loading) are
      // skipped, so the result can be shorter than the selection.
      foreach (int index in lv.SelectedIndices)
      {
        StorageItem item = GetItemAt(index);
        if (item != null)
        {
          selected.Add(item);
        }
      }
      return selected;
    }

    /// <summary>
    /// Resets each counted source with ResetVersions and clears the rows shown before reloading, so the
    /// reload starts from the first page instead of appending to earlier pages.
    /// </summary>
    public void RefreshList()
    {
      if (sources != null)
      {
        foreach (StorageItem source in sources)
        {
          CountedItem counted = source as CountedItem;
          if (counted != null)
          {
            counted.ResetVersions();
          }
        }
        ErrorLogger.WriteDebug(string.Format(StringTable.rk(), ShowLatestVersions ? StringTable.Qw() : StringTable.rK()));
        ShowItems(new StorageItem[0], true);
        LoadSource(sources);
      }
    }

    public void LoadItems(List<StorageItem> newSources, Bucket newBucket)
    {
      bucket = newBucket;
      // Restore is hidden when the bucket's storage is WalrusSettings.
      menuItemRestore.Visible = !(((StorageItem)newBucket).GetStorage() is WalrusSettings);
      if (newSources != null)
      {
        // A new load starts only when the list differs from both sources and currentSource,
        // element by element; an identical list keeps what is shown.
        if (!AreSame(newSources, sources) || !AreSame(newSources, currentSource))
        {
          // Clearing first marks the list complete and empty, so no stale rows or progress row
          // remain while the new load is set up.
          ShowItems(new StorageItem[0], true);
          SetSources(newSources);
          LoadSource(newSources);
        }
      }
      else
      {
        // A null list drops the sources, unregistering their page handler, and leaves an empty,
        // complete list.
        SetSources(null);
        ShowItems(new StorageItem[0], true);
      }
    }

    private void SetSources(List<StorageItem> newSources)
    {
      if (sources != null)
      {
        foreach (StorageItem source in sources)
        {
          CountedItem counted = source as CountedItem;
          if (counted != null && counted.HasPageReceivedHandlers())
          {
            // A fresh delegate removes the earlier registration because delegates built from the
            // same method on the same instance compare equal; this stops late pages from old
            // sources reaching OnPageReceived.
            counted.RemovePageReceived(new PageReceivedHandler(OnPageReceived));
          }
        }
      }
      sources = newSources;
    }

    /// <summary>
    /// Lists are the same when both are null, or when they have equal length and hold the same
    /// instances in the same order; two distinct lists with identical elements count as the same.
    /// </summary>
    private static bool AreSame(IList<StorageItem> first, IList<StorageItem> second)
    {
      if (first == null && second != null)
      {
        return false;
      }
      if (first != null && second == null)
      {
        return false;
      }
      if (first == null && second == null)
      {
        return true;
      }
      if (first.Count != second.Count)
      {
        return false;
      }
      for (int i = 0; i < first.Count; i++)
      {
        if (!ReferenceEquals(first[i], second[i]))
        {
          return false;
        }
      }
      return true;
    }

    private static bool AreSame(IList<StorageItem> first, object second)
    {
      // When second is not a list of storage items (for example a single object), only reference
      // equality is tested.
      if (!(second is IList<StorageItem>))
      {
        return ReferenceEquals(first, second);
      }
      return AreSame(first, (IList<StorageItem>)second);
    }

    private void Initialize()
    {
      // The image list is replaced by a padded one, so the indexes from GetImageIndex and the
      // progress row's image 9 refer to it.
      lv.SmallImageList = IconHelper.PadToFileImage(imgsList);
      // Initial sort is descending on the key given by StringTable.rL().
      comparer = new SortComparer(StringTable.rL(), SortOrder.Descending);
      searchTimer = new System.Windows.Forms.Timer();
      // Typed search text is cleared 1000 ms after the last matching keystroke.
      searchTimer.Interval = 1000;
      searchTimer.Tick += new EventHandler(OnSearchTimerTick);
      SetStyle(ControlStyles.StandardClick | ControlStyles.StandardDoubleClick, true);
      lv.MouseUp += new MouseEventHandler(lv_MouseUp);
      lv.SearchForVirtualItem += new SearchForVirtualItemEventHandler(lv_SearchForVirtualItem);
    }

    private void lv_SearchForVirtualItem(object sender, SearchForVirtualItemEventArgs e)
    {
      // The list view's own search is answered from the items array, and the event is left
      // unchanged when nothing matches.
      int index = FindItemIndex(e.Text, e.StartIndex);
      if (index != -1)
      {
        e.Index = index;
      }
    }

    private ListViewItem BuildListItem(int index)
    {
      // Shares the row mapping with GetItemAt: with pages pending, row 0 is the progress row
      // showing how many items have loaded, and row n shows items[n - 1].
      int offset = allLoaded ? 0 : 1;
      if (!allLoaded && index == 0)
      {
        return GetProgressItem(GetItems().Length);
      }
      if (index >= offset && GetItems().Length > index - offset)
      {
        return CreateListItem(GetItems()[index - offset]);
      }
      ErrorLogger.TraceError(Resources.strLogIncorrectListViewItem);
      // An index outside the items yields a blank row with one empty cell per column, after
      // logging an error.
      return new ListViewItem(PadToColumns(new string[] { string.Empty }));
    }

    private StorageItem GetItemAt(int index)
    {
      // Returns null while loading, for the progress row, and for any index past the end of items.
      if (IsLoading())
      {
        return null;
      }
      int offset = allLoaded ? 0 : 1;
      if (!allLoaded && index == 0)
      {
        return null;
      }
      if (GetItems() == null)
      {
        return null;
      }
      if (index >= offset && GetItems().Length > index - offset)
      {
        return GetItems()[index - offset];
      }
      return null;
    }

    private void LoadSource(object source)
    {
      if (source == null)
      {
        return;
      }
      if (source != currentSource)
      {
        // currentSource is set before loading starts, so pages arriving for the new sources pass
        // the BelongsTo check.
        currentSource = source;
      }
      ArrayList arguments = new ArrayList();
      arguments.AddRange(new object[] { source });
      // Loading touches toolbar items, so it is moved to the control's thread when called from
      // elsewhere.
      if (InvokeRequired)
      {
        Invoke(new MethodInvoker(delegate { StartLoading(arguments); }));
        return;
      }
      StartLoading(arguments);
    }

    private void StartLoading(IList arguments)
    {
      // All toolbar buttons are disabled for the load; UpdateCommands re-enables Refresh and Close
      // and sets the selection-dependent buttons once loading ends.
      foreach (ToolStripItem item in mnuFile.Items)
      {
        item.Enabled = false;
      }
      // The previous load is cancelled before its context is replaced, so two loads never share
      // one context.
      if (loadContext != null)
      {
        ((ICancellable)loadContext).Cancel();
      }
      loadContext = new AclOptions();
      // The context goes last in the arguments; OnWorkerDoWork reads it from the final position,
      // and the source stays at index 0.
      arguments.Add(loadContext);
      SetLoadingState(true);
      // The worker is created and started on a new thread rather than the UI thread, so its
      // completion handler runs off the UI thread; ShowItems and the list-size and redraw helpers
      // marshal back through Invoke.
      Thread thread = new Thread(delegate()
      {
        worker = new BackgroundWorker();
        worker.WorkerSupportsCancellation = true;
        worker.WorkerReportsProgress = true;
        worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(OnWorkerCompleted);
        worker.ProgressChanged += new ProgressChangedEventHandler(OnWorkerProgressChanged);
        worker.DoWork += new DoWorkEventHandler(OnWorkerDoWork);
        worker.RunWorkerAsync(arguments);
      });
      thread.Start();
    }

    private void ShowItems(StorageItem[] newItems, bool complete)
    {
      // allLoaded must be set before SetItems, which uses it to size the list and choose whether a
      // progress row is added.
      allLoaded = complete;
      SetItems(newItems);
      if (InvokeRequired)
      {
        Invoke(new MethodInvoker(UpdateCommands));
        return;
      }
      UpdateCommands();
    }

    private ListViewItem CreateListItem(StorageItem item)
    {
      int imageIndex = GetImageIndex(item);
      DateTime modified = item.TimeStamp;
      // A timestamp equal to DateTime.MinValue is treated as unknown and leaves the date cell
      // empty.
      string date = !modified.Equals(DateTime.MinValue) ? item.TimeStamp.ToString() : string.Empty;
      string itemName = item.Name;
      string itemSize = item.ItemType == ObjectType.File
        ? ArrayUtils.FormatBytesToString(((FileItem2)item).Size, 3, 1)
        : string.Empty;
      string version = string.Empty;
      CountedItem counted = item as CountedItem;
      // Version text shows only for a version number above zero. Example: version 3 that is
      // current shows "3" followed by strVersionCurrent; a delete marker gets strVersionDeleted
      // instead.
      if (counted != null && counted.GetVersionNumber() > 0)
      {
        version = counted.GetVersionNumber().ToString();
        if (counted.IsDeleteMarker())
        {
          version += Resources.strVersionDeleted;
        }
        else if (counted.IsCurrentVersion())
        {
          version += Resources.strVersionCurrent;
        }
      }
      // Cell order is name, version, size, date, matching the designer's four columns.
      string[] values = PadToColumns(new string[] { itemName, version, itemSize, date });
      return new ListViewItem(values, imageIndex) { Tag = item };
    }

    private string[] PadToColumns(string[] values)
    {
      // Example: with 4 columns, { "x" } becomes { "x", "", "", "" }; values beyond the column
      // count are dropped.
      string[] result = new string[lv.Columns.Count];
      for (int i = 0; i < result.Length; i++)
      {
        result[i] = i < values.Length ? values[i] : string.Empty;
      }
      return result;
    }

    private void OnCancelLoading(object sender, EventArgs e)
    {
      if (loadContext != null)
      {
        ((ICancellable)loadContext).Cancel();
      }
    }

    /// <summary>
    /// Used while loading, when no count is available yet; the overload below shows how many items
    /// have loaded.
    /// </summary>
    private ListViewItem GetProgressItem()
    {
      if (progressItem == null)
      {
        string[] values = PadToColumns(new string[] { Resources.strRetrievingData });
        // The link row calls OnCancelLoading, cancelling the current load context.
        progressItem = new LinkListItem(values, 9, Resources.strCancel, new EventHandler(OnCancelLoading));
      }
      else
      {
        progressItem.SubItems[0].Text = Resources.strRetrievingData;
      }
      return progressItem;
    }

    private ListViewItem GetProgressItem(int loadedCount)
    {
      if (progressItem == null)
      {
        string[] values = PadToColumns(new string[] { string.Format(Resources.strRetrievingDataLoaded, loadedCount) });
        progressItem = new LinkListItem(values, 9, Resources.strCancel, new EventHandler(OnCancelLoading));
      }
      else
      {
        progressItem.SubItems[0].Text = string.Format(Resources.strRetrievingDataLoaded, loadedCount);
      }
      return progressItem;
    }

    /// <summary>
    /// Files take an index chosen from their name by IconHelper, buckets take 1 and folders or
    /// anything else take 0.
    /// </summary>
    private static int GetImageIndex(StorageItem item)
    {
      int index = 0;
      switch (item.ItemType)
      {
        case ObjectType.File:
          index = IconHelper.FileImageIndex(item.Name);
          break;
        case ObjectType.Bucket:
          index = 1;
          break;
        case ObjectType.Folder:
        default:
          index = 0;
          break;
      }
      return index;
    }

    private void UpdateCommands()
    {
      // Buttons stay as StartLoading left them until loading ends.
      if (IsLoading())
      {
        return;
      }
      menuItemRefresh.Enabled = true;
      mnuClose.Enabled = true;
      menuItemProperties.Visible = true;
      // Later checks below override these results, so their order matters: a current version
      // disables Restore, a delete marker disables Copy, Properties and Restore, and an
      // AccountContext disables the same three.
      menuItemProperties.Enabled = GetSelectedItems().Count == 1;
      menuItemCopy.Enabled = IsCopyAllowed() && GetSelectedItems().Count == 1;
      menuItemRestore.Enabled = GetSelectedItems().Count == 1;
      menuItemDelete.Enabled = CanActOnSelection();
      if (GetSelectedItems().Count == 1)
      {
        HeaderSource source = GetSelectedItems()[0] as HeaderSource;
        if (source != null)
        {
          if (source.IsCurrentVersion())
          {
            menuItemRestore.Enabled = false;
          }
          if (((FileItem2)source).IsDeleteMarker())
          {
            menuItemCopy.Enabled = menuItemProperties.Enabled = menuItemRestore.Enabled = false;
          }
        }
      }
      if (GetSelectedItems().Count == 1)
      {
        AccountContext account = GetSelectedItems()[0] as AccountContext;
        if (account != null)
        {
          menuItemRestore.Enabled = menuItemCopy.Enabled = menuItemProperties.Enabled = false;
        }
      }
    }

    private void ShowGenerateWebUrl()
    {
      if (GetSelectedItems().Count > 0)
      {
        GenerateWebUrl dialog = new GenerateWebUrl();
        dialog.SelectedItems = GetSelectedItems();
        dialog.ShowDialog(this);
      }
    }

    private void ShowHttpHeaders()
    {
      // The button's Enabled state gates the dialog, so keyboard and menu paths act as the toolbar
      // does.
      if (menuItemGenerateHttpHeaders.Enabled)
      {
        using (HttpHeaders dialog = new HttpHeaders(true))
        {
          dialog.SetSourceItems(GetSelectedItems());
          if (DialogResult.OK == dialog.ShowDialog(this))
          {
            RequestCommand(CommandType.SetHttpHeaders, new HttpHeaderData(dialog.GetHeaderSet()));
          }
        }
      }
    }

    private void OpenSelected()
    {
      ErrorLogger.WriteInfo(Resources.strLogOnEnterPress);
      if (GetSelectedItems().Count > 0)
      {
        // Only the first selected row is opened.
        OpenItem(GetItemAt(lv.SelectedIndices[0]));
      }
    }

    private void CopySelected()
    {
      // Copy, Move and Delete check their toolbar button, so F5, F6 and Delete keys do nothing
      // when the button is disabled.
      if (menuItemCopy.Enabled)
      {
        ErrorLogger.WriteInfo(Resources.strLogOnCopy);
        RequestCommand(CommandType.Copy);
      }
    }

    private void MoveSelected()
    {
      if (menuItemMove.Enabled)
      {
        ErrorLogger.WriteInfo(Resources.strLogOnMove);
        RequestCommand(CommandType.Move);
      }
    }

    private void DeleteSelected()
    {
      if (menuItemDelete.Enabled)
      {
        RequestCommand(CommandType.Delete);
      }
    }

    private void RequestCommand(CommandType type)
    {
      RequestCommand(type, null);
    }

    private void RequestCommand(CommandType type, object argument)
    {
      if (GetSelectedItems().Count > 0)
      {
        // Every command carries the current selection and bucket as its source.
        CommandRequest request = new CommandRequest(GetSelectedItems(), type, bucket, (Bucket)null, argument);
        if (type == CommandType.RestoreVersion)
        {
          // Restoring a version writes it back into the same bucket it came from.
          request.SetDestination(bucket);
        }
        RaiseCommandRequested(request);
      }
    }

    private void RaiseCommandRequested(CommandRequest request)
    {
      if (commandRequested != null)
      {
        commandRequested(this, request);
      }
    }

    private void Sort()
    {
      if (items == null)
      {
        return;
      }
      ErrorLogger.WriteInfo(Resources.strLogSortElements);
      // Sorts the shared array in place; cached rows then point at old positions and are dropped
      // before repainting.
      Array.Sort(items, (IComparer)comparer);
      ClearCache();
      Redraw();
    }

    private void Redraw()
    {
      if (lv.InvokeRequired)
      {
        // Repainting from another thread goes through Invoke to the list view's thread.
        lv.Invoke(new MethodInvoker(RepaintList));
        return;
      }
      lv.Refresh();
    }

    private void ClearCache()
    {
      lock (cacheLock)
      {
        if (itemCache != null)
        {
          itemCache.Clear();
          itemCache = null;
        }
      }
    }

    private ToolStripItem[] BuildOpenMenuItems()
    {
      List<ToolStripItem> result = new List<ToolStripItem>();
      // Open is offered only for a single selected HeaderSource that is not a delete marker, the
      // same rule OpenItem applies.
      if (GetSelectedItems().Count == 1)
      {
        HeaderSource source = GetSelectedItems()[0] as HeaderSource;
        if (source != null && !((FileItem2)source).IsDeleteMarker())
        {
          ToolStripItem openItem = new ToolStripMenuItem(Resources.strOpen);
          openItem.Click += new EventHandler(OnOpenClick);
          result.Add(openItem);
        }
      }
      return result.ToArray();
    }

    /// <summary>
    /// Registers OnPageReceived on every source before loading. Sources whose ListsVersionsAtOnce()
    /// is true return their items directly and are combined into the result; the others deliver
    /// pages only through OnPageReceived. With no such source no result is set, and OnWorkerCompleted changes nothing.
    /// </summary>
    private void OnWorkerDoWork(object sender, DoWorkEventArgs e)
    {
      BackgroundWorker backgroundWorker = (BackgroundWorker)sender;
      List<StorageItem> workSources = null;
      try
      {
        ArrayList arguments = (ArrayList)e.Argument;
        workSources = (List<StorageItem>)arguments[0];
        bool anyComplete = false;
        StorageItem[] loaded = null;
        ILoadContext context = arguments[arguments.Count - 1] as ILoadContext;
        foreach (StorageItem source in workSources)
        {
          // Every source is cast to CountedItem; any other item throws, and that exception is
          // returned as the result.
          CountedItem counted = (CountedItem)source;
          counted.AddPageReceived(new PageReceivedHandler(OnPageReceived));
          anyComplete = anyComplete || counted.ListsVersionsAtOnce();
          if (counted.ListsVersionsAtOnce())
          {
            loaded = Combine(loaded, counted.GetVersions(context));
          }
          else
          {
            // Versions from these sources are ignored here and arrive only as pages through
            // OnPageReceived.
            counted.GetVersions(context);
          }
        }
        loadedSources = workSources;
        ErrorLogger.WriteInfo(Resources.strLogWaitingPageReadyEvent);
        if (anyComplete)
        {
          e.Result = new object[] { workSources, loaded };
        }
      }
      catch (Exception ex)
      {
        e.Result = new object[] { workSources, ex };
      }
      // Cancellation is checked only after all sources were queried, and then overrides any result
      // set above.
      if (backgroundWorker.CancellationPending)
      {
        e.Cancel = true;
      }
    }

    private StorageItem[] Combine(StorageItem[] first, StorageItem[] second)
    {
      // Either side may be null; the other is returned unchanged, and two nulls give null.
      if (second == null)
      {
        return first;
      }
      if (first == null)
      {
        return second;
      }
      StorageItem[] result = new StorageItem[first.Length + second.Length];
      first.CopyTo(result, 0);
      second.CopyTo(result, first.Length);
      return result;
    }

    private void OnWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
    {
      // Cancelled loads leave the display to whichever load replaced them.
      if (e.Cancelled)
      {
        return;
      }
      if (e.Result is object[])
      {
        object[] result = (object[])e.Result;
        List<StorageItem> resultSources = (List<StorageItem>)result[0];
        if (result[1] is Exception)
        {
          ErrorLogger.WriteError(Resources.strOperationCompleteWithErrors, (Exception)result[1]);
          // On failure the list is cleared and marked complete, so the progress row disappears.
          ShowItems(new StorageItem[0], true);
          return;
        }
        // Results are dropped only when their sources belong neither to currentSource nor to
        // loadedSources, which keeps a late result from a replaced load off the screen.
        if (!AllBelongTo(resultSources, currentSource) && !AreSame(loadedSources, resultSources))
        {
          return;
        }
        StorageItem[] loaded = (StorageItem[])result[1];
        // Appended to items already shown, since pages may have arrived before completion; a null
        // loaded array leaves them as they are.
        ShowItems(Combine(GetItems(), loaded), true);
        return;
      }
      if (e.Result is bool)
      {
        ShowItems(new StorageItem[0], true);
      }
    }

    private void OnWorkerProgressChanged(object sender, ProgressChangedEventArgs e)
    {
      Bucket reported = e.UserState as Bucket;
      // A reported Bucket replaces currentSource only while currentSource is a string.
      if (reported != null && currentSource is string)
      {
        currentSource = reported;
      }
    }

    private void OnPageReceived(object sender, PageReceivedEventArgs e)
    {
      StorageItem source = sender as StorageItem;
      if (source == null)
      {
        return;
      }
      // Pages from sources outside currentSource are logged and dropped.
      if (BelongsTo(source, currentSource))
      {
        ErrorLogger.WriteDebug(string.Format(Resources.strLogReceivedElements, e.GetItems().Length, sender) + (e.IsLast() ? Resources.strNoMoreItems : string.Empty));
        // The page's IsLast flag decides whether the progress row remains.
        ShowItems(MergeUnique(GetItems(), e.GetItems()), e.IsLast());
        return;
      }
      ErrorLogger.Warn(Resources.strLogPageReadyWarning);
    }

    /// <summary>
    /// Every existing item is kept; received items are added only when they are CountedItems whose
    /// name-plus-version key is not already present. Example: existing a#1, a#2 and received a#2,
    /// a#3 give a#1, a#2, a#3.
    /// </summary>
    private static StorageItem[] MergeUnique(StorageItem[] existing, StorageItem[] received)
    {
      StringCollection keys = new StringCollection();
      List<StorageItem> merged = new List<StorageItem>();
      if (existing != null)
      {
        foreach (StorageItem item in existing)
        {
          merged.Add(item);
          CountedItem counted = item as CountedItem;
          if (counted != null)
          {
            string key = string.Concat(item.Name, StringTable.ep(), counted.GetVersionNumber());
            keys.Add(key);
          }
        }
      }
      if (received != null)
      {
        foreach (StorageItem item in received)
        {
          CountedItem counted = item as CountedItem;
          if (counted != null)
          {
            string key = string.Concat(item.Name, StringTable.ep(), counted.GetVersionNumber());
            if (!keys.Contains(key))
            {
              merged.Add(item);
            }
          }
        }
      }
      return merged.ToArray();
    }

    private static bool BelongsTo(StorageItem item, object source)
    {
      // An item belongs to a source when it is that object or is contained in it as a list.
      if (ReferenceEquals(item, source))
      {
        return true;
      }
      return source is List<StorageItem> && ((List<StorageItem>)source).Contains(item);
    }

    private static bool AllBelongTo(IEnumerable<StorageItem> itemsToCheck, object source)
    {
      // The same list instance counts as belonging; null does not, and an empty list always does.
      if (ReferenceEquals(itemsToCheck, source))
      {
        return true;
      }
      if (itemsToCheck == null)
      {
        return false;
      }
      foreach (StorageItem item in itemsToCheck)
      {
        if (!BelongsTo(item, source))
        {
          return false;
        }
      }
      return true;
    }

    private void OnSearchTimerTick(object sender, EventArgs e)
    {
      // Ending the typed search also stops the timer until the next matching keystroke.
      searchText = string.Empty;
      searchTimer.Stop();
    }

    private void ShowProperties(TransferOption option)
    {
      // BaseProperties.A and BaseS3Properties come with the properties dialog (S3Properties).
      if (GetSelectedItems().Count > 0)
      {
        BaseS3Properties dialog = BaseProperties.A(option) as BaseS3Properties;
        try
        {
          // Any exception from setting up or showing the dialog is logged and shown in an error
          // form rather than propagated.
          dialog.A(GetSelectedItems());
          dialog.ApplyLoggingOptions(bucket);
          dialog.SelectOptionsTab(option);
          dialog.ShowDialog(this);
        }
        catch (Exception ex)
        {
          ErrorLogger.WriteError(StringTable.rl(), ex);
          ErrorForm.ShowError(this, ex.Message, ex);
        }
      }
    }

    private void OperationOnCopy(object sender, EventArgs e)
    {
      CopySelected();
    }

    private void OperationOnMove(object sender, EventArgs e)
    {
      MoveSelected();
    }

    private void OperationOnDelete(object sender, EventArgs e)
    {
      DeleteSelected();
    }

    private void menuItemRefresh_Click(object sender, EventArgs e)
    {
      RefreshList();
    }

    private void ToolStripMenuItemAclS3Click(object sender, EventArgs e)
    {
      if (GetSelectedItems().Count > 0)
      {
        AclHorisontal dialog = new AclHorisontal();
        try
        {
          dialog.SetObjects(GetSelectedItems());
          dialog.ShowDialog(this);
        }
        catch (Exception ex)
        {
          ErrorLogger.WriteError(StringTable.rl(), ex);
          ErrorForm.ShowError(this, ex.Message, ex);
        }
      }
    }

    private void menuItemProperties_Click(object sender, EventArgs e)
    {
      ShowProperties(TransferOption.Default);
    }

    private void exportURLToolStripMenuItem1_Click(object sender, EventArgs e)
    {
      ShowGenerateWebUrl();
    }

    private void GenerateHttpHeaders(object sender, EventArgs e)
    {
      ShowHttpHeaders();
    }

    private void lv_MouseDoubleClick(object sender, MouseEventArgs e)
    {
      // Only a click on an item row opens anything; the progress row has no storage item in its
      // Tag.
      ListViewItem listItem = lv.GetItemAt(e.X, e.Y);
      if (listItem != null)
      {
        OpenItem(listItem.Tag as StorageItem);
      }
    }

    private void OpenItem(StorageItem item)
    {
      if (item == null)
      {
        return;
      }
      HeaderSource source = item as HeaderSource;
      // Only HeaderSource items that are not delete markers are opened, one at a time, as an Open
      // command.
      if (source != null && !((FileItem2)source).IsDeleteMarker())
      {
        List<StorageItem> requested = new List<StorageItem>();
        requested.Add(item);
        CommandRequest request = new CommandRequest(requested, CommandType.Open, bucket, (Bucket)null, null);
        RaiseCommandRequested(request);
      }
    }

    private void VersionArea_KeyDown(object sender, KeyEventArgs e)
    {
      // Any key other than a letter or digit clears the typed search at once.
      bool resetSearch = true;
      switch (e.KeyCode)
      {
        case Keys.Escape:
          OnCancelLoading(null, null);
          break;
        case Keys.Return:
          OpenSelected();
          break;
        case Keys.F5:
          CopySelected();
          break;
        case Keys.F6:
          MoveSelected();
          break;
        case Keys.Delete:
          DeleteSelected();
          break;
        default:
          if (e.KeyCode >= Keys.D0 && e.KeyCode <= Keys.Z)
          {
            KeysConverter converter = new KeysConverter();
            searchTimer.Stop();
            // Keystrokes within one second of each other extend the prefix; for example A then B
            // searches for "AB", starting at the first selected row.
            searchText += converter.ConvertToString(e.KeyCode);
            int start = lv.SelectedIndices.Count > 0 ? lv.SelectedIndices[0] : 0;
            ListViewItem found = lv.FindItemWithText(searchText, false, start);
            if (found != null)
            {
              found.Selected = true;
            }
            resetSearch = false;
            searchTimer.Start();
          }
          break;
      }
      if (resetSearch)
      {
        OnSearchTimerTick(null, null);
      }
    }

    private int FindItemIndex(string prefix, int start)
    {
      if (items != null)
      {
        // The items array is locked while scanning it.
        lock (items)
        {
          // The search wraps: it scans from start to the end, then from 0 up to start. Example: 5
          // items, start 3, match at 1 checks 3, 4, 0, 1 and returns 1.
          for (int i = start; i < items.Length; i++)
          {
            if (items[i].Name.StartsWith(prefix, StringComparison.CurrentCultureIgnoreCase))
            {
              return i;
            }
          }
          for (int i = 0; i < start; i++)
          {
            if (items[i].Name.StartsWith(prefix, StringComparison.CurrentCultureIgnoreCase))
            {
              return i;
            }
          }
        }
      }
      return -1;
    }

    private void lv_MouseUp(object sender, MouseEventArgs e)
    {
      if (e.Button == MouseButtons.Right && HasSelection())
      {
        // The popup is rebuilt on each right click, so it reflects the toolbar's current Available
        // and Enabled states.
        mnuPopUp.Items.Clear();
        mnuPopUp.Items.AddRange(BuildOpenMenuItems());
        foreach (ToolStripItem item in mnuFile.Items)
        {
          // Only available toolbar items that implement IRefreshable are mirrored; each copy keeps
          // the original in its Tag, and drop-down children are mirrored the same way.
          if (item.Available && item is IRefreshable)
          {
            ToolStripMenuItem menuItem = new ToolStripMenuItem(item.Text, item.Image) { Tag = item, Enabled = item.Enabled };
            menuItem.Click += new EventHandler(OnContextItemClick);
            ToolStripDropDownItem dropDown = item as ToolStripDropDownItem;
            if (dropDown != null)
            {
              foreach (ToolStripMenuItem child in dropDown.DropDownItems)
              {
                if (child.Available)
                {
                  ToolStripMenuItem childItem = new ToolStripMenuItem(child.Text, child.Image) { Tag = child, Enabled = child.Enabled };
                  childItem.Click += new EventHandler(OnContextItemClick);
                  menuItem.DropDownItems.Add(childItem);
                }
              }
            }
            mnuPopUp.Items.Add(menuItem);
          }
        }
        mnuPopUp.Show(lv, e.Location);
      }
    }

    private void OnOpenClick(object sender, EventArgs e)
    {
      if (GetSelectedItems().Count > 0)
      {
        OpenItem(GetSelectedItems()[0]);
      }
    }

    private void OnContextItemClick(object sender, EventArgs e)
    {
      // A mirrored menu item forwards its click by calling Refresh on the toolbar item stored in
      // its Tag.
      IRefreshable target = ((ToolStripMenuItem)sender).Tag as IRefreshable;
      if (target != null)
      {
        target.Refresh();
      }
    }

    private void lv_SelectedIndexChanged(object sender, EventArgs e)
    {
      UpdateCommands();
    }

    private void lv_DragOver(object sender, DragEventArgs e)
    {
      // Nothing can be dropped onto the version list.
      e.Effect = DragDropEffects.None;
    }

    private void lv_CacheVirtualItems(object sender, CacheVirtualItemsEventArgs e)
    {
      // No rows are cached while loading, since every row is then the progress row.
      if (GetItems() == null || loading)
      {
        return;
      }
      lock (cacheLock)
      {
        // A request fully inside the cached range needs no work.
        if (itemCache != null && e.StartIndex >= cacheStart && e.EndIndex <= cacheStart + itemCache.Count)
        {
          return;
        }
        if (itemCache == null)
        {
          itemCache = new List<ListViewItem>();
        }
        // The cache grows backwards by inserting rows at the front: with cacheStart 10 and a
        // request from 5, rows 5 to 9 are built and cacheStart becomes 5.
        if (e.StartIndex < cacheStart)
        {
          int count = cacheStart - e.StartIndex;
          cacheStart = e.StartIndex;
          for (int i = 0; i < count; i++)
          {
            itemCache.Insert(i, BuildListItem(cacheStart + i));
          }
        }
        else if (e.EndIndex > cacheStart)
        {
          // Otherwise rows are appended past the cached end: with cacheStart 0, 10 cached rows and
          // a request ending at 14, count is 5 and rows 10 to 14 are built.
          int count = e.EndIndex - (cacheStart + itemCache.Count) + 1;
          int cached = itemCache.Count;
          for (int i = 0; i < count; i++)
          {
            itemCache.Add(BuildListItem(cached + cacheStart + i));
          }
        }
      }
    }

    private void lv_RetrieveVirtualItem(object sender, RetrieveVirtualItemEventArgs e)
    {
      if (IsLoading())
      {
        e.Item = GetProgressItem();
      }
      else if (GetItems() != null)
      {
        lock (cacheLock)
        {
          // Rows outside the cache are built directly and not added to it.
          if (itemCache != null && e.ItemIndex >= cacheStart && e.ItemIndex < cacheStart + itemCache.Count)
          {
            e.Item = itemCache[e.ItemIndex - cacheStart];
          }
          else
          {
            e.Item = BuildListItem(e.ItemIndex);
          }
        }
      }
      if (e.Item == null)
      {
        ErrorLogger.TraceError(StringTable.QW());
        // Any row still missing is logged and replaced by a blank four-cell row, so the list view
        // never gets a null item.
        e.Item = new ListViewItem(new string[] { string.Empty, string.Empty, string.Empty, string.Empty });
      }
    }

    private void lv_VirtualItemsSelectionRangeChanged(object sender, ListViewVirtualItemsSelectionRangeChangedEventArgs e)
    {
      if (e.IsSelected)
      {
        UpdateCommands();
      }
    }

    private void lv_ColumnClick(object sender, ColumnClickEventArgs e)
    {
      // Selection is cleared because sorting moves items to other row indices.
      lv.SelectedIndices.Clear();
      // The sort key is the column's header text, trimmed and lowercased; clicking the same column
      // flips the direction, and a new column starts ascending.
      string key = lv.Columns[e.Column].Text.Trim().ToLower();
      if (key == comparer.SortKey)
      {
        if (comparer.SortDirection == SortOrder.Ascending)
        {
          comparer.SortDirection = SortOrder.Descending;
        }
        else
        {
          comparer.SortDirection = SortOrder.Ascending;
        }
      }
      else
      {
        comparer.SortKey = key;
        comparer.SortDirection = SortOrder.Ascending;
      }
      Sort();
    }

    private void CloseVersions(object sender, EventArgs e)
    {
      if (closed != null)
      {
        closed(this, EventArgs.Empty);
      }
    }

    private void menuItemRestore_Click(object sender, EventArgs e)
    {
      if (menuItemRestore.Enabled)
      {
        RequestCommand(CommandType.RestoreVersion);
      }
    }

    private void RepaintList()
    {
      lv.Refresh();
    }
  }
}

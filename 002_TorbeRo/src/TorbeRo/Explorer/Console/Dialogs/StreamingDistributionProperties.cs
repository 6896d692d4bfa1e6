/*
 * A properties dialog for a streaming distribution with three option pages: the main options,
 * private content and logging. LoadItem must supply the AccountContext first, because ApplyChanges
 * and Root both read its connection. ApplyChanges goes through the tabs, lets idle pages apply
 * themselves and collects values from busy pages into one DistributionUpdateRequest. It then asks
 * the user to confirm and enqueues a delete, create or update command on CommandDispatcher. The
 * pages call back through SetDistributionEnabled and RefreshDistributionOptions, and Root fetches
 * the distribution by name on its first use and raises NodeChanged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using TorbeRo.Client.Command;
using TorbeRo.Explorer.Console.Controls.Options;
using TorbeRo.Explorer.Console.Options;
using TextData;

namespace TorbeRo.Explorer.Console.Dialogs {
  public class StreamingDistributionProperties : BaseProperties, IRemoteNode, IDistributionAware2 {

    #region Private fields

    private string nodeName;
    private string nodePath;

    private AccountContext accountContext;
    private Distribution2 distribution;
    private IContainer components;
    private StreamingDistributionOptions streamingDistributionOptions;
    private TabPage alternatePropertiesPage;
    private StreamingPrivateContentOptions streamingDistributionPrivateContentOptions;
    private TabPage loggingPage;
    private StreamingLoggingOptions cloudFrontLoggingOptions;
    #endregion Private fields

    public event EventHandler<DistributionChangedEventArgs> NodeChanged;

    /// <summary>
    /// The value is cast to AccountContext, so any other Bucket throws InvalidCastException.
    /// </summary>
    public override void LoadItem(Bucket value) {
        // accountContext stays null until this runs, so calling ApplyChanges or Root earlier
        // throws NullReferenceException.
        accountContext = (AccountContext)value;
        streamingDistributionOptions.SetResourceTarget(accountContext);
        streamingDistributionPrivateContentOptions.SetSession(accountContext);
        cloudFrontLoggingOptions.SetBucket(accountContext);
    }

    public StreamingDistributionProperties() {
      InitializeComponent();
      InitObserver();
    }
    /// <summary>
    /// Only the first control of each tab is checked. Every page whose first control implements
    /// IDistributionAware gets this dialog as its distribution source, and empty tabs are skipped.
    /// </summary>
    private void InitObserver() {
      foreach (TabPage tab in tabOptions.TabPages) {
        if(tab.Controls.Count > 0 && tab.Controls[0] is IDistributionAware)
          ((IDistributionAware)tab.Controls[0]).SetDistribution(this);
      }
    }

    /// <summary>
    /// Returns false when a page fails validation, when a page's own Apply fails, or when the user
    /// declines the confirmation. Otherwise it returns true.
    /// </summary>
    protected override bool ApplyChanges() {
      bool success = true;
      this.Cursor = Cursors.WaitCursor;
      try {
        bool forceSave = false;
        bool forceDelete = false;
        bool cfChanged = false;
        DistributionUpdateRequest request = new DistributionUpdateRequest();
        request.Context = accountContext.GetConnection();
        request.TargetEndPoint = Path();
        foreach (TabPage tab in tabOptions.TabPages) {
          // Tabs whose first control is not an IBackgroundPage are ignored completely.
          if (tab.Controls.Count <= 0 || !(tab.Controls[0] is IBackgroundPage))
            continue;
          IBackgroundPage options = tab.Controls[0] as IBackgroundPage;
          BackgroundWorker bw = null;

          // A busy worker for this page only gets a cancel request. CancelAsync does not wait for
          // the worker to stop.
          if (_optionsJobs.TryGetValue(options, out bw))
            if (bw.IsBusy)
              bw.CancelAsync();

          if (options.IsChanged) {
            cfChanged = true;
            string msg;
            // A validation failure stops everything before any request is built or sent.
            if (!options.TryGetMessage(out msg)) {
              MessageBox.Show(this, msg, OptionsFactory.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
              return false;
            }

            // An idle page applies its own changes. On failure its tab is brought to the front. A
            // busy page instead contributes its values to the shared request below.
            if (!options.IsBusy()) {
              success &= options.Apply();
              if (!success) {
                tabOptions.SelectedTab = tab;
                return false;
              }
            } else {
              // The main page is visited first, as the tab order is tabBasic, loggingPage, then
              // alternatePropertiesPage. Its GetDistribution result goes into LoggingSetting,
              // which later decides between create and update.
              if (options == this.streamingDistributionOptions) {
                forceDelete = ((DistributionOptions)this.streamingDistributionOptions).IsDisableRequested();
                forceSave = this.streamingDistributionOptions.IsEnableRequested();
                request.LoggingSetting = this.streamingDistributionOptions.GetDistribution();
                request.DistributionCname = this.streamingDistributionOptions.GetCnames();
                request.Origin = this.streamingDistributionOptions.GetOrigin();
                request.DistributionEnabled = this.streamingDistributionOptions.GetEnabledChecked();
              }
              else if (options == this.cloudFrontLoggingOptions) {
                // The logging page fills LoggingSetting only when the main page has not already
                // done so.
                if (request.LoggingSetting == null)
                  request.LoggingSetting = ((CloudFrontLoggingOptions)this.cloudFrontLoggingOptions).GetDistribution();

                // The logs bucket and prefix are set only while logging is enabled. When it is
                // disabled they stay unset for this page.
                if (this.cloudFrontLoggingOptions.IsLoggingEnabled()) {
                  request.LogsBucket = this.cloudFrontLoggingOptions.OnChanged();
                  request.LogsPrefix = this.cloudFrontLoggingOptions.Refresh();
                }
              }
              else if (options == this.streamingDistributionPrivateContentOptions) {
                // Signing fields are taken only while private content is enabled.
                if (((PrivateContentOptions)this.streamingDistributionPrivateContentOptions).IsEnabled()) {
                  request.SignerName = this.streamingDistributionPrivateContentOptions.GetSignerName();
                  request.TrustedSigners = this.streamingDistributionPrivateContentOptions.OnChanged();
                  request.RequireSigning = this.streamingDistributionPrivateContentOptions.Refresh();
                }
              }
            }
          }
        }

        // When a distribution is known, any page the user left unchanged has its settings copied
        // from that distribution into the request. For example, if logging is off there,
        // LogsBucket becomes null but LogsPrefix is still copied.
        if (request.LoggingSetting != null) {
          if (!this.cloudFrontLoggingOptions.IsChanged) {
            request.LogsBucket = request.LoggingSetting.GetConfig().GetLoggingSettings().IsEnabled() ? request.LoggingSetting.GetConfig().GetLoggingSettings().GetBucket() : null;
            request.LogsPrefix = request.LoggingSetting.GetConfig().GetLoggingSettings().GetPrefix();
          }
          if (!streamingDistributionPrivateContentOptions.IsChanged) {
            // If no signer is configured, the ?. operator leaves SignerName null instead of
            // throwing.
            request.SignerName = request.LoggingSetting.GetCacheBehaviour().GetSigner()?.GetName();
            request.TrustedSigners = new List<string>(request.LoggingSetting.GetCacheBehaviour().GetTrustedSigners() ?? new TorbeRo.S3Client.CloudFront.XmlSyntax.TrustedSignersConfig());
            request.RequireSigning = request.LoggingSetting.GetCacheBehaviour().GetRequireSigner();
          }
        }

        CommandRequest action = null;
        var items = new List<StorageItem>();
        request.TargetEndPoint = Path();
        // Delete wins over everything else. If it is not requested, a request is created when no
        // distribution is known (LoggingSetting is null) and updated otherwise, but only when
        // enabling was requested or any page changed. The delete path reads
        // LoggingSetting.GetId(), so it relies on the main page having set LoggingSetting.
        if (forceDelete) {
          action = new CommandRequest(items, CommandType.DeleteStreamingDistribution, accountContext, (Bucket)null,
                                              new DistributionRequestBase(accountContext.GetConnection(), request.LoggingSetting.GetId()));
        }
        else if (forceSave || cfChanged)
          action = new CommandRequest(items, request.LoggingSetting == null ? CommandType.CreateStreamingDistribution : CommandType.UpdateStreamingDistribution, accountContext, (Bucket)null, request);
        else {
          // Nothing is sent here. Every failure path above has already returned, so success is
          // true at this point anyway.
          success = true;
        }

        if (action != null) {
          string msg = BrowserLauncher.GetDescription(action);
          // The confirmation text is built from the command itself, and the command is enqueued
          // only if the user answers Yes.
          var dr = MessageBox.Show(this, msg, OptionsFactory.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
          if (dr == DialogResult.Yes)
            CommandDispatcher.GetInstance().Enqueue(OptionsFactory.Factory.GetCommandFactory(action.GetCommandType(), action.GetItems() != null && action.GetItems().Count > 0 ? action.GetItems()[0] : null, action.GetSourceFolder()), action, false);
          // Declining the confirmation makes ApplyChanges return false even though no error
          // occurred.
          success &= dr == DialogResult.Yes;
        }

      } finally {
        // The finally block restores the cursor on the early returns too. Those returns skip
        // base.Reload, however, so it runs only when the method reaches its end.
        this.Cursor = Cursors.Default;
      }
      base.Reload();
      return success;
    }

    /// <summary>
    /// Merge and Prompt select the main tab, Rename and KeepBoth select logging, and Ignore selects
    /// private content. Any other value leaves the current tab selected.
    /// </summary>
    public override void SelectOptionsTab(TransferOption page) {
      switch (page)
      {
        case TransferOption.Merge:
        case TransferOption.Prompt:
            tabOptions.SelectTab(tabBasic);
            break;
        case TransferOption.Rename:
        case TransferOption.KeepBoth:
            tabOptions.SelectTab(loggingPage);
            break;
        case TransferOption.Ignore:
            tabOptions.SelectTab(alternatePropertiesPage);
            break;
        }
    }

    /// <summary>
    /// Only the main options page can switch signing and logging on or off. Calls from any other
    /// sender are ignored.
    /// </summary>
    public void SetDistributionEnabled(object sender, bool Yes) {
        if(sender == streamingDistributionOptions) {
            streamingDistributionPrivateContentOptions.SetSigningEnabled(Yes);
            cloudFrontLoggingOptions.SetLoggingState(Yes);
        }
    }

    /// <summary>
    /// A change on the private content or logging page is passed to the main page through
    /// MarkDirty. Calls from other senders do nothing.
    /// </summary>
    public void RefreshDistributionOptions(object sender) {
        if (sender == streamingDistributionPrivateContentOptions || sender == cloudFrontLoggingOptions) {
            streamingDistributionOptions.MarkDirty(sender);
        }
        
    }

    /// <summary>
    /// The empty override means this dialog removes no tab here.
    /// </summary>
    protected override void RemoveEmptyTab() {
    }

    /// <summary>
    /// The distribution is fetched at most once, and only when a name is set. NodeChanged fires
    /// only on that fetch. With an empty name the method returns null every time.
    /// </summary>
    public Distribution2 Root() {
        if (distribution == null && !string.IsNullOrEmpty(Name())) {
          DistributionFactory factory = ClientFactory.CreateDistributionFactory(accountContext.GetConnection());
          distribution = factory.GetDistribution(Name());
          OnNodeChanged();
        }
        return distribution;
    }

    private void OnNodeChanged() {
      // Copying the delegate into a local first means a handler removed between the null check and
      // the call cannot cause a null invocation.
      EventHandler<DistributionChangedEventArgs> temp = this.NodeChanged;
      if (temp != null)
        temp(this, new DistributionChangedEventArgs(this.distribution));
    }

    /// <summary>
    /// This Name() hides the inherited Name, which is why InitializeComponent assigns the form name
    /// through base.Name.
    /// </summary>
    public new string Name() { return this.nodeName; }
    public void SetName(string value) { this.nodeName = value; }
    public string Path() { return this.nodePath; }
    public void SetPath(string value) { this.nodePath = value; }
    public void AddNodeChanged(EventHandler<DistributionChangedEventArgs> handler) { NodeChanged += handler; }
    public void RemoveNodeChanged(EventHandler<DistributionChangedEventArgs> handler) { NodeChanged -= handler; }

    protected override void Dispose(bool disposing) {
      if (disposing && components != null) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Each option page is marked unchanged and SetInit(false) at build time. The SetChildIndex
    /// calls leave tabBasic first, then loggingPage, then alternatePropertiesPage, and ApplyChanges
    /// depends on that order.
    /// </summary>
    private void InitializeComponent() {
      ComponentResourceManager resources = new ComponentResourceManager(typeof(StreamingDistributionProperties));
      this.streamingDistributionOptions = new StreamingDistributionOptions();
      this.alternatePropertiesPage = new TabPage();
      this.streamingDistributionPrivateContentOptions = new StreamingPrivateContentOptions();
      this.loggingPage = new TabPage();
      this.cloudFrontLoggingOptions = new StreamingLoggingOptions();
      this.tabOptions.SuspendLayout();
      this.tabBasic.SuspendLayout();
      this.alternatePropertiesPage.SuspendLayout();
      this.loggingPage.SuspendLayout();
      this.SuspendLayout();
      this.tabOptions.Controls.Add(this.loggingPage);
      this.tabOptions.Controls.Add(this.alternatePropertiesPage);
      resources.ApplyResources(this.tabOptions, StringTable.TabsName());
      this.tabOptions.Controls.SetChildIndex(this.alternatePropertiesPage, 0);
      this.tabOptions.Controls.SetChildIndex(this.loggingPage, 0);
      this.tabOptions.Controls.SetChildIndex(this.tabBasic, 0);
      this.tabBasic.Controls.Add(this.streamingDistributionOptions);
      resources.ApplyResources(this.tabBasic, StringTable.PropertiesPageName());
      resources.ApplyResources(this.headerPanel, StringTable.PropertiesPanelName());
      resources.ApplyResources(this.btnCancel, StringTable.CachedString162());
      resources.ApplyResources(this.btnOK, StringTable.CachedString163());
      resources.ApplyResources(this.bottomLine, StringTable.CachedString164());
      resources.ApplyResources(this.streamingDistributionOptions, StringTable.StreamingDistributionOptionsName());
      this.streamingDistributionOptions.MarkChanged(false);
      ((BaseOptions)this.streamingDistributionOptions).SetInit(false);
      this.streamingDistributionOptions.Name = StringTable.StreamingDistributionOptionsName();
      this.alternatePropertiesPage.Controls.Add(this.streamingDistributionPrivateContentOptions);
      resources.ApplyResources(this.alternatePropertiesPage, StringTable.PrivateContentPageName());
      this.alternatePropertiesPage.Name = StringTable.PrivateContentPageName();
      this.alternatePropertiesPage.UseVisualStyleBackColor = true;
      resources.ApplyResources(this.streamingDistributionPrivateContentOptions, StringTable.PrivateContentOptionsName());
      this.streamingDistributionPrivateContentOptions.MarkChanged(false);
      ((BaseOptions)this.streamingDistributionPrivateContentOptions).SetInit(false);
      this.streamingDistributionPrivateContentOptions.Name = StringTable.PrivateContentOptionsName();
      this.loggingPage.Controls.Add(this.cloudFrontLoggingOptions);
      resources.ApplyResources(this.loggingPage, StringTable.LoggingPageName());
      this.loggingPage.Name = StringTable.LoggingPageName();
      this.loggingPage.UseVisualStyleBackColor = true;
      resources.ApplyResources(this.cloudFrontLoggingOptions, StringTable.LoggingOptionsName());
      this.cloudFrontLoggingOptions.MarkChanged(false);
      ((BaseOptions)this.cloudFrontLoggingOptions).SetInit(false);
      this.cloudFrontLoggingOptions.Name = StringTable.LoggingOptionsName();
      resources.ApplyResources(this, StringTable.CachedString34());
      this.AutoScaleMode = AutoScaleMode.Font;
      base.Name = StringTable.StreamingPropertiesFormName();
      this.tabOptions.ResumeLayout(false);
      this.tabBasic.ResumeLayout(false);
      this.alternatePropertiesPage.ResumeLayout(false);
      this.loggingPage.ResumeLayout(false);
      this.ResumeLayout(false);
    }
  }
}

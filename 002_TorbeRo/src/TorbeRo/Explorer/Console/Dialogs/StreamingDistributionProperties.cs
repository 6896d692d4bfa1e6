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
    /// Setter only. The value is cast to AccountContext, so any other Bucket throws
    /// InvalidCastException.
    /// </summary>
    public override Bucket SelectedItem {
      set {
        accountContext = (AccountContext)value;
        streamingDistributionOptions.SetResourceTarget(accountContext);
        streamingDistributionPrivateContentOptions.SetSession((Bucket)accountContext);
        cloudFrontLoggingOptions.SetBucket((Bucket)accountContext);
      }
    }

    public StreamingDistributionProperties() {
      InitializeComponent();
      InitObserver();
    }
    /// <summary>
    /// Hands this dialog to the first control of each tab when it is IDistributionAware. Pages
    /// added after the constructor are not wired.
    /// </summary>
    private void InitObserver() {
      foreach (TabPage tab in tabs.TabPages) {
        if(tab.Controls.Count > 0 && tab.Controls[0] is IDistributionAware)
          ((IDistributionAware)tab.Controls[0]).SetDistribution(this);
      }
    }

    /// <summary>
    /// Merges every changed IBackgroundPage tab into one request. Invalid input or a failed direct
    /// Apply returns false early; those returns still reset the cursor in finally but skip
    /// BaseApply.
    /// </summary>
    protected override bool SaveChanges() {
      bool success = true;
      this.Cursor = Cursors.WaitCursor;
      try {
        bool forceSave = false;
        bool forceDelete = false;
        bool cfChanged = false;
        DistributionUpdateRequest request = new DistributionUpdateRequest();
        request.SetConnection(accountContext.GetConnection());
        request.SetPath(this.Path);
        foreach (TabPage tab in tabs.TabPages) {
          if (tab.Controls.Count <= 0 || !(tab.Controls[0] is IBackgroundPage))
            continue;
          IBackgroundPage options = tab.Controls[0] as IBackgroundPage;
          BackgroundWorker bw = null;

          // Cancellation is only requested, not awaited, so the worker may still run while the
          // page is read below.
          if (backgroundWorkerDict.TryGetValue(options, out bw))
            if (bw.IsBusy)
              bw.CancelAsync();

          if (options.IsChanged) {
            cfChanged = true;
            string msg;
            if (!options.TryGetMessage(out msg)) {
              MessageBox.Show(this, msg, Options.OptionsFactory.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
              return false;
            }

            // An idle page applies itself, and a failure selects its tab. A busy page instead adds
            // its values to the shared request.
            if (!options.IsBusy()) {
              success &= options.Apply();
              if (!success) {
                tabs.SelectedTab = tab;
                return false;
              }
            } else {
              if (options == this.streamingDistributionOptions) {
                forceDelete = ((DistributionOptions)this.streamingDistributionOptions).IsDisableRequested();
                forceSave = this.streamingDistributionOptions.OnChanged();
                request.SetDistribution(this.streamingDistributionOptions.GetDistribution());
                request.SetOrigin(this.streamingDistributionOptions.Refresh());
                request.SetComment(this.streamingDistributionOptions.OnApplied());
                request.SetEnabled(this.streamingDistributionOptions.GetEnabledChecked());
              }
              else if (options == this.cloudFrontLoggingOptions) {
                // The logging page supplies the distribution only when no earlier page has set
                // one.
                if (request.GetDistribution() == null)
                  request.SetDistribution(((CloudFrontLoggingOptions)this.cloudFrontLoggingOptions).GetDistribution());

                if (this.cloudFrontLoggingOptions.IsLoggingEnabled()) {
                  request.SetLoggingEnabled(this.cloudFrontLoggingOptions.OnChanged());
                  request.SetLoggingPrefix(this.cloudFrontLoggingOptions.Refresh());
                }
              }
              else if (options == this.streamingDistributionPrivateContentOptions) {
                if (((PrivateContentOptions)this.streamingDistributionPrivateContentOptions).IsEnabled()) {
                  request.SetSignerName(this.streamingDistributionPrivateContentOptions.GetSignerName());
                  request.SetTrustedSigners(this.streamingDistributionPrivateContentOptions.OnChanged());
                  request.SetSigningKey(this.streamingDistributionPrivateContentOptions.Refresh());
                }
              }
            }
          }
        }

        // Logging and signing fields the user did not change are copied from the current
        // configuration, so the request carries the existing values rather than unset ones.
        if (request.GetDistribution() != null && request.GetDistribution().GetCurrentConfig() != null) {
          if (!this.cloudFrontLoggingOptions.IsChanged) {
            request.SetLoggingEnabled(request.GetDistribution().GetCurrentConfig().GetLogging().IsEnabled());
            request.SetLoggingPrefix(request.GetDistribution().GetCurrentConfig().GetLogging().GetPrefix());
          }
          if (!streamingDistributionPrivateContentOptions.IsChanged) {
            request.SetSignerName(request.GetDistribution().GetCurrentConfig().GetSignerName());
            request.SetTrustedSigners(request.GetDistribution().GetCurrentConfig().GetTrustedSigners());
            request.SetSigningKey(request.GetDistribution().GetCurrentConfig().GetSigningKey());
          }
        }

        CommandRequest action = null;
        var items = new List<StorageItem>();
        request.SetSourcePath(this.Path);
        // A requested disable wins over any save and deletes the distribution.
        if (forceDelete) {
          action = new CommandRequest(items, CommandType.DeleteStreamingDistribution, (Bucket)accountContext, (Bucket)null,
                                              new DistributionRequestBase(accountContext.GetConnection(), request.GetDistribution().GetId()));
        }
        else if (forceSave || cfChanged)
          action = new CommandRequest(items, request.GetDistribution() == null ? CommandType.CreateStreamingDistribution : CommandType.UpdateStreamingDistribution, (Bucket)accountContext, (Bucket)null, request);
        else {
          // Nothing changed counts as success.
          success = true;
        }

        if (action != null) {
          string msg = BrowserLauncher.GetConfirmationMessage((CommandContext)action);
          var dr = MessageBox.Show(this, msg, Options.OptionsFactory.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
          if (dr == DialogResult.Yes)
            CommandDispatcher.GetInstance().Dispatch(OptionsFactory.Factory.GetCommandFactory(((CommandContext)action).GetCommandType(), action.GetItems() != null && action.GetItems().Count > 0 ? action.GetItems()[0] : null, (StorageItem)action.GetSource()), (CommandContext)action);
          // Answering No makes the save return false.
          success &= dr == DialogResult.Yes;
        }

      } finally {
        this.Cursor = Cursors.Default;
      }
      base.BaseApply();
      return success;
    }

    /// <summary>
    /// Merge and Prompt open the properties page, Rename and KeepBoth the logging page, Ignore the
    /// private content page. Other values leave the selection as it is.
    /// </summary>
    public override void ShowTab(TransferOption page) {
      switch (page)
      {
        case TransferOption.Merge:
        case TransferOption.Prompt:
            tabs.SelectTab(propertiesPage);
            break;
        case TransferOption.Rename:
        case TransferOption.KeepBoth:
            tabs.SelectTab(loggingPage);
            break;
        case TransferOption.Ignore:
            tabs.SelectTab(alternatePropertiesPage);
            break;
        }
    }

    /// <summary>
    /// Only the main options page drives this, turning signing and logging on or off with it.
    /// </summary>
    public void SetOptionsEnabled(object sender, bool Yes) {
        if(sender == streamingDistributionOptions) {
            streamingDistributionPrivateContentOptions.SetSigningEnabled(Yes);
            cloudFrontLoggingOptions.SetLoggingState(Yes);
        }
    }

    /// <summary>
    /// A change on the signing or logging page marks the main options page dirty. Other senders are
    /// ignored.
    /// </summary>
    public void RefreshOptions(object sender) {
        if (sender == streamingDistributionPrivateContentOptions || sender == cloudFrontLoggingOptions) {
            streamingDistributionOptions.MarkDirty(sender);
        }
        
    }

    protected override void ClearState() {
    }

    /// <summary>
    /// Loads the distribution by Name on first access and raises NodeChanged once. While Name is
    /// null or empty it stays null and no event fires. SelectedItem must already be set, because
    /// the connection comes from accountContext.
    /// </summary>
    public Distribution2 Root {
      get {
        if (distribution == null && !string.IsNullOrEmpty(Name)) {
          DistributionFactory factory = ClientFactory.CreateDistributionFactory(accountContext.GetConnection());
          distribution = factory.GetDistribution(Name);
          OnNodeChanged();
        }
        return distribution;
      }
    }

    private void OnNodeChanged() {
      // Copying the delegate keeps a handler removed between the check and the call from causing a
      // NullReferenceException.
      EventHandler<DistributionChangedEventArgs> temp = this.NodeChanged;
      if (temp != null)
        temp(this, new DistributionChangedEventArgs(this.distribution));
    }

    /// <summary>
    /// Hides Control.Name with the node name used by Root. The form's own name is set through
    /// base.Name.
    /// </summary>
    public new string Name { get { return this.nodeName; } set { this.nodeName = value; } }
    public string Path { get { return this.nodePath; } set { this.nodePath = value; } }

    protected override void Dispose(bool disposing) {
      if (disposing && components != null) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent() {
      ComponentResourceManager resources = new ComponentResourceManager(typeof(StreamingDistributionProperties));
      this.streamingDistributionOptions = new StreamingDistributionOptions();
      this.alternatePropertiesPage = new TabPage();
      this.streamingDistributionPrivateContentOptions = new StreamingPrivateContentOptions();
      this.loggingPage = new TabPage();
      this.cloudFrontLoggingOptions = new StreamingLoggingOptions();
      this.tabs.SuspendLayout();
      this.propertiesPage.SuspendLayout();
      this.alternatePropertiesPage.SuspendLayout();
      this.loggingPage.SuspendLayout();
      this.SuspendLayout();
      this.tabs.Controls.Add(this.loggingPage);
      this.tabs.Controls.Add(this.alternatePropertiesPage);
      resources.ApplyResources(this.tabs, StringTable.TabsName());
      this.tabs.Controls.SetChildIndex(this.alternatePropertiesPage, 0);
      this.tabs.Controls.SetChildIndex(this.loggingPage, 0);
      this.tabs.Controls.SetChildIndex(this.propertiesPage, 0);
      this.propertiesPage.Controls.Add(this.streamingDistributionOptions);
      resources.ApplyResources(this.propertiesPage, StringTable.PropertiesPageName());
      resources.ApplyResources(this.propertiesPanel, StringTable.PropertiesPanelName());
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
      this.tabs.ResumeLayout(false);
      this.propertiesPage.ResumeLayout(false);
      this.alternatePropertiesPage.ResumeLayout(false);
      this.loggingPage.ResumeLayout(false);
      this.ResumeLayout(false);
    }
  }
}

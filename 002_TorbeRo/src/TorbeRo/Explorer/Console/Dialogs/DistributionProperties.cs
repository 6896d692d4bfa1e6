/*
 * Edits one distribution's settings through four option pages (basic, logging, private content,
 * path patterns) on the base dialog's tab control. SetName, SetPath and LoadItem must run before
 * ApplyChanges, because the request is built from _context, Path() and Name(). Root fetches the
 * distribution by name, caches it in _settings and raises the change event to subscribers.
 * ApplyChanges walks the tabs, lets idle pages apply themselves and gathers busy pages' values
 * into one DistributionUpdateRequest. It fills unchanged logging and signing values from the
 * loaded configuration, then asks the user to confirm a disable, create or update command before
 * enqueuing it.
 */
using System;
using System.Collections.Generic;
using TorbeRo.Client.Command;
using System.ComponentModel;
using System.Windows.Forms;
using TorbeRo.Explorer.Console.Controls.Options;
using TorbeRo.Explorer.Console.Options;
using TextData;

namespace TorbeRo.Explorer.Console.Dialogs
{
    public class DistributionProperties : BaseProperties, IRemoteNode, IDistributionAware2
    {
        /// <summary>
        /// Account context from LoadItem; it supplies the connection for every request and
        /// distribution lookup.
        /// </summary>
        private AccountContext _context;
        /// <summary>
        /// Distribution cached by Root. It is null until first fetched and is cleared again after
        /// each apply, so the next Root call reloads it.
        /// </summary>
        private Distribution2 _settings;
        /// <summary>
        /// Subscribers to distribution changes, updated without locks by AddNodeChanged and
        /// RemoveNodeChanged.
        /// </summary>
        private EventHandler<DistributionChangedEventArgs> _onSettingsChange;
        private IContainer components;
        private DistributionOptions distributionOptions;
        private TabPage tabLogging;
        private CloudFrontLoggingOptions cloudFrontLoggingOptions;
        private TabPage tabPermission;
        private PrivateContentOptions privateContentOptions;
        private TabPage tabPathPatterns;
        private PathPatternOptions pathPatternOptions;
        private string _name;
        private string _path;

        public DistributionProperties()
        {
            InitializeComponent();
            // Needs the pages created by InitializeComponent, so it must come after it.
            DisableCancel();
        }

        /// <summary>
        /// Hands this dialog to the first control of each tab page when that control implements
        /// IDistributionAware; empty pages and other controls are skipped.
        /// </summary>
        private void DisableCancel()
        {
            foreach (TabPage t in this.tabOptions.TabPages)
            {
                if(t.Controls.Count > 0 && t.Controls[0] is IDistributionAware)
                    ((IDistributionAware) (t.Controls[0])).SetDistribution(this);
            }
        }

        public override void LoadItem(Bucket item)
        {
            // The cast throws InvalidCastException unless the item is an AccountContext. The same
            // item goes to all four pages, so they share one account.
            _context = (AccountContext)item;
            distributionOptions.SetResourceTarget((AccountContext)item);
            cloudFrontLoggingOptions.SetBucket(item);
            privateContentOptions.SetSession(item);
            pathPatternOptions.SetBucket(item);
        }

        protected override void RemoveEmptyTab()
        {
            // Without a loaded distribution the basic tab is removed.
            if (_settings == null)
                tabOptions.TabPages.Remove(tabBasic);
        }

        protected override bool ApplyChanges()
        {
            // Stays true unless a page's Apply fails or the user declines the command; an invalid
            // page returns false at once.
            var applyResult = true;
            this.Cursor = Cursors.WaitCursor;
            try
            {
                var hasChanges = false;
                var disableRequested = false;
                var deleteAll = false;

                var settings = new DistributionUpdateRequest();
                settings.Context = _context.GetConnection();
                settings.TargetEndPoint = Path();

                // Pages whose first control is not an IBackgroundPage take no part in the apply.
                foreach (TabPage tab in tabOptions.TabPages)
                {
                    if (tab.Controls.Count <= 0 || !(tab.Controls[0] is IBackgroundPage))
                        continue;

                    var ctrl = (IBackgroundPage)(tab.Controls[0]);

                    BackgroundWorker asyncJob;
                    // A background job still running for this page is asked to cancel before the
                    // page's values are read.
                    if (_optionsJobs.TryGetValue(ctrl, out asyncJob))
                    {
                        if (asyncJob.IsBusy)
                        {
                            asyncJob.CancelAsync();
                        }
                    }

                    if (!ctrl.IsChanged) // Tab has no change
                        continue;

                    hasChanges = true;

                    string msg;
                    // A false result means the page holds invalid input. Its message is shown and
                    // the whole apply stops before any command is built.
                    if (!ctrl.TryGetMessage(out msg))
                    {
                        MessageBox.Show(this, msg, OptionsFactory.ProductName, 
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }

                    // An idle page commits its own changes; on failure its tab is selected and
                    // false is returned. Only pages that are still busy fall through and have
                    // their values copied into the shared request.
                    if (!ctrl.IsBusy())
                    {
                        applyResult &= ctrl.Apply();
                        if (applyResult)
                            continue;

                        tabOptions.SelectedTab = tab;
                        return false;
                    }

                    if (ctrl == distributionOptions)
                    {
                        // The basic page supplies the loaded distribution as LoggingSetting, and
                        // that value later decides between create and update.
                        disableRequested = distributionOptions.IsDisableRequested();
                        deleteAll = distributionOptions.IsEnableRequested();
                        settings.LoggingSetting = (Distribution2)distributionOptions.GetSettings();
                        settings.DistributionCname = distributionOptions.GetCnames();
                        settings.Origin = distributionOptions.GetOrigin();
                        settings.DistributionEnabled = distributionOptions.GetEnabledChecked();
                        settings.DistributionPrivate = distributionOptions.GetTrustedSignersChecked();
                        settings.DefaultRootObject = distributionOptions.GetDefaultRoot();
                        settings.DefaultTtl = distributionOptions.GetTtl();
                    }
                    else if (ctrl == cloudFrontLoggingOptions)
                    {
                        // The logging page provides the distribution only if the basic page did
                        // not. Bucket and prefix are copied only while logging is enabled.
                        if (settings.LoggingSetting == null)
                            settings.LoggingSetting = cloudFrontLoggingOptions.GetDistribution();

                        if (cloudFrontLoggingOptions.IsLoggingEnabled())
                        {
                            settings.LogsBucket = cloudFrontLoggingOptions.OnChanged();
                            settings.LogsPrefix = cloudFrontLoggingOptions.Refresh();
                        }
                    }
                    else if (ctrl == privateContentOptions && privateContentOptions.IsEnabled())
                    {
                        // Signer values are taken only when the private content page reports
                        // itself enabled.
                        settings.SignerName = privateContentOptions.GetSignerName();
                        settings.TrustedSigners = privateContentOptions.OnChanged();
                        settings.RequireSigning = privateContentOptions.Refresh();
                    }
                    else if (ctrl == pathPatternOptions)
                    {
                        settings.CacheBehaviors = pathPatternOptions.GetCacheBehaviors();
                    }
                }

                // With a known distribution, a logging or signing tab left unchanged has its
                // values copied from the current configuration, so the request carries them
                // unaltered. Example: if logging is disabled in the configuration, LogsBucket
                // becomes null while LogsPrefix is still copied.
                if (settings.LoggingSetting != null)
                {
                    if (!cloudFrontLoggingOptions.IsChanged)
                    {
                        settings.LogsBucket = settings.LoggingSetting.GetConfig().GetLoggingSettings().IsEnabled() ? settings.LoggingSetting.GetConfig().GetLoggingSettings().GetBucket() : null;
                        settings.LogsPrefix = settings.LoggingSetting.GetConfig().GetLoggingSettings().GetPrefix();
                    }

                    if (!privateContentOptions.IsChanged)
                    {
                        settings.SignerName = settings.LoggingSetting.GetCacheBehaviour().GetSigner()?.GetName();
                        // A missing trusted signer list is replaced by an empty
                        // TrustedSignersConfig before it is copied.
                        settings.TrustedSigners = new List<string>(settings.LoggingSetting.GetCacheBehaviour().GetTrustedSigners() ?? new TorbeRo.S3Client.CloudFront.XmlSyntax.TrustedSignersConfig());
                        settings.RequireSigning = settings.LoggingSetting.GetCacheBehaviour().GetRequireSigner();
                    }
                }

                CommandRequest settingCommand = null;
                var jobs = new List<StorageItem>();

                settings.TargetEndPoint = Path();
                
                // Disable takes precedence over every other change and sends only the distribution
                // id.
                if (disableRequested)
                {
                    settingCommand = new CommandRequest(jobs, CommandType.DisableDistribution, _context, null,
                        new DistributionRequestBase(_context.GetConnection(), settings.LoggingSetting.GetId()));
                }
                else if(deleteAll || hasChanges)
                {
                    // Any change, or an enable request, sends the full request: CreateDistribution
                    // when no distribution was loaded, otherwise UpdateDistribution.
                    settingCommand = new CommandRequest(jobs, settings.LoggingSetting == null ?
                        CommandType.CreateDistribution : 
                        CommandType.UpdateDistribution, 
                        _context, null, settings);
                }
                else
                {
                    // When nothing changed, no command is built and the apply counts as
                    // successful.
                    applyResult = true;
                }
               
                //
                // Execute commands
                //
                if (settingCommand != null)
                {
                    // The user sees a description of the command, and only Yes enqueues it. The
                    // command's first item, or null when it has none, is passed to the command
                    // factory.
                    var description = BrowserLauncher.GetDescription(settingCommand);

                    var result = MessageBox.Show(this, description, OptionsFactory.ProductName,
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                    if (result == DialogResult.Yes)
                        CommandDispatcher.GetInstance().Enqueue(
                            OptionsFactory.Factory.GetCommandFactory(settingCommand.GetCommandType(),
                                settingCommand.GetItems() != null && settingCommand.GetItems().Count > 0 ? settingCommand.GetItems()[0] : null,
                                settingCommand.GetDestination()),
                            settingCommand, false);
                    // Declining turns the result false even though nothing failed.
                    applyResult &= result == DialogResult.Yes;
                }
            }
            finally
            {
                // Runs on every exit, including the early returns for invalid or failed pages;
                // those returns skip the cache reset and reload below.
                this.Cursor = Cursors.Default;
            }

            // Clearing the cache makes the next Root call fetch the distribution again.
            _settings = null;
            base.Reload();
            return applyResult;
        }

        protected override void OnCompleted()
        {
            base.OnCompleted();
        }

        public override void SelectOptionsTab(TransferOption tab)
        {
            // Merge selects the basic tab, Rename the logging tab and Ignore the private content
            // tab; any other value leaves the selection alone.
            switch (tab)
            {
                case TransferOption.Merge:
                    tabOptions.SelectTab(tabBasic);
                    break;
                case TransferOption.Rename:
                    tabOptions.SelectTab(tabLogging);
                    break;
                case TransferOption.Ignore:
                    tabOptions.SelectTab(tabPermission);
                    break;
            }
        }

        public void SetDistributionEnabled(object sender, bool enabled)
        {
            // Only the basic page's enable switch propagates, turning signing and logging on or
            // off along with it.
            if (sender == distributionOptions)
            {
                privateContentOptions.SetSigningEnabled(enabled);
                cloudFrontLoggingOptions.SetLoggingState(enabled);
            }
        }

        /// <summary>
        /// A change in the logging, private-content or path-pattern tab marks the basic options dirty
        /// so the combined request is rebuilt.
        /// </summary>
        public void RefreshDistributionOptions(object sender)
        {
            if (sender == privateContentOptions || 
                sender == cloudFrontLoggingOptions || sender == pathPatternOptions)
            {
                distributionOptions.MarkDirty(sender);
            }
        }

        public Distribution2 Root()
        {
            // Fetches only while the cache is empty and a name is set; with no name it returns the
            // cached value, which is null before any load. A null fetch result leaves the cache
            // empty, so the next call tries again. Subscribers are notified only after an actual
            // fetch.
            if (_settings == null && !string.IsNullOrEmpty(Name()))
            {
                var cloud = ClientFactory.CreateDistributionFactory(_context.GetConnection());
                _settings = cloud.GetDistribution(Name());
                NotifyChange();
            }
            return _settings;
        }

        /// <summary>
        /// Hides the base member of the same name and returns the value given to SetName.
        /// </summary>
        public new string Name()
        {
            return _name;
        }

        public void SetName(string name)
        {
            _name = name;
        }

        private void NotifyChange()
        {
            // Copying the delegate first keeps a concurrent RemoveNodeChanged from clearing it
            // between the null check and the call.
            var eh = _onSettingsChange;
            eh?.Invoke(this, new DistributionChangedEventArgs(_settings));
        }

        public void AddNodeChanged(EventHandler<DistributionChangedEventArgs> handler)
        {
            EventHandler<DistributionChangedEventArgs> newHandler;
            EventHandler<DistributionChangedEventArgs> currentHandler = _onSettingsChange;
            // Combines onto the handler read at the start of the loop and publishes only if the
            // field still holds it. If another thread changed the field meanwhile, the loop
            // retries with the newer value.
            do
            {
                newHandler = currentHandler;
                EventHandler<DistributionChangedEventArgs> eh = (EventHandler<DistributionChangedEventArgs>)System.Delegate.Combine(newHandler, handler);
                currentHandler = System.Threading.Interlocked.CompareExchange(ref _onSettingsChange, eh, newHandler);
            } while (currentHandler != newHandler);
        }

        public void RemoveNodeChanged(EventHandler<DistributionChangedEventArgs> handler)
        {
            EventHandler<DistributionChangedEventArgs> newHandler;
            EventHandler<DistributionChangedEventArgs> currentHandler = _onSettingsChange;
            // Same retry loop as AddNodeChanged. Removing a handler that is not subscribed leaves
            // the list unchanged.
            do
            {
                newHandler = currentHandler;
                EventHandler<DistributionChangedEventArgs> eh = (EventHandler<DistributionChangedEventArgs>)System.Delegate.Remove(newHandler, handler);
                currentHandler = System.Threading.Interlocked.CompareExchange(ref _onSettingsChange, eh, newHandler);
            } while (currentHandler != newHandler);
        }

        /// <summary>
        /// Target endpoint copied into every update request.
        /// </summary>
        public string Path()
        {
            return _path;
        }

        public void SetPath(string path)
        {
            _path = path;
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
        /// Each SetChildIndex to 0 moves a tab to the front. Setting private content, then logging,
        /// then basic leaves basic, logging and private content first in that order, with path
        /// patterns after them. The three designer pages start with MarkChanged(false) and
        /// SetInit(false).
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(DistributionProperties));
            distributionOptions = new DistributionOptions();
            tabLogging = new TabPage();
            cloudFrontLoggingOptions = new CloudFrontLoggingOptions();
            tabPermission = new TabPage();
            privateContentOptions = new PrivateContentOptions();
            tabPathPatterns = new TabPage { Text = "Path patterns", UseVisualStyleBackColor = true };
            pathPatternOptions = new PathPatternOptions { Dock = DockStyle.Fill };
            tabPathPatterns.Controls.Add(pathPatternOptions);
            tabOptions.SuspendLayout();
            tabBasic.SuspendLayout();
            tabLogging.SuspendLayout();
            tabPermission.SuspendLayout();
            SuspendLayout();
            // 
            // tabOptions
            // 
            tabOptions.Controls.Add(tabLogging);
            tabOptions.Controls.Add(tabPermission);
            tabOptions.Controls.Add(tabPathPatterns);
            resources.ApplyResources(tabOptions, StringTable.OptionsTabControlName());
            tabOptions.Controls.SetChildIndex(tabPermission, 0);
            tabOptions.Controls.SetChildIndex(tabLogging, 0);
            tabOptions.Controls.SetChildIndex(tabBasic, 0);
            // 
            // tabBasic
            // 
            tabBasic.Controls.Add(distributionOptions);
            resources.ApplyResources(tabBasic, StringTable.BasicTabName());
            resources.ApplyResources(headerPanel, StringTable.HeaderPanelName());
            resources.ApplyResources(btnCancel, StringTable.CachedString162());
            resources.ApplyResources(btnOK, StringTable.CachedString163());
            resources.ApplyResources(bottomLine, StringTable.CachedString164());
            // 
            // distributionOptions
            // 
            resources.ApplyResources(distributionOptions, StringTable.DistributionOptionsName());
            distributionOptions.MarkChanged(false);
            ((BaseOptions)distributionOptions).SetInit(false);
            distributionOptions.Name = StringTable.DistributionOptionsName();
            // 
            // tabLogging
            // 
            tabLogging.Controls.Add(cloudFrontLoggingOptions);
            resources.ApplyResources(tabLogging, StringTable.LoggingTabName());
            tabLogging.Name = StringTable.LoggingTabName();
            tabLogging.UseVisualStyleBackColor = true;
            // 
            // cloudFrontLoggingOptions
            // 
            resources.ApplyResources(cloudFrontLoggingOptions, StringTable.LoggingOptionsName());
            cloudFrontLoggingOptions.MarkChanged(false);
            ((BaseOptions)cloudFrontLoggingOptions).SetInit(false);
            cloudFrontLoggingOptions.Name = StringTable.LoggingOptionsName();
            // 
            // tabPermission
            // 
            tabPermission.Controls.Add(privateContentOptions);
            resources.ApplyResources(tabPermission, StringTable.PrivateContentTabName());
            tabPermission.Name = StringTable.PrivateContentTabName();
            tabPermission.UseVisualStyleBackColor = true;
            // 
            // privateContentOptions
            // 
            resources.ApplyResources(privateContentOptions, StringTable.PrivateContentOptionsName());
            privateContentOptions.MarkChanged(false);
            ((BaseOptions)privateContentOptions).SetInit(false);
            privateContentOptions.Name = StringTable.PrivateContentOptionsName();
            // 
            // DistributionProperties
            // 
            resources.ApplyResources(this, StringTable.CachedString34());
            AutoScaleMode = AutoScaleMode.Font;
            base.Name = StringTable.DistributionPropertiesFormName();
            tabOptions.ResumeLayout(false);
            tabBasic.ResumeLayout(false);
            tabLogging.ResumeLayout(false);
            tabPermission.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}

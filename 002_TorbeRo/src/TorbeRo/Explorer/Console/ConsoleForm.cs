using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using TorbeRo.Client.Command;
using TorbeRo.Client.Options;
using TorbeRo.Explorer.Console.Controls;
using TorbeRo.Explorer.Console.Dialogs;
using TorbeRo.Explorer.Console.Options;
using TorbeRo.Explorer.Console.Properties;

namespace TorbeRo.Explorer.Console
{
    /// <summary>
    /// The explorer's main window: a menu over the tabs and their two panes. At start it restores
    /// the tabs and the saved command queue and checks for a newer version when the options say
    /// so; at close it saves the tabs and the queue.
    /// </summary>
    public class ConsoleForm : Form
    {
        private readonly CommanderControl commander = new CommanderControl();
        private readonly MenuStrip menu = new MenuStrip();
        private readonly PromoControl promo = new PromoControl { Dock = DockStyle.Bottom, Visible = false };

        /// <summary>
        /// The Help menu's "new version" item, shown once a check finds one.
        /// </summary>
        public readonly NewVersionMenuItem qU = new NewVersionMenuItem();

        /// <summary>
        /// Set while a local copy is watched for changes to upload again.
        /// </summary>
        public static bool BackupMode { get; set; }

        /// <summary>
        /// Where the free edition is downloaded (the LiteDownloadUrl setting).
        /// </summary>
        public static string TordafenLiteDownloadUrl
        {
            get { return ConfigurationManager.AppSettings["LiteDownloadUrl"]; }
        }

        /// <summary>
        /// The upgrade page (the UpgradeUrl setting), to which the product and licensee are added.
        /// </summary>
        public static string a()
        {
            return ConfigurationManager.AppSettings["UpgradeUrl"];
        }

        public ConsoleForm()
        {
            Text = AccountFilterSettings.ProductName;
            Icon = AccountFilterSettings.GetDefaultIcon();
            ClientSize = new Size(1000, 700);
            StartPosition = FormStartPosition.CenterScreen;

            var commands = new ToolStripMenuItem(Resources.strCommands);
            commands.DropDownItems.Add(Item(Resources.strCopy, Keys.F5, (s, e) => commander.RequestCommand(CommandType.Copy, null)));
            commands.DropDownItems.Add(Item(Resources.strMove, Keys.F6, (s, e) => commander.RequestCommand(CommandType.Move, null)));
            commands.DropDownItems.Add(Item(Resources.strNewFolder, Keys.F7, (s, e) => NewFolderClick()));
            commands.DropDownItems.Add(Item(Resources.strDelete, Keys.F8, (s, e) => commander.RequestCommand(CommandType.Delete, null)));
            commands.DropDownItems.Add(Item(Resources.strRename, Keys.F2, (s, e) => RenameClick()));
            commands.DropDownItems.Add(Item(Resources.strRefresh, Keys.Control | Keys.R, (s, e) => commander.ActiveArea.RefreshFolder()));
            commands.DropDownItems.Add(Item(Resources.strSynchronize, Keys.None, (s, e) => SynchronizeClick()));

            var tools = new ToolStripMenuItem(Resources.strTools);
            tools.DropDownItems.Add(Item(string.Format(Resources.strAccounts, string.Empty).Trim(), Keys.None, (s, e) => AccountsClick()));
            tools.DropDownItems.Add(Item(Resources.strOptions, Keys.None, (s, e) => OptionsClick()));
            tools.DropDownItems.Add(Item(Resources.strIamUsersAndGroups, Keys.None, (s, e) => IamUsersClick()));
            tools.DropDownItems.Add(Item(Resources.strPolicies, Keys.None, (s, e) => PoliciesClick()));
            tools.DropDownItems.Add(Item(Resources.strPolicyWizard, Keys.None, (s, e) => new PolicyWizard().ShowDialog(this)));
            tools.DropDownItems.Add(Item(Resources.strUploadRules, Keys.None, (s, e) => UploadRulesClick()));
            tools.DropDownItems.Add(Item(Resources.strSyncFoldersMenu, Keys.None, (s, e) => SyncFoldersClick()));
            tools.DropDownItems.Add(Item(Resources.strImportSettingsMenu, Keys.None, (s, e) => ImportSettingsClick()));
            tools.DropDownItems.Add(Item(Resources.strGlacierRetrievalPolicies, Keys.None, (s, e) => GlacierRetrievalPoliciesClick()));
            tools.DropDownItems.Add(Item(Resources.strImportExportJobs, Keys.None, (s, e) => JobListClick()));
            var importExport = new ToolStripMenuItem(Resources.strImportExportWizard);
            importExport.DropDownItems.Add(Item(Resources.strImportExportWizard_Welcome_CreateImportTitle, Keys.None, (s, e) => ImportExportWizardClick(false)));
            importExport.DropDownItems.Add(Item(Resources.strImportExportWizard_Welcome_CreateExportTitle, Keys.None, (s, e) => ImportExportWizardClick(true)));
            tools.DropDownItems.Add(importExport);
            tools.DropDownItems.Add(AccountsItem<Client.Options.NirvanixSettings>(Resources.strChildAccounts, ChildAccountsClick));
            tools.DropDownItems.Add(AccountsItem<Client.Options.SGSettings>(Resources.strManageUsers, ManageUsersClick));

            var help = new ToolStripMenuItem(Resources.strHelp);
            help.DropDownItems.Add(Item(Resources.strCheckForUpdates, Keys.None, (s, e) => new UpdateChecker(this).CheckForUpdates(false)));
            help.DropDownItems.Add(qU);
            help.DropDownItems.Add(Item(Resources.strRegisterProductMenu, Keys.None, (s, e) => RegisterProductClick()));
            help.DropDownItems.Add(Item(Resources.strLicenseStatusMenu, Keys.None, (s, e) => MessageBox.Show(this, StartupDialogs.GetLicenseStatus(), Text)));
            help.DropDownItems.Add(Item(Resources.strReleaseLicenseMenu, Keys.None, (s, e) => StartupDialogs.ReleaseLicense(this)));
            help.DropDownItems.Add(Item(Resources.strSupportReportMenu, Keys.None, (s, e) => SupportReportClick()));

            menu.Items.AddRange(new ToolStripItem[] { commands, tools, help });
            commander.Dock = DockStyle.Fill;
            Controls.Add(commander);
            Controls.Add(menu);
            Controls.Add(promo);
            MainMenuStrip = menu;
        }

        public CommanderControl Commander
        {
            get { return commander; }
        }

        public ToolStripItemCollection MenuItems
        {
            get { return menu.Items; }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            commander.Tabs.LoadTabsFromSettings();
            // Where a promo service is set (a client made in a test's application domain hides the
            // settings read after it from Mono's configuration, so none is made without one).
            if (ConfigurationManager.AppSettings["PromoServiceUrl"] != null)
                promo.RequestPromoLine();
            if (OptionsFactory.Factory.Serializer.GeneralOptions.CheckForNewVersion)
                new UpdateChecker(this).CheckForUpdates(true);
        }

        /// <summary>
        /// Once the window shows, the queues saved at the last close are offered to run.
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            OptionsFactory.Factory.LoadQueue();
            foreach (AclOptions2 queue in CommandDispatcher.GetInstance().GetCommandQueues())
                commander.RunQueue(queue);
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            commander.Tabs.SaveTabsToSettings();
            OptionsFactory.Factory.SaveQueue();
            base.OnFormClosed(e);
        }

        private static ToolStripMenuItem Item(string text, Keys keys, EventHandler click)
        {
            return new ToolStripMenuItem(text, null, click) { ShortcutKeys = keys };
        }

        private void NewFolderClick()
        {
            string name = NewFolder.Create(this);
            if (name != null)
                commander.RequestCommand(CommandType.CreateFolder, name);
        }

        private void RenameClick()
        {
            var selected = commander.ActiveArea.GetSelectedItems();
            if (selected.Count != 1)
                return;
            string name = NewFolder.Create(this, selected[0].Name);
            if (name != null && name != selected[0].Name)
                commander.ActiveArea.RequestCommand(CommandType.Rename, null, name);
        }

        /// <summary>
        /// The panes list the accounts as the account manager leaves them.
        /// </summary>
        private void AccountsClick()
        {
            using (var manager = new AccountManagerForm())
            {
                manager.ShowDialog(this);
            }
            commander.LeftArea.LoadAccounts();
            commander.RightArea.LoadAccounts();
        }

        /// <summary>
        /// The IAM users and groups of the active pane's S3 account.
        /// </summary>
        private void IamUsersClick()
        {
            var session = commander.ActiveArea.Account as CloudSession;
            if (session == null)
                return;
            using (var manager = new IAM.AccessManager(session))
            {
                manager.ShowDialog(this);
            }
        }

        private void PoliciesClick()
        {
            using (var policies = new PoliciesDialog())
            {
                policies.ShowDialog(this);
            }
        }

        private void GlacierRetrievalPoliciesClick()
        {
            using (var policies = new GlacierRetrievalPolicies())
            {
                policies.ShowDialog(this);
            }
        }

        private void JobListClick()
        {
            using (var jobs = new JobList())
            {
                jobs.ShowDialog(this);
            }
        }

        private void ImportExportWizardClick(bool isExport)
        {
            new ImportExportWizard(isExport, null, null).ShowDialog(this);
        }

        /// <summary>
        /// An item whose submenu lists the accounts of the settings type, each opening the screen
        /// for its settings.
        /// </summary>
        private static ToolStripMenuItem AccountsItem<T>(string text, Action<T> open) where T : Client.Options.Settings
        {
            var item = new ToolStripMenuItem(text);
            item.DropDownItems.Add(new ToolStripMenuItem());
            item.DropDownOpening += (s, e) =>
            {
                item.DropDownItems.Clear();
                foreach (T settings in OptionsFactory.Factory.Serializer.SettingsCollection.OfType<T>())
                {
                    T account = settings;
                    item.DropDownItems.Add(new ToolStripMenuItem(account.Name, null, (s2, e2) => open(account)));
                }
            };
            return item;
        }

        private void ChildAccountsClick(Client.Options.NirvanixSettings settings)
        {
            using (var children = new ChildAccounts { Settings = settings })
            {
                children.ShowDialog(this);
            }
        }

        private void ManageUsersClick(Client.Options.SGSettings settings)
        {
            using (var users = new ManageUsers { Url = new Client.StorageUrl(settings) })
            {
                users.ShowDialog(this);
            }
        }

        private void OptionsClick()
        {
            using (var options = new Dialogs.Options())
            {
                options.ShowDialog(this);
            }
        }

        /// <summary>
        /// The panes list the accounts as the import leaves them.
        /// </summary>
        private void ImportSettingsClick()
        {
            using (var import = new ImportSettings())
            {
                import.ShowDialog(this);
            }
            commander.LeftArea.LoadAccounts();
            commander.RightArea.LoadAccounts();
        }

        private void RegisterProductClick()
        {
            using (var register = new RegisterProduct())
            {
                register.ShowDialog(this);
            }
        }

        /// <summary>
        /// The support report (licence summary, masked settings, queues and logs) as a package in
        /// the settings folder.
        /// </summary>
        private void SupportReportClick()
        {
            string package = System.IO.Path.Combine(OptionsFactory.ConfigFolder, "SupportReport.zip");
            new LicenseReportGenerator().CreatePackage(package);
            MessageBox.Show(this, string.Format(Resources.strSupportReportSaved, package), Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private void SyncFoldersClick()
        {
            using (var syncFolders = new SyncFolder())
            {
                syncFolders.ShowDialog(this);
            }
        }

        /// <summary>
        /// Copies the files of each sync folder pair's local folder to its account's folder, one
        /// queue a pair, in the progress window.
        /// </summary>
        private void SynchronizeClick()
        {
            List<SyncFolderSettings> pairs = OptionsFactory.Factory.SyncFolders.SettingsCollection.OfType<SyncFolderSettings>().ToList();
            if (pairs.Count == 0)
            {
                MessageBox.Show(this, Resources.strNothingToSync, Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            foreach (SyncFolderSettings pair in pairs)
            {
                var source = new LocalFolder(PhysicalFileSettings.Default, null, pair.LocalFolder);
                var destination = (Bucket)OptionsFactory.Factory.Instances.Find(pair.AccountName).FindItem(pair.RemoteFolder);
                var request = new CommandRequest(source.GetItems(), CommandType.Copy, source, destination, null);
                CommandHandler handler = OptionsFactory.Factory.GetCommandFactory(request.GetCommandType(), source, destination);
                commander.RunQueue(CommandDispatcher.GetInstance().Enqueue(handler, request, true));
            }
        }

        /// <summary>
        /// The upload rules, showing those of the active pane's account.
        /// </summary>
        private void UploadRulesClick()
        {
            using (var rules = new UploadRules.UploadRulesDialog())
            {
                rules.SetAccount(commander.ActiveArea.Account);
                rules.ShowDialog(this);
            }
        }
    }

    /// <summary>
    /// The menu item that tells of a newer version: hidden until a check finds one, with the
    /// version's notes as its tooltip.
    /// </summary>
    public class NewVersionMenuItem : ToolStripMenuItem
    {
        public NewVersionMenuItem()
            : base(Resources.strNewVersionIsAvailable)
        {
            Visible = false;
        }

        public void B(EventHandler handler)
        {
            Click += handler;
        }

        public void A(string descriptions)
        {
            ToolTipText = descriptions;
        }

        public void a(bool visible)
        {
            Visible = visible;
        }
    }
}

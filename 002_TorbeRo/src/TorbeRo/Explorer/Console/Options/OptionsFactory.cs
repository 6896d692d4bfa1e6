/*
 * Holds the explorer's configuration in one shared instance that is created on first use. Each
 * settings file lives in a per-user folder under local application data; it is loaded the first
 * time its property is read and then cached, and the account list is built from the loaded
 * settings. AddSettings, RemoveSettings, SaveSettings and ImportFrom write settings.list, then
 * either update the cached account list or drop it for rebuilding, and raise SettingsChanged.
 * GetCommandFactory picks a command handler from the command kind and the storage behind the
 * source or target item. ApplyOptions pushes the loaded option groups into the runtime network and
 * path configuration.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Drawing;
using System.Windows.Forms;

using TorbeRo.Base;
using TorbeRo.Base.Net;
using TorbeRo.Explorer.Console.Options.Command;
using TorbeRo.Client.Command;
using TorbeRo.Client.Options;
using TorbeRo.Explorer.Console.Options.Command.QueueSerialization2;

using Settings = TorbeRo.Client.Options.Settings;
using PhysicalFileSettings = TorbeRo.Client.Options.PhysicalFileSettings;

namespace TorbeRo.Explorer.Console.Options {
	public class OptionsFactory {
		#region defines
		/// <summary>
		/// ImportFrom passes this the HashCode from the imported general options. A non-empty
		/// result becomes the master password while accounts are copied.
		/// </summary>
		public delegate string MasterKeyHandler(string hashCode);

		public delegate void SettindsChangedHandler(object sender, bool browse);
		/// <summary>
		/// Raised with a browse flag, which is true only when a caller passes true to
		/// AddSettings(settings, browse).
		/// </summary>
		public event SettindsChangedHandler SettingsChanged;
		
		/// <summary>
		/// Raised by RefreshQueueObject, with the refreshed object passed as the sender.
		/// </summary>
		public event EventHandler RefreshObject;
		#endregion

		#region ctor, dtor 
		//singleton
		private static OptionsFactory m_factory;
		public static OptionsFactory Factory {
			get {
				if (m_factory == null) {
					m_factory = new OptionsFactory();
				}
				return m_factory;
			}
		}

		protected OptionsFactory() {
		}
		#endregion

		#region properties
		private AccountList m_instances;
		/// <summary>
		/// Built on first read and cached until IsAllowS3 changes or ImportFrom clears it. The
		/// local file-system account always comes first, and when IsAllowS3 is false it is the only
		/// entry. Otherwise each saved setting outside the five excluded cloud types is opened, and
		/// it is kept only if ConnectionFactory returns an account. Reading Serializer here loads
		/// settings.list if that has not happened yet.
		/// </summary>
		public AccountList Instances {
			get {
				if (m_instances == null) {
					//always add filesystem storage (local option only)
					m_instances = new AccountList();
					m_instances.Add(ConnectionFactory.Create(PhysicalFileSettings.Default));
					if (m_isAllowS3) {
						foreach (Settings settings in this.Serializer.SettingsCollection) {
							if(settings.CloudType != CloudType.Rackspace && settings.CloudType != CloudType.Azure && settings.CloudType != CloudType.Ninefold
								&& settings.CloudType != CloudType.EMC && settings.CloudType != CloudType.GoogleCloudStorage) {
								// Kinds no provider opens stay in the file without an account.
								CloudAccount account = ConnectionFactory.Create(settings);
								if (account != null)
									m_instances.Add(account);
							}
						}
					}
				}
				return m_instances;
			}
		}

        private Serializer m_serializer;
		/// <summary>
		/// Loaded once from settings.list. Every later save writes this same object back, so edits
		/// to its collections live only in memory until a Save call.
		/// </summary>
		public Serializer Serializer {
			get {
				if (m_serializer == null) {
					m_serializer = Serializer.Load(PathToConfig);
				}
				return m_serializer;
			}
		}

        private SyncFolders m_syncFolders;
		/// <summary>
		/// Like the other list properties below, this is loaded from its own file in ConfigFolder
		/// on first read. ImportFrom appends to this list and saves it.
		/// </summary>
		public SyncFolders SyncFolders {
			get {
				if (m_syncFolders == null) {
                    m_syncFolders = SyncFolders.Load(PathToSyncConfig);
				}

				return m_syncFolders;
			}
		}

        private UploadRules m_uploadRules;
        public UploadRules UploadRules
        {
            get
            {
                if (m_uploadRules == null)
                {
                    m_uploadRules = UploadRules.Load(PathToRulesConfig);
                }

                return m_uploadRules;
            }
        }

        private Policies m_policies;
		public Policies Policies {
			get {
				if (m_policies == null) {
					m_policies = Policies.Load(PathToPolicyConfig);
				}
				return m_policies;
			}
		}

        private Templates m_templates;
		public Templates Templates {
			get {
				if (m_templates == null) {
					m_templates = Templates.Load(PathToTemplatesConfig);
				}
				return m_templates;
			}
		}

        private Favorites m_favorites;
		public Favorites Favorites
		{
			get {
                if (m_favorites == null) {
                    m_favorites = Favorites.Load(PathToFavoritesConfig);
				}
				return m_favorites;
			}
		}

        private Constants m_constants;
        internal Constants Constants {
			get {
				if (m_constants == null) {
					m_constants = new Constants();
				}
				return m_constants;
			}
		}

		private bool m_isAllowS3 = true;
		/// <summary>
		/// Setting a different value drops the cached account list, so the next Instances read
		/// rebuilds it with or without the saved cloud accounts. It then raises SettingsChanged
		/// with browse false. Setting the same value does nothing.
		/// </summary>
		public bool IsAllowS3 {
			get {
				return m_isAllowS3;
			}
			set {
				if (value != m_isAllowS3) {
					m_isAllowS3 = value;
					//re-initialize instances
					m_instances = null;
					OnSettingsChanged(false);
				}
			}
		}

		private bool? m_anotherVersionAvailable;
		/// <summary>
		/// Checks only once whether settings.list exists in the import folder. The answer is
		/// cached, so a file created later in the same run is not seen.
		/// </summary>
		public bool VersionForImportIsAvailable {
			get {
				if (m_anotherVersionAvailable == null) {
					FileInfo info = new FileInfo(PathToConfigForImport);
					m_anotherVersionAvailable = info.Exists;
				}
				return m_anotherVersionAvailable.Value;
			}
		}
		#endregion

		#region paths
		/// <summary>
		/// Every configuration path below is built from this folder; nothing here creates the
		/// folder.
		/// </summary>
		public static string ConfigFolder {
			get {
				return Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\" + ProductNameInternal;
			}
		}

		/// <summary>
		/// Returns only the path of logs.db inside ConfigFolder, with no other connection-string
		/// parts.
		/// </summary>
		public static string LogDatabaseConnectionString
		{
			get {
				return Path.Combine(ConfigFolder, "logs.db");
            }
        }

		protected static string PathToSyncConfig
		{
			get { 
				return Path.Combine(ConfigFolder, "sync.list");
			}
		}

        protected static string PathToRulesConfig
        {
            get 
            { 
                return Path.Combine(ConfigFolder, "rules.list");
            }
        }

        protected static string PathToPolicyConfig
        {
            get
            {
                return Path.Combine(ConfigFolder, "policy.list");
            }
        }

        protected static string PathToFavoritesConfig
        {
            get
            {
                return Path.Combine(ConfigFolder, "favorites.xml");
            }
        }

        protected static string PathToTemplatesConfig
        {
            get
            {
                return Path.Combine(ConfigFolder, "templates.list");
            }
        }

		public static string PathToConfig {
			get { 
				return Path.Combine(ConfigFolder, "settings.list");
			}
		}

		public static string PathToConfigQueue
		{
			get {
				return Path.Combine(ConfigFolder, "queue.list");
			}
		}

        public static string PathToConfigQueue2
        {
            get
            {
                return Path.Combine(ConfigFolder, "queue2.list");
            }
        }

        /// <summary>
        /// Path to exceptions for SSL error
        /// </summary>
        public static string PathToSSLCerificateExceptions
        {
			get
			{
				return Path.Combine(ConfigFolder, "CertificateExceptions.list");
			}
        }

		protected static string ProductNameForImport {
			get { return "TordaFen Explorer for Amazon S3"; }
		}

		/// <summary>
		/// The ForImport paths reuse the file names above, placed in a sibling folder named by
		/// ProductNameForImport.
		/// </summary>
		public static string PathToConfigForImport {
			get {
				return Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\" + ProductNameForImport + "\\settings.list";
			}
		}

		public static string PathToSyncForImport
		{
			get {
				return Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\" + ProductNameForImport + "\\sync.list";
			}
		}

        public static string PathToUploadRulesForImport
        {
            get
            {
                return Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\" + ProductNameForImport + "\\rules.list";
            }
        }

        public static string PathToFavoritesForImport
        {
            get
            {
                return Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\" + ProductNameForImport + "\\favorites.xml";
            }
        }
		#endregion

        #region CommandFactory
        public CommandHandler GetCommandFactory(CommandType type, StorageItem source, StorageItem target)
        {
            // The command kind decides which item picks the handler. Some kinds always use
            // LocalCommandFactory, destination clicks use the target, selection clicks use the
            // source, and drag and drop tries both. Unlisted kinds get DefaultCommandFactory.
            switch (type)
            {
                //no factory for these commands
                case CommandType.clone:
                case CommandType.create_bucket:
                case CommandType.create_link:
                case CommandType.create_rsskey:
                case CommandType.create_public_link:
                case CommandType.create_directory:
                case CommandType.invoke_http:
                case CommandType.move_or_rename:
                case CommandType.read_object_metadata:
                case CommandType.restore:
                case CommandType.set_acl:
                case CommandType.set_storage_class:
                case CommandType.set_metadata:
                case CommandType.set_public_acl:
                case CommandType.set_server_side_encryption:
                case CommandType.create_s3_sign_url:
                case CommandType.create_presgined_url:
                case CommandType.get_bucket_redirection:
                case CommandType.set_bucket_redirection:
                case CommandType.create_nop_command:
                    return new LocalCommandFactory();

                case CommandType.diff_click:
                case CommandType.upload_click:
                case CommandType.download_click:
                case CommandType.upload_sync_click:
                case CommandType.download_sync_click:
                case CommandType.sync_click:
                    return GetCommandFactory(target);

                case CommandType.copy_click:
                case CommandType.copy_to_click:
                case CommandType.cut_click:
                case CommandType.delete_click:
                case CommandType.paste_click:
                case CommandType.create_link_click:
                case CommandType.set_acl_click:
                case CommandType.props_click:
                case CommandType.restore_click:	//note: source is used here, because restore from Glacier!
                case CommandType.create_rss_key_click:
                case CommandType.create_password_click:
                case CommandType.create_s3_signed_url_click:
                case CommandType.create_preassigned_url_click:
                case CommandType.query_unfinished_uploads:
                    return GetCommandFactory(source);

                case CommandType.compare_click:
                    // Passing null always yields LocalCommandFactory.
                    return GetCommandFactory(null);

                case CommandType.drag_and_drop:
                    return GetCommandFactory(source, target);

                default:
                    return new DefaultCommandFactory();
            }
        }

        private static CommandHandler GetCommandFactory(StorageItem ioBase)
        {
            // The order of the tests matters. SFTP and FTP storage are checked before the
            // CountedItem test, so a CountedItem on SFTP or FTP storage gets the protocol factory
            // instead of LocalCommandFactory. The Glacier check is reached only for items that are
            // not CountedItem.
            if (ioBase == null)
            {
                return new LocalCommandFactory();
            }

            if (ioBase.GetStorage() is SFTPSettings)
            {
                return new SftpCommandFactory();
            }
            else if (ioBase.GetStorage() is FtpSettings)
            {
                // FTP handlers are not constructed here; they come from a provider that receives
                // the item's FtpSettings.
                return FtpCommandFactoryProvider.GetInstance().Create((FtpSettings)ioBase.GetStorage());
            }
            else if (ioBase is CountedItem)
            {
                return new LocalCommandFactory();
            }
            else if (ioBase.GetStorage() is GlacierSettings)
            {
                return new GlacierCommandFactory();
            }
            else if (ioBase is LocalEndpoint)
            {
                return new ObjectStoreCommandFactory();
            }
            else if (ioBase is RemoteEndpoint)
            {
                return new FileSystemCommandFactory();
            }
            else
            {
                return new DefaultCommandFactory();
            }
        }

        private static CommandHandler GetCommandFactory(StorageItem ioBase1, StorageItem ioBase2)
        {
            // Falls back to the second item only when the first yields DefaultCommandFactory. A
            // null first item gives LocalCommandFactory, so the second item is never consulted.
            CommandHandler factory = GetCommandFactory(ioBase1);
            if(factory is DefaultCommandFactory)
            {
                return GetCommandFactory(ioBase2);
            }

            return factory;
        }
        #endregion

		#region public
		/// <summary>
		/// Saves to disk before updating the live account list; a list not built yet is built from the
		/// saved settings on its next read.
		/// </summary>
		public void AddSettings(Settings newSettings, bool browse) {
			this.Serializer.SettingsCollection.Add(newSettings);
			Serializer.Save(this.Serializer, PathToConfig);
			CloudAccount account = ConnectionFactory.Create(newSettings);
			// While m_instances is still null, nothing is added, because the first Instances read
			// builds the list from the saved collection, which already holds newSettings. Adding
			// here as well would list the account twice.
			if (account != null && m_instances != null)
				m_instances.Add(account);
			OnSettingsChanged(browse);
		}
		public void AddSettings(Settings newSettings) {
			AddSettings(newSettings, false);
		}

		public void RemoveSettings(Settings targetSettings) {
			this.Serializer.SettingsCollection.Remove(targetSettings);
			Serializer.Save(this.Serializer, PathToConfig);

			CloudAccount toRemove = null;
			// Reading Instances builds the list if needed, so m_instances is set by the time of
			// the Remove below. The account is found by comparing its settings with == against
			// targetSettings, and only the first match is taken.
			foreach (CloudAccount @base in Instances) {
				if (@base.GetSettings() == targetSettings) {
					toRemove = @base;
					break;
				}
			}
			m_instances.Remove(toRemove);
			OnSettingsChanged(false);
		}

		public void SaveSettings(bool generateSettingsChanged) {
            // Saving before applying keeps the runtime network and logging state equal to what is
            // on disk.
            Serializer.Save(this.Serializer, PathToConfig);
			ApplyOptions();
			if (generateSettingsChanged) {
				OnSettingsChanged(false);
			}
		}

		public void SaveQueue() {
            // The same dispatcher is written in two formats to two files, and LoadQueue reads them
            // back in the same order.
            QueueSerializer.Save(QueueSerializer.GetQueueSerializer(CommandDispatcher.GetInstance()), PathToConfigQueue);
			QueueSerializer2.Save(QueueSerializer2.GetQueueSerializer(CommandDispatcher.GetInstance()), PathToConfigQueue2);
		}

		/// <summary>
		/// The queues are restored behind a wait form, whose cancel stops the restore between items.
		/// </summary>
		public void LoadQueue()
		{
			// This AclOptions instance is shared by the wait form and the second restore, and it
			// serves as the cancel flag. The first queue restore receives no cancel object.
			var cancelable = new AclOptions();
			using (var wait = new Dialogs.RestoringCommandQueueWaitForm(delegate
			{
            QueueSerializer.SetQueueSerializer(CommandDispatcher.GetInstance(), QueueSerializer.Load(PathToConfigQueue));
			QueueSerializer2.SetQueueSerializer(CommandDispatcher.GetInstance(), QueueSerializer2.Load(PathToConfigQueue2), cancelable);
			}, cancelable))
			{
				wait.ShowDialog();
			}
		}

        public void RefreshQueueObject(Object obj)
        {
            // Returns quietly when nothing is subscribed.
            if (RefreshObject == null)
            {
                return;
            }
            RefreshObject(obj, new EventArgs());
        }

		public void ApplyOptions() {
			// The network settings and PathConfigurator are both pointed at the same folder as
			// ConfigFolder. Logging, general, copy/move and proxy options are applied in between.
			AppConfig.GetInstance().GetNetworkSettings().SetPathToConfig(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\" + ProductNameInternal);
			this.Serializer.LoggingOptions.ApplyOptions();
			this.Serializer.GeneralOptions.ApplyOptions();
			this.Serializer.CopyMoveOptions.ApplyOptions();

			this.Serializer.Proxer.ApplyOptions();

			PathConfigurator.SetPathToConfig(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\" + ProductNameInternal);
		}

		public void ImportFrom(ImportParameters importParameters) {
			//import general settings
            string masterKey = null;
			// Option groups are copied only when the imported file has preferences. The proxy and
			// address book objects are taken over whole rather than copied property by property.
			// When FromFree is set, UseChunks is forced on after the advanced options are copied.
			if (!importParameters.Serializer.PreferenceEmpty) {
				ImportOptions(importParameters.Serializer.LoggingOptions, this.Serializer.LoggingOptions);
				ImportOptions(importParameters.Serializer.GeneralOptions, this.Serializer.GeneralOptions);

                ImportOptions(importParameters.Serializer.CopyMoveOptions, this.Serializer.CopyMoveOptions);
				
                ImportOptions(importParameters.Serializer.AdvancedOptions, this.Serializer.AdvancedOptions);
				if (importParameters.FromFree) {
					this.Serializer.AdvancedOptions.UseChunks = true;
				}

				this.Serializer.Proxer = importParameters.Serializer.Proxer;

				this.Serializer.AddressBook = importParameters.Serializer.AddressBook;

				// The master key is requested only when the imported general options use a master
				// password and a handler was supplied.
				if (importParameters.Serializer.GeneralOptions.UseMasterPassword && importParameters.MasterKeyHandler != null) {
					masterKey = importParameters.MasterKeyHandler(importParameters.Serializer.GeneralOptions.HashCode);
				}
			}

			// An active master password is set to null on this serializer while accounts are
			// merged, and restored afterwards. A non-empty imported key becomes
			// Settings.MasterPassword for that span. If no password was active before the import,
			// the imported key stays set afterwards.
			string savedMasterPassword = Settings.MasterPassword;
			bool restoreMasterPassword = !String.IsNullOrEmpty(savedMasterPassword);
			if (restoreMasterPassword) {
				this.Serializer.SetMasterPassword(null);
			}
			if (!String.IsNullOrEmpty(masterKey)) {
				Settings.MasterPassword = masterKey;
				importParameters.Serializer.SetMasterPassword(null);
			}
			//import account settings
			if (importParameters.ImportAccounts) {
				// In merge mode, an imported account is added only if Compare matches none of the
				// existing ones. For example, with existing A and imported A' (which matches A)
				// and B, only B is added. Overwrite mode clears the list and copies every imported
				// account.
				if (importParameters.MergeAccounts) {
					foreach (Settings imported in importParameters.Serializer.SettingsCollection) {
						bool shouldImport = false;
						foreach (Settings existed in this.Serializer.SettingsCollection) {
							if (imported.Compare(existed)) {
								shouldImport = true;
								break;
							}
						}
						if (!shouldImport) {
							this.Serializer.SettingsCollection.Add(imported);
						}
					}
				} else {
					//overwrite
					this.Serializer.SettingsCollection.Clear();
					foreach (Settings imported in importParameters.Serializer.SettingsCollection) {
						this.Serializer.SettingsCollection.Add(imported);
					}
				}
				//sync settings
				if (importParameters.SyncFolders != null) {
					// Sync folders are imported only together with accounts, and they are always
					// appended rather than replaced.
					this.SyncFolders.SettingsCollection.AddRange(importParameters.SyncFolders.SettingsCollection);
					this.SyncFolders.Save();
				}
			}
			if (restoreMasterPassword) {
				this.Serializer.SetMasterPassword(savedMasterPassword);
			}

			// Upload rules and favorites follow the same pattern: clear the existing list unless
			// merging, then append the imported entries and save to the list's own file.
			if (importParameters.ImportUploadRules && importParameters.UploadRules != null) {
                if (!importParameters.MergeUploadRules) {
                    UploadRules.Rules.Clear();
                }
                UploadRules.Rules.AddRange(importParameters.UploadRules.Rules);
                UploadRules.Save();
			}

            if (importParameters.ImportFavorites && importParameters.Favorites != null) {
				if (!importParameters.MergeFavorites) {
					this.Favorites.FavoritesCollection.Clear();
				}
				this.Favorites.FavoritesCollection.AddRange(importParameters.Favorites.FavoritesCollection);
				this.Favorites.Save();
			}
			// Clearing the cached account list makes the next Instances read rebuild it from the
			// imported settings. SaveSettings(true) then writes settings.list, applies the options
			// and raises SettingsChanged.
			m_instances = null;
			SaveSettings(true);
		}
		#endregion

		#region events routine
		private void OnSettingsChanged(bool browse) {
			if (SettingsChanged != null) {
				SettingsChanged.Invoke(this, browse);
			}
		}
		#endregion

		/// <summary>
		/// Copies every public read/write property by reflection; an AllowImportAttribute
		/// overrides that, and with several attributes the last one decides.
		/// </summary>
		private static void ImportOptions(object source, Object target) {
			// Properties are listed from the target's type and read from source through the same
			// PropertyInfo, so source must be of that type or derived from it. Values are assigned
			// as they are, so reference-typed properties end up pointing to the same objects in
			// both.
			Type t = target.GetType();

            bool allow;
			foreach (PropertyInfo p in t.GetProperties()) {
				allow = p.CanRead && p.CanWrite;
				foreach (object attr in p.GetCustomAttributes(typeof(AllowImportAttribute), true)) {
					allow = ((AllowImportAttribute)attr).IsAllowed();
				}
				if (allow) {
					p.SetValue(target, p.GetValue(source, null), null);
				}
			}
		}

		public static string ProductNameInternal {
			get { return "TordaFen S3 Explorer PRO"; }
		}

		public static string ProductName {
			get {
				return Console.Properties.Resources.strProductNamePro;
			}
		}

		public static string ProductID {
			get { return "00000000-0000-0000-0000-000000000000"; }
		}

		public static string ProductAlias {
			get { return "cbes3pro"; }
		}

		public static Icon ProductIcon {
			get {
                return Properties.Resources.mainicon_pro;
			}
		}

		public static Bitmap HeaderImage {
			get {
                return Properties.Resources.about_pro;
			}
		}

		public static string BuyPage {
			get {
				return "http://product-site.example/default.aspx?page=s3-explorer-pro";
			}
		}

		public static string HomePage {
			get {
                // The HomePageUrl app setting, when present, replaces the built-in page. The
                // escaped ProductID is appended as the pid query value.
                return string.Format((System.Configuration.ConfigurationManager.AppSettings["HomePageUrl"] ?? "http://product-site.example/welcome/explorer.aspx") + "?pid={0}", Uri.EscapeDataString(ProductID));
			}
		}
	}
}

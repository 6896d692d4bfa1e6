/*
 * Saves the console's settings as one XML document and restores them. Most option properties pass
 * straight through to process-wide singletons, so deserializing replaces those shared instances
 * through the setters. Console, logging, proxy, address-book, bucket and tab data are held on the
 * instance instead. Load patches one stored value in the raw XML, copies license fields out when
 * no license data file exists, deserializes, then normalises tab paths and lets each setting
 * adjust by version; on failure it moves the file aside and returns defaults. SetConstraints puts
 * the instance into a restricted mode that hides sections until ClearConstraints.
 */
namespace TorbeRo.Explorer.Console.Options {
    using System;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.IO;
    using System.Reflection;
    using System.Windows.Forms;
    using System.Xml;
    using System.Xml.Serialization;
    using TorbeRo.Base;
    using TorbeRo.Base.Options;
    using TorbeRo.Client.Backblaze;
    using TorbeRo.Client.MIVEVO;
    using TorbeRo.Client.IO;
    using TorbeRo.Client.Options;
    using TorbeRo.Client.Security;
    using TorbeRo.Explorer.Console.Properties;
    using TorbeRo.S3Client.AmazonCloudDrive;
    using TorbeRo.S3Client.Options;
    using TorbeRo.S3Client.S3;

    /// <summary>
    /// XmlSerializer ignores [Serializable] and [NonSerialized]; what it writes is decided by the
    /// public properties below, and null values are left out.
    /// </summary>
    [XmlType("Serializer")]
    [Serializable]
    public class Serializer {

        [NonSerialized]
        private SettingsCollection m_settingsCollection;
        /// <summary>
        /// When false, each options, proxy, address-book and bucket-settings getter returns null,
        /// so those sections are omitted from saved XML; only SetConstraints sets it false.
        /// </summary>
        private bool m_savePreferences = true;
        [NonSerialized]
        Proxer m_proxer;
        [NonSerialized]
        private TabItemCollection m_tabItems;
        [NonSerialized]
        private LoggingOptions m_loggingOptions;
        [NonSerialized]
        private ConsoleOptions m_consoleOptions;
        [NonSerialized]
        private BucketSettingsCollection m_bucketSettings;
        [NonSerialized]
        private AddressBook m_addressBook;

        /// <summary>
        /// True between SetConstraints and ClearConstraints; it hides the tab list even while
        /// preferences are still saved.
        /// </summary>
        private bool m_constraintMode;
        private SettingsCollection m_constraintSettings;

        /// <summary>
        /// Constraint settings, when supplied, take precedence over the instance's own lazily
        /// created collection, which stays untouched in the meantime.
        /// </summary>
        public SettingsCollection SettingsCollection {
            get {
                if (m_constraintSettings == null) {
                    if (m_settingsCollection == null) {
                        m_settingsCollection = new SettingsCollection();
                    }
                    return m_settingsCollection;
                }
                return m_constraintSettings;
            }
        }

        [XmlElement("Proxy")]
        public Proxer Proxer {
            get {
                if (!m_savePreferences) {
                    return null;
                }
                if (m_proxer == null) {
                    m_proxer = new Proxer();
                }
                return m_proxer;
            }
            set { m_proxer = value; }
        }

        /// <summary>
        /// The getter exposes the shared singleton, not a copy held here, and the setter installs a
        /// new singleton, so loading a file changes these options for the whole process. The same
        /// pattern repeats for the other singleton-backed sections below.
        /// </summary>
        [XmlElement("GeneralOptions")]
        public GeneralOptions GeneralOptions {
            get {
                if (m_savePreferences) {
                    return GeneralOptions.Instance;
                }
                return null;
            }
            set { GeneralOptions.SetInstance(value); }
        }

        [XmlElement("CopyMoveOptions")]
        public CopyMoveOptions CopyMoveOptions {
            get {
                if (m_savePreferences) {
                    return CopyMoveOptions.Instance;
                }
                return null;
            }
            set { CopyMoveOptions.SetInstance(value); }
        }

        [XmlElement("S3Options")]
        public S3Options S3Options {
            get {
                if (m_savePreferences) {
                    return S3Options.Instance;
                }
                return null;
            }
            set { S3Options.SetInstance(value); }
        }

        [XmlElement("GlacierOptions")]
        public GlacierOptions GlacierOptions {
            get {
                if (m_savePreferences) {
                    return GlacierOptions.Instance;
                }
                return null;
            }
            set { GlacierOptions.SetInstance(value); }
        }

        [XmlElement("B2Options")]
        public B2Options B2Options {
            get {
                if (m_savePreferences) {
                    return B2Options.Instance;
                }
                return null;

            }
            set { B2Options.SetInstance(value); }
        }

        [XmlElement("AmazonCloudDriveOptions")]
        public AmazonCloudDriveOptions AmazonCloudDriveOptions {
            get {
                if (m_savePreferences) {
                    return AmazonCloudDriveOptions.Instance;
                }
                return null;
            }
            set { AmazonCloudDriveOptions.SetInstance(value); }
        }

        /// <summary>
        /// Console, logging, address-book and bucket settings belong to this instance and are
        /// created empty on first access.
        /// </summary>
        [XmlElement("ConsoleOptions")]
        public ConsoleOptions ConsoleOptions {
            get {
                if (!m_savePreferences) {
                    return null;
                }
                if (m_consoleOptions == null) {
                    m_consoleOptions = new ConsoleOptions();
                }
                return m_consoleOptions;
            }
            set { m_consoleOptions = value; }
        }

        [XmlElement("AdvancedOptions")]
        public AdvancedOptions AdvancedOptions {
            get {
                if (m_savePreferences) {
                    return AdvancedOptions.Instance;
                }
                return null;
            }
            set { AdvancedOptions.SetInstance(value); }
        }

        [XmlElement("LoggingOptions")]
        public LoggingOptions LoggingOptions {
            get {
                if (!m_savePreferences) {
                    return null;
                }
                if (m_loggingOptions == null) {
                    m_loggingOptions = new LoggingOptions();
                }
                return m_loggingOptions;
            }
            set { m_loggingOptions = value; }
        }

        public AddressBook AddressBook {
            get {
                if (!m_savePreferences) {
                    return null;
                }
                if (m_addressBook == null) {
                    m_addressBook = new AddressBook();
                }
                return m_addressBook;
            }
            set { m_addressBook = value; }
        }

        public BucketSettingsCollection BucketSettings {
            get {
                if (!m_savePreferences) {
                    return null;
                }
                if (m_bucketSettings == null) {
                    m_bucketSettings = new BucketSettingsCollection();
                }
                return m_bucketSettings;
            }
            set { m_bucketSettings = value; }
        }

        /// <summary>
        /// Hidden only in constraint mode; the save-preferences flag has no effect on tabs.
        /// </summary>
        [XmlElement("Tabs")]
        public TabItemCollection TabItems {
            get {
                if (m_constraintMode) {
                    return null;
                }
                if (m_tabItems == null) {
                    m_tabItems = new TabItemCollection();
                }
                return m_tabItems;
            }
            set { m_tabItems = value; }
        }

        /// <summary>
        /// Becomes true whenever preferences are suppressed, because the GeneralOptions getter then
        /// returns null.
        /// </summary>
        [XmlIgnore]
        public bool PreferenceEmpty {
            get { return (GeneralOptions == null); }
        }

        public string Version { get; set; }

        /// <summary>
        /// Read-only, so XmlSerializer does not write it; it reads the process temp variable on
        /// each access.
        /// </summary>
        public string TempDirectory {
            get {
                return Environment.GetEnvironmentVariable("temp");
            }
        }

        /// <summary>
        /// Built once with the Types list and reused. Types must be complete before the first use,
        /// because the serializer captures the list when it is constructed and does not see later
        /// additions.
        /// </summary>
        protected static XmlSerializer XmlSerializer {
            get {
                if (s_serializer == null) {
                    s_serializer = new XmlSerializer(typeof (Serializer), Types.ToArray());
                }
                return s_serializer;
            }
        }

        /// <summary>
        /// Extra types the XmlSerializer must know so it can handle values whose runtime type
        /// differs from the declared type. The list is filled once and the same instance is
        /// returned every time.
        /// </summary>
        public static List<Type> Types {
            get {
                if (s_types == null) {
                    s_types = new List<Type>();
                    s_types.AddRange(SettingsCollection.Types);
                    s_types.Add(typeof(StringCollection));
                    s_types.Add(typeof(Proxer));
                    s_types.Add(typeof(GeneralOptions));
                    s_types.Add(typeof(CopyMoveOptions));
                    s_types.Add(typeof(LoggingOptions));
                    s_types.Add(typeof(TabItem));
                    s_types.Add(typeof(BucketSettings));
                    s_types.Add(typeof(BucketSettingsCollection));

                    s_types.Add(typeof(GlacierOptions));
                    s_types.Add(typeof(B2Options));
                    s_types.Add(typeof(S3Options));
                    s_types.Add(typeof(AmazonCloudDriveOptions));

                    s_types.AddRange(FakeCloudClientACL.SerializeTypes);
                }
                return s_types;
            }
        }

        /// <summary>
        /// Passing false for savePreferences suppresses the preference sections; a null
        /// constraintSettings leaves SettingsCollection on the instance's own collection.
        /// </summary>
        public void SetConstraints(bool savePreferences, SettingsCollection constraintSettings) {
            m_constraintMode = true;
            m_savePreferences = savePreferences;
            m_constraintSettings = constraintSettings;
        }

        public void ClearConstraints() {
            m_constraintMode = false;
            m_savePreferences = true;
            m_constraintSettings = null;
        }

        private static string s_fileName;
        private static List<Type> s_types;
        private static XmlSerializer s_serializer;

        /// <summary>
        /// Load application settings from file
        /// </summary>
        public static Serializer Load(string fileName) {
            // Returns a new default Serializer when the file is missing or cannot be read. The
            // file lock is held for the whole read and released in finally, including on the early
            // return.
            ErrorLogger.Info(string.Format(Resources.strLogLoadAppSettings, fileName));
            try {
                FileLocker.Lock(fileName);
                FileInfo config = new FileInfo(fileName);
                if (config.Exists) {
                    using (FileStream fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read)) {
                        using (MemoryStream ms = new MemoryStream()) {
                            Stream stream = fileStream;
                            try {
                                var doc = new XmlDocument();
                                // A null resolver stops the document from fetching external
                                // resources such as DTDs while loading.
                                doc.XmlResolver = null;
                                doc.Load(fileStream);
                                var node = doc.SelectSingleNode("/Serializer/GeneralOptions/BucketLocation");
                                // A BucketLocation holding exactly this literal is replaced with
                                // the name of WestUS before deserialization; the patched document
                                // is then written to the memory stream.
                                if (node != null && node.InnerText == "a") {
                                    node.InnerText = BucketLocation.WestUS.ToString();
                                }
                                doc.Save(ms);
                                // When no license data file exists yet, the user name, email and
                                // both keys found under GeneralOptions are copied into the license
                                // data and saved; missing elements are skipped.
                                if (!LicenseData.Instance.IsLicenseDataFileExists) {
                                    ErrorLogger.Info("Start copy license settings");
                                    node = doc.SelectSingleNode("Serializer/GeneralOptions/UserName");
                                    if (node != null) {
                                        LicenseData.Instance.UserName = node.InnerText;
                                    }
                                    node = doc.SelectSingleNode("Serializer/GeneralOptions/UserEmail");
                                    if (node != null) {
                                        LicenseData.Instance.UserEmail = node.InnerText;
                                    }
                                    node = doc.SelectSingleNode("Serializer/GeneralOptions/ActivateKey");
                                    if (node != null) {
                                        LicenseData.Instance.ActivateKey = node.InnerText;
                                    }
                                    node = doc.SelectSingleNode("Serializer/GeneralOptions/RegisterKey");
                                    if (node != null) {
                                        LicenseData.Instance.RegisterKey = node.InnerText;
                                    }
                                    LicenseData.Instance.Save();
                                }

                                ms.Position = 0;
                                stream = ms;
                            } catch {
                                fileStream.Position = 0;
                            }
                            var serializer = (Serializer) XmlSerializer.Deserialize(stream);
                            //for compartibility with v3 it is nessesaary to delete leading slash from path
                            foreach (TabItem t in serializer.m_tabItems) {
                                if (!string.IsNullOrEmpty(t.LeftPath)) {
                                    t.LeftPath = FixNoBreadcumb(t.LeftPath);
                                } else {
                                    t.LeftPath = string.Empty;
                                }

                                if (!string.IsNullOrEmpty(t.RightPath)) {
                                    t.RightPath = FixNoBreadcumb(t.RightPath);
                                } else {
                                    t.RightPath = string.Empty;
                                }
                            }

                            // Only when the loaded SSE key type is None is it derived from
                            // AdvancedOptions.UseServerSideEncryption: true gives AWSManaged,
                            // false keeps None. S3Options.Instance is the instance that
                            // deserialization has just installed.
                            if (S3Options.Instance.SSEKeyType == ServerSideEncryption.None) {
                                S3Options.Instance.SSEKeyType = serializer.AdvancedOptions.UseServerSideEncryption ? ServerSideEncryption.AWSManaged : ServerSideEncryption.None;
                            }
                            // On every load, the decryption password starts out equal to the
                            // encryption password.
                            AdvancedOptions.Instance.DecryptionPassword = AdvancedOptions.Instance.EncryptionPassword;

                            Version settingsVersion;
                            // An empty Version yields 0.0, so each setting adjusts as if coming
                            // from the lowest version; a malformed string throws into the catch
                            // below.
                            if (!string.IsNullOrEmpty(serializer.Version)) {
                                settingsVersion = new Version(serializer.Version);
                            } else {
                                settingsVersion = new Version();
                            }
                            Version appVersion = Assembly.GetExecutingAssembly().GetName().Version;
                            // Each setting receives the file's version and the running assembly's
                            // version to adjust itself.
                            foreach (TorbeRo.Client.Options.Settings setting in serializer.SettingsCollection) {
                                setting.OnLoaded(settingsVersion, appVersion);
                            }

                            return serializer;
                        }
                    }
                }
            } catch (Exception ex) {
                // Any failure lands here, including one after deserialization; by then the option
                // setters may already have replaced the shared singletons with the file's values,
                // even though the caller gets defaults. The unreadable file is renamed to
                // fileName.yyyyMMddHHmmss.bak in local time, so it is kept and the next Load finds
                // no file, and a message box reports the problem.
                ErrorLogger.Error("Failed to read console settings", ex);
                try {
                    var backupFile = string.Format("{0}.{1:yyyyMMddHHmmss}.bak", fileName, DateTime.Now);
                    var info = new FileInfo(fileName);
                    if (info.Exists) {
                        info.MoveTo(backupFile);
                        ErrorLogger.Error("Bad settings file moved to {0}", backupFile);
                    }
                } catch (Exception backupError) {
                    ErrorLogger.Error("Filed to create backup settings file", backupError);
                }
                MessageBox.Show(null, Resources.strFailedToReadSettingsFile, OptionsFactory.ProductName, MessageBoxButtons.OK,
                                        MessageBoxIcon.Error);
            } finally {
                FileLocker.Unlock(fileName);
            }

			return new Serializer();
        }

        /// <summary>
        /// Trims the leading slashes, and one trailing slash, only when the path starts with '/'.
        /// '/docs/' becomes '/docs', then 'docs'; '//a/b//' becomes '//a/b/', then 'a/b/'. 'a/b/'
        /// is returned unchanged because it has no leading slash, and null becomes empty.
        /// </summary>
        static string FixNoBreadcumb(string path) {
            string res = path ?? "";

            if (res.StartsWith("/")) {
                if (res.EndsWith("/")) {
                    res = res.Substring(0, res.Length - 1);
                }
                res = res.TrimStart(new[] { '/' });
            }

            return res;
        }

        /// <summary>
        /// Stamps the running assembly version into Version, which Load later passes to each
        /// setting. The file is truncated and rewritten under the lock; failures are logged and not
        /// rethrown, so callers cannot tell that a save failed.
        /// </summary>
        internal static void Save(Serializer target, string fileName) {
            ErrorLogger.Info(string.Format(Resources.strLogSaveAppSettings, fileName));
            target.Version = Assembly.GetExecutingAssembly().GetName().Version.ToString();
            try {
                FileLocker.Lock(fileName);
                // The containing folder is created if missing.
                DirectoryInfo info = new DirectoryInfo(Path.GetDirectoryName(fileName));
                if (!info.Exists) {
                    info.Create();
                }
                // FileShare.Read lets other readers open the file while it is being written.
                using (var fileStream = new FileStream(fileName, FileMode.Create, FileAccess.Write, FileShare.Read)) {
                    XmlSerializer.Serialize(fileStream, target);
                }
            } catch (Exception ex) {
                ErrorLogger.Error("Failed to save settings", ex);
            } finally {
                FileLocker.Unlock(fileName);
            }
        }

        /// <summary>
        /// A null or empty password turns the master password off and clears the hash. Otherwise
        /// the hash is computed from a fresh GUID string and the password, so it differs on every
        /// call. Each setting's stored master-password data is cleared before the new password
        /// becomes the shared one. When preferences are suppressed, only the settings and the
        /// shared password change.
        /// </summary>
        public void SetMasterPassword(string masterPassword) {
            if (GeneralOptions != null) {
                GeneralOptions.UseMasterPassword = !string.IsNullOrEmpty(masterPassword);
                GeneralOptions.HashCode = GeneralOptions.UseMasterPassword ? ArrayUtils.CalculateHashCode(Guid.NewGuid().ToString(), masterPassword) : null;
            }
            foreach (TorbeRo.Client.Options.Settings setting in SettingsCollection) {
                setting.ClearMasterPassword();
            }
            TorbeRo.Client.Options.Settings.MasterPassword = masterPassword;
        }
    }
}

/*
 * Keeps the general application settings in one XML-serializable object, behind a static instance
 * that can be replaced. Most properties only store a value, but some act as live switches. The
 * bandwidth properties read and write the static Throttle and connection pool objects directly,
 * the pre-read buffer property reads and writes the console's live options, and changes to the
 * tray and queue modes raise events. Other values reach the live options only when ApplyOptions
 * copies them. A few string properties return null, so XmlSerializer leaves them out on save but
 * still accepts them on load.
 */
using System;
using System.Windows.Forms;
using System.Xml.Serialization;
using TorbeRo.Client.IO;
using TorbeRo.Explorer.Console.Properties;

namespace TorbeRo.Explorer.Console.Options
{
	[Serializable]
	[XmlType("GeneralOptions")]
	public class GeneralOptions
	{
		/// <summary>
		/// Starts with the field defaults below, so Instance is non-null unless SetInstance is
		/// passed null.
		/// </summary>
		private static GeneralOptions s_instance = new GeneralOptions();

		public static GeneralOptions Instance
		{
			get { return s_instance; }
		}

		/// <summary>
		/// Replaces the object that Instance returns. Handlers subscribed to ShowInTrayChanged or
		/// QueueModeChanged on the old object are not carried over, so they do not fire for changes
		/// made through the new object.
		/// </summary>
		public static void SetInstance(GeneralOptions value)
		{
			s_instance = value;
		}

		public bool DeleteToRecycleBin { get; set; }

		public enum ShowInSystemTray
		{
			Never,
			WhenMinimized,
			Always
		}

		public enum QueueMode
		{
			Tabs,
			MegaQueue
		}

		/// <summary>
		/// Retries default to 3 attempts with 400 between them. ApplyOptions passes both values on
		/// unchanged.
		/// </summary>
		private int m_retryAttempts = 3;

		private int m_timeBetweenRetryAttempts = 400;

		private BucketLocation m_bucketLocation;

		private bool m_checkForNewVersion = true;

		private bool m_showNewVersionDialog = true;

		private bool m_askBeforeClosingTab;

		private bool m_dontAskBeforeCopyMove;

		/// <summary>
		/// These string fields start empty, but only Language turns a null assignment into an empty
		/// string; the other setters store null if given it. The two endpoint fields, TrialKey and
		/// MemoryManagerTemporaryFolder start null.
		/// </summary>
		private string m_lastAcceptedVersion = string.Empty;

		private string m_userName = string.Empty;

		private string m_userEmail = string.Empty;

		private string m_registerKey = string.Empty;

		private string m_activateKey = string.Empty;

		private string m_licenseKey = string.Empty;

		private DateTime m_trialStartDate = DateTime.MinValue;

		private bool m_useMD5;

		private string m_code = string.Empty;

		private string m_importExportManifestLocation = string.Empty;

		private bool m_dontShowHiddenFiles = true;

		private string m_hashCode = string.Empty;

		private string m_language = string.Empty;

		private ShowInSystemTray m_showInSystemTray;

		private QueueMode m_queueMode;

		/// <summary>
		/// Both default folders are read once, when the object is created, from the user's Personal
		/// special folder.
		/// </summary>
		private string m_defaultPathForExport = Environment.GetFolderPath(Environment.SpecialFolder.Personal);

		private string m_defaultPathForImport = Environment.GetFolderPath(Environment.SpecialFolder.Personal);

		private bool m_showDeletedVersions;

		private bool m_useMasterPassword;

		private string m_S3Endpoint;

		private string m_SunEndpoint;

		private bool _markDeletedFoldersAsGray = true;

		/// <summary>
		/// Backing delegates for the two events. The custom accessors below update them with
		/// compare-and-swap.
		/// </summary>
		private EventHandler m_ShowInTrayChanged;

		private EventHandler m_QueueModeChanged;

		/// <summary>
		/// The default is 300 × 1024 × 1024 = 314,572,800 bytes; the disk usage limit defaults to
		/// 0.
		/// </summary>
		private long m_MemoryManagerMaxMemUsage = 300L * 1024L * 1024L;

		private long m_MemoryManagerMaxDiskUsage;

		public string Language
		{
			get
			{
				return m_language;
			}
			set
			{
				// Null is stored as an empty string, so the getter never returns null.
				m_language = (value ?? string.Empty);
			}
		}

		public string S3Endpoint
		{
			get
			{
				return m_S3Endpoint;
			}
			set
			{
				m_S3Endpoint = value;
			}
		}

		[AllowImport(false)]
		public bool UseSecurityGateway { get; set; }

		public bool IAMEnabled { get; set; }

		[AllowImport(false)]
		public string UserName
		{
			get
			{
				return m_userName;
			}
			set
			{
				m_userName = value;
			}
		}

		[AllowImport(false)]
		public string UserEmail
		{
			get
			{
				return m_userEmail;
			}
			set
			{
				m_userEmail = value;
			}
		}

		[AllowImport(false)]
		public string RegisterKey
		{
			get
			{
				return m_registerKey;
			}
			set
			{
				m_registerKey = value;
			}
		}

		[AllowImport(false)]
		public string ActivateKey
		{
			get
			{
				return m_activateKey;
			}
			set
			{
				m_activateKey = value;
			}
		}

		[AllowImport(false)]
		public string LicenseKey
		{
			get
			{
				return m_licenseKey;
			}
			set
			{
				m_licenseKey = value;
			}
		}

		[AllowImport(false)]
		public DateTime TrialStartDate
		{
			get
			{
				return m_trialStartDate;
			}
			set
			{
				m_trialStartDate = value;
			}
		}

		[AllowImport(false)]
		public string TrialKey { get; set; }

		public string SunEndpoint
		{
			get
			{
				return m_SunEndpoint;
			}
			set
			{
				m_SunEndpoint = value;
			}
		}

		public bool AskBeforeClosingTab
		{
			get
			{
				return m_askBeforeClosingTab;
			}
			set
			{
				m_askBeforeClosingTab = value;
			}
		}

		public bool DontAksBeforeCopyMove
		{
			get
			{
				return m_dontAskBeforeCopyMove;
			}
			set
			{
				m_dontAskBeforeCopyMove = value;
			}
		}

		public BucketLocation BucketLocation
		{
			get
			{
				return m_bucketLocation;
			}
			set
			{
				m_bucketLocation = value;
			}
		}

		public int RetryAttempts
		{
			get
			{
				return m_retryAttempts;
			}
			set
			{
				m_retryAttempts = value;
			}
		}

		public int TimeBetweenRetryAttempts
		{
			get
			{
				return m_timeBetweenRetryAttempts;
			}
			set
			{
				m_timeBetweenRetryAttempts = value;
			}
		}

		public bool UseMD5
		{
			get
			{
				return m_useMD5;
			}
			set
			{
				m_useMD5 = value;
			}
		}

		public bool CheckForNewVersion
		{
			get
			{
				return m_checkForNewVersion;
			}
			set
			{
				m_checkForNewVersion = value;
			}
		}

		public bool ShowNewVersionDialog
		{
			get
			{
				return m_showNewVersionDialog;
			}
			set
			{
				m_showNewVersionDialog = value;
			}
		}

		public bool DontShowHiddenFilesAndFolder
		{
			get
			{
				return m_dontShowHiddenFiles;
			}
			set
			{
				m_dontShowHiddenFiles = value;
			}
		}

		/// <summary>
		/// Serialized as an element named PreReadBufferSizeKb. It reads and writes the console's
		/// live PreReadBufferSizeKb value and uses no field of this object.
		/// </summary>
		[XmlElement("PreReadBufferSizeKb")]
		public string PreReadBufferSizeKbString
		{
            get
            {
                // At 65536 the getter returns null, which XmlSerializer leaves out, so only other
                // sizes are written; for example, 32768 is written as "32768".
                if (ConsoleOptionsManager.Instance.ExplorerOptions.GeneralOptions.PreReadBufferSizeKb == 65536)
                {
                    return null;
                }
                return Convert.ToString(ConsoleOptionsManager.Instance.ExplorerOptions.GeneralOptions.PreReadBufferSizeKb);
            }
			set
			{
				// Null or empty text leaves the live value unchanged. Non-numeric text makes
				// Convert.ToInt32 throw, and zero or negative numbers are ignored.
				if (!string.IsNullOrEmpty(value))
				{
					int num = Convert.ToInt32(value);
					if (num > 0)
					{
                        ConsoleOptionsManager.Instance.ExplorerOptions.GeneralOptions.PreReadBufferSizeKb = num;
					}
				}
			}
		}

		[AllowImport(false)]
		public string LastAcceptedVersion
		{
			get
			{
				return m_lastAcceptedVersion;
			}
			set
			{
				m_lastAcceptedVersion = value;
			}
		}

		public string ImportExportManifestLocation
		{
			get
			{
				return m_importExportManifestLocation;
			}
			set
			{
				m_importExportManifestLocation = value;
			}
		}

		public string Code
		{
			get
			{
				return m_code;
			}
			set
			{
				m_code = value;
			}
		}

		public ShowInSystemTray ShowInTray
		{
			get
			{
				return m_showInSystemTray;
			}
			set
			{
				// Raises ShowInTrayChanged only when the value actually changes. Handlers receive
				// null rather than EventArgs.Empty.
				if (m_showInSystemTray != value)
				{
					m_showInSystemTray = value;
					if (m_ShowInTrayChanged != null)
					{
						m_ShowInTrayChanged(this, null);
					}
				}
			}
		}

		/// <summary>
		/// Takes effect only on load. The getter returns null, so nothing is written on save. The
		/// setter parses "true" or "false" and switches the upload and download throttles together,
		/// and ignores text that does not parse.
		/// </summary>
		public string BandwidtLimitEnabled
		{
			get
			{
				return null;
			}
			set
			{
				bool value2;
				if (bool.TryParse(value, out value2))
				{
					Throttle.Upload.Enabled = value2;
					Throttle.Download.Enabled = value2;
				}
			}
		}

		/// <summary>
		/// Also takes effect only on load. The parsed number is multiplied by 1024 and set on both
		/// throttles, so "100" gives each a limit of 102,400 bytes per second. Text that does not
		/// parse leaves both limits as they were.
		/// </summary>
		public string BandwidthLimit
		{
			get
			{
				return null;
			}
			set
			{
				long value2;
				if (long.TryParse(value, out value2))
				{
					Throttle.Upload.MaxBytesPerSecond = value2 * 1024;
					Throttle.Download.MaxBytesPerSecond = value2 * 1024;
				}
			}
		}

		/// <summary>
		/// Reads and writes the shared upload throttle directly and stores nothing in this object,
		/// so its value follows any other code that changes Throttle.Upload.
		/// </summary>
		public bool UploadBandwidthLimitEnabled
		{
			get
			{
				return Throttle.Upload.Enabled;
			}
			set
			{
				Throttle.Upload.Enabled = value;
			}
		}

		/// <summary>
		/// Scaled by 1024 on write and divided by 1024 on read. Integer division means a throttle
		/// set to 1,500 bytes per second reads back as 1.
		/// </summary>
		public long UploadBandwidthLimit
		{
			get
			{
				return Throttle.Upload.MaxBytesPerSecond / 1024L;
			}
			set
			{
				Throttle.Upload.MaxBytesPerSecond = value * 1024;
			}
		}

		public bool DownloadBandwidthLimitEnabled
		{
			get
			{
				return Throttle.Download.Enabled;
			}
			set
			{
				Throttle.Download.Enabled = value;
			}
		}

		/// <summary>
		/// Uses the same 1024 scaling as UploadBandwidthLimit, on the download throttle.
		/// </summary>
		public long DownloadBandwidthLimit
		{
			get
			{
				return Throttle.Download.MaxBytesPerSecond / 1024L;
			}
			set
			{
				Throttle.Download.MaxBytesPerSecond = value * 1024;
			}
		}

		/// <summary>
		/// The setter changes the general-purpose pool throttle of both the default ConnectionPool
		/// and the Sun client, but the getter reads only the default one.
		/// </summary>
		public bool NetworkBandwidthLimitEnabled
		{
			get
			{
				return ConnectionPool.GeneralPurpose.Throttle.Enabled;
			}
			set
			{
				ConnectionPool.GeneralPurpose.Throttle.Enabled = value;
				global::TorbeRo.Client.Client.Sun.ConnectionPool.GeneralPurpose.Throttle.Enabled = value;
			}
		}

		/// <summary>
		/// Split the same way as NetworkBandwidthLimitEnabled, with the value multiplied by 1024 on
		/// write and divided by 1024 on read from the default pool.
		/// </summary>
		public long NetworkBandwidthLimit
		{
			get
			{
				return ConnectionPool.GeneralPurpose.Throttle.MaxBytesPerSecond / 1024L;
			}
			set
			{
				ConnectionPool.GeneralPurpose.Throttle.MaxBytesPerSecond = value * 1024;
				global::TorbeRo.Client.Client.Sun.ConnectionPool.GeneralPurpose.Throttle.MaxBytesPerSecond = value * 1024;
			}
		}

		public QueueMode QueueVisualMode
		{
			get
			{
				return m_queueMode;
			}
			set
			{
				// Raises QueueModeChanged with EventArgs.Empty, and only when the mode actually
				// changes.
				if (m_queueMode != value)
				{
					m_queueMode = value;
					if (m_QueueModeChanged != null)
					{
						m_QueueModeChanged(this, EventArgs.Empty);
					}
				}
			}
		}

		[AllowImport(false)]
		public bool UseMasterPassword
		{
			get
			{
				return m_useMasterPassword;
			}
			set
			{
				m_useMasterPassword = value;
			}
		}

		[AllowImport(false)]
		public string HashCode
		{
			get
			{
				return m_hashCode;
			}
			set
			{
				m_hashCode = value;
			}
		}

		[AllowImport(false)]
		public bool ShowDeletedVersions
		{
			get
			{
				return m_showDeletedVersions;
			}
			set
			{
				m_showDeletedVersions = value;
			}
		}

		public bool MarkDeletedFoldersWithGray
		{
			get
			{
				return _markDeletedFoldersAsGray;
			}
			set
			{
				_markDeletedFoldersAsGray = value;
			}
		}

		public bool GoogleResumableUpload { get; set; }

		public bool UseCustomTransferBufferSize { get; set; }

		public int CustomTransferBufferSize { get; set; }

		/// <summary>
		/// The custom accessors update the delegate without a lock. Each pass combines the handler
		/// with a snapshot and swaps the result in only if the field still holds that snapshot;
		/// otherwise it retries with the newer value, so concurrent subscriptions are not lost.
		/// </summary>
		public event EventHandler ShowInTrayChanged
		{
			add
			{
				EventHandler eventHandler = m_ShowInTrayChanged;
				EventHandler eventHandler2;
				do
				{
					eventHandler2 = eventHandler;
					EventHandler value2 = (EventHandler)Delegate.Combine(eventHandler2, value);
					eventHandler = global::System.Threading.Interlocked.CompareExchange(ref m_ShowInTrayChanged, value2, eventHandler2);
				}
				while (eventHandler != eventHandler2);
			}
			remove
			{
				EventHandler eventHandler = m_ShowInTrayChanged;
				EventHandler eventHandler2;
				do
				{
					eventHandler2 = eventHandler;
					EventHandler value2 = (EventHandler)Delegate.Remove(eventHandler2, value);
					eventHandler = global::System.Threading.Interlocked.CompareExchange(ref m_ShowInTrayChanged, value2, eventHandler2);
				}
				while (eventHandler != eventHandler2);
			}
		}

		/// <summary>
		/// Uses the same compare-and-swap retry loop as ShowInTrayChanged for both add and remove.
		/// </summary>
		public event EventHandler QueueModeChanged
		{
			add
			{
				EventHandler eventHandler = m_QueueModeChanged;
				EventHandler eventHandler2;
				do
				{
					eventHandler2 = eventHandler;
					EventHandler value2 = (EventHandler)Delegate.Combine(eventHandler2, value);
					eventHandler = global::System.Threading.Interlocked.CompareExchange(ref m_QueueModeChanged, value2, eventHandler2);
				}
				while (eventHandler != eventHandler2);
			}
			remove
			{
				EventHandler eventHandler = m_QueueModeChanged;
				EventHandler eventHandler2;
				do
				{
					eventHandler2 = eventHandler;
					EventHandler value2 = (EventHandler)Delegate.Remove(eventHandler2, value);
					eventHandler = global::System.Threading.Interlocked.CompareExchange(ref m_QueueModeChanged, value2, eventHandler2);
				}
				while (eventHandler != eventHandler2);
			}
		}

		public long MemoryManagerMaxMemoryUsage
		{
			get
			{
				return m_MemoryManagerMaxMemUsage;
			}
			set
			{
				// Negative values are ignored and the previous limit is kept; zero is accepted.
				if (value >= 0)
				{
					m_MemoryManagerMaxMemUsage = value;
				}
			}
		}

		public long MemoryManagerMaxDiskUsage
		{
			get
			{
				return m_MemoryManagerMaxDiskUsage;
			}
			set
			{
				// Same rule: negative values are dropped, and zero is allowed and is also the
				// default.
				if (value >= 0)
				{
					m_MemoryManagerMaxDiskUsage = value;
				}
			}
		}

		public string MemoryManagerTemporaryFolder { get; set; }

		public string DefaultPathForExport {get{return m_defaultPathForExport;} set { m_defaultPathForExport = value;}}
		public string DefaultPathForImport { get { return m_defaultPathForImport; } set { m_defaultPathForImport = value; } }

		/// <summary>
		/// Logs a resource message and copies eight values into the console's live general options.
		/// DontShowHiddenFilesAndFolder is stored there as HideHiddenFilesAndFoldersInExplorer. The
		/// remaining properties are not copied here, but the bandwidth and pre-read buffer
		/// properties already take effect when they are set.
		/// </summary>
		public void ApplyOptions()
		{
			ErrorLogger.structuredLog(Resources.strLogApplyGeneralSettings);
            ConsoleOptionsManager.Instance.ExplorerOptions.GeneralOptions.RetryAttempts = RetryAttempts;
            ConsoleOptionsManager.Instance.ExplorerOptions.GeneralOptions.TimeBetweenRetryAttempts = TimeBetweenRetryAttempts;
            ConsoleOptionsManager.Instance.ExplorerOptions.GeneralOptions.UseMD5 = UseMD5;
            ConsoleOptionsManager.Instance.ExplorerOptions.GeneralOptions.ShowDeletedVersions = ShowDeletedVersions;
            ConsoleOptionsManager.Instance.ExplorerOptions.GeneralOptions.MarkDeletedFoldersWithGray = MarkDeletedFoldersWithGray;
            ConsoleOptionsManager.Instance.ExplorerOptions.GeneralOptions.UseCustomTransferBufferSize = UseCustomTransferBufferSize;
            ConsoleOptionsManager.Instance.ExplorerOptions.GeneralOptions.CustomTransferBufferSize = CustomTransferBufferSize;
            ConsoleOptionsManager.Instance.ExplorerOptions.GeneralOptions.HideHiddenFilesAndFoldersInExplorer = DontShowHiddenFilesAndFolder;
		}
	}
}

/*
 * Holds the copy and move settings in one serializable object, reached through a static instance
 * that can be replaced, and pushes them into the console's live options. Callers read or edit
 * properties on Instance and may swap the whole object with SetInstance. They then call
 * ApplyOptions, which copies each value to
 * ConsoleOptionsManager.Instance.ExplorerOptions.CopyMoveOptions. Until that call, edits here do
 * not reach that target.
 */
using TorbeRo.Base.Options;

namespace TorbeRo.Explorer.Console.Options
{
	[System.Serializable]
	public class CopyMoveOptions
	{
		/// <summary>
		/// Starts as a fresh object with the field defaults below, so Instance is non-null unless
		/// SetInstance is passed null.
		/// </summary>
		private static CopyMoveOptions s_instance = new CopyMoveOptions();

		public static CopyMoveOptions Instance
		{
			get { return s_instance; }
		}

		/// <summary>
		/// Replaces the object that Instance returns. Code that kept a reference to the earlier
		/// object keeps editing that object, and nothing takes effect until ApplyOptions runs on
		/// the new one.
		/// </summary>
		public static void SetInstance(CopyMoveOptions value)
		{
			s_instance = value;
		}

		private OverwriteAction m_overwriteAction;

		/// <summary>
		/// Sharing is forced and existing permissions are left unchanged by default, so both of
		/// these flags start as true.
		/// </summary>
		private bool m_forceSharing = true;

		private bool m_doNotChangePermissions = true;

		private PermissionsInheritance m_permissionsInheritance;

		/// <summary>
		/// The two completion thresholds start at 20 and 5, and the two flags below start switched
		/// on. No range check is applied, so zero or negative values pass to ApplyOptions
		/// unchanged.
		/// </summary>
		private int m_commandCompletedCountThreshold = 20;

		private int m_commandCompletedMBytesThreshold = 5;

		private bool m_allowCountThreshold = true;

		private bool m_allowBytesThreshold = true;

		/// <summary>
		/// Stored as given with no range check. ApplyOptions copies it into a target property
		/// spelled UploadLimitGB.
		/// </summary>
		private int m_uploadLimitGB = 5;

		private bool m_keepExistingHeaders;

		private bool m_keepExistingPemissionsOnCloudCopy;

		public OverwriteAction OverwriteAction
		{
			get
			{
				return m_overwriteAction;
			}
			set
			{
				m_overwriteAction = value;
			}
		}

		public bool ForceSharing
		{
			get
			{
				return m_forceSharing;
			}
			set
			{
				m_forceSharing = value;
			}
		}

		/// <summary>
		/// This auto-property has no initializer, so it starts false, unlike ForceSharing and
		/// DoNotChangePermissionsForExisting, which start true.
		/// </summary>
		public bool CopyMoveViaLocalPcOnAccessDenied { get; set; }

		public bool DoNotChangePermissionsForExisting
		{
			get
			{
				return m_doNotChangePermissions;
			}
			set
			{
				m_doNotChangePermissions = value;
			}
		}

		public bool KeepExistingPemissionsOnCloudCopy
		{
			get
			{
				return m_keepExistingPemissionsOnCloudCopy;
			}
			set
			{
				m_keepExistingPemissionsOnCloudCopy = value;
			}
		}

		public PermissionsInheritance PermissionsInheritance
		{
			get
			{
				return m_permissionsInheritance;
			}
			set
			{
				m_permissionsInheritance = value;
			}
		}

		public int CommandCompletedCountThreshold
		{
			get
			{
				return m_commandCompletedCountThreshold;
			}
			set
			{
				m_commandCompletedCountThreshold = value;
			}
		}

		public int CommandCompletedMBytesThreshold
		{
			get
			{
				return m_commandCompletedMBytesThreshold;
			}
			set
			{
				m_commandCompletedMBytesThreshold = value;
			}
		}

		public bool AllowCountThreshold
		{
			get
			{
				return m_allowCountThreshold;
			}
			set
			{
				m_allowCountThreshold = value;
			}
		}

		public bool AllowBytesThreshold
		{
			get
			{
				return m_allowBytesThreshold;
			}
			set
			{
				m_allowBytesThreshold = value;
			}
		}

		public int UploadLimitGb
		{
			get
			{
				return m_uploadLimitGB;
			}
			set
			{
				m_uploadLimitGB = value;
			}
		}

		public bool KeepExistingHeaders
		{
			get
			{
				return m_keepExistingHeaders;
			}
			set
			{
				m_keepExistingHeaders = value;
			}
		}

		/// <summary>
		/// Logs a resource message, then copies all twelve properties one by one into the live
		/// options object, with no validation or conversion. Every line reads the target through
		/// ConsoleOptionsManager.Instance, so the values go to whichever manager instance is
		/// current when the method is called.
		/// </summary>
		public void ApplyOptions()
		{
			ErrorLogger.structuredLog(Properties.Resources.strLogApplyCopyMoveSettings);
			ConsoleOptionsManager.Instance.ExplorerOptions.CopyMoveOptions.ForceSharing = ForceSharing;
			ConsoleOptionsManager.Instance.ExplorerOptions.CopyMoveOptions.CopyMoveViaLocalPcOnAccessDenied = CopyMoveViaLocalPcOnAccessDenied;
			ConsoleOptionsManager.Instance.ExplorerOptions.CopyMoveOptions.OverwriteAction = OverwriteAction;
			ConsoleOptionsManager.Instance.ExplorerOptions.CopyMoveOptions.PermissionsInheritance = PermissionsInheritance;
			ConsoleOptionsManager.Instance.ExplorerOptions.CopyMoveOptions.DoNotChangePermissionsForExisting = DoNotChangePermissionsForExisting;
			ConsoleOptionsManager.Instance.ExplorerOptions.CopyMoveOptions.CommandCompletedCountThreshold = CommandCompletedCountThreshold;
			ConsoleOptionsManager.Instance.ExplorerOptions.CopyMoveOptions.CommandCompletedMBytesThreshold = CommandCompletedMBytesThreshold;
			ConsoleOptionsManager.Instance.ExplorerOptions.CopyMoveOptions.AllowBytesThreshold = AllowBytesThreshold;
			ConsoleOptionsManager.Instance.ExplorerOptions.CopyMoveOptions.AllowCountThreshold = AllowCountThreshold;
			ConsoleOptionsManager.Instance.ExplorerOptions.CopyMoveOptions.UploadLimitGB = UploadLimitGb;
			ConsoleOptionsManager.Instance.ExplorerOptions.CopyMoveOptions.KeepExistingHeaders = KeepExistingHeaders;
			ConsoleOptionsManager.Instance.ExplorerOptions.CopyMoveOptions.KeepExistingPemissionsOnCloudCopy = KeepExistingPemissionsOnCloudCopy;
		}
	}
}

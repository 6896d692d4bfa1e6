using TorbeRo.Base.Options;

namespace TorbeRo.Client.Options
{
	/// <summary>
	/// The explorer's settings that the clients run with; the explorer copies them in when it
	/// applies its options.
	/// </summary>
	public partial class ExplorerOptions
	{
		public void SetAdvancedOptions(AdvancedOptions value)
		{
			m_advancedOptions = value;
		}
	}

	public partial class ExplorerGeneralOptions
	{
		public int PreReadBufferSizeKb { get; set; } = 65536;

		public int RetryAttempts { get; set; }

		public int TimeBetweenRetryAttempts { get; set; }

		public bool UseMD5 { get; set; }

		public bool ShowDeletedVersions { get; set; }

		public bool MarkDeletedFoldersWithGray { get; set; }

		public bool UseCustomTransferBufferSize { get; set; }

		public int CustomTransferBufferSize { get; set; }

		public bool HideHiddenFilesAndFoldersInExplorer { get; set; }
	}

	public partial class ExplorerCopyMoveOptions
	{
		public PermissionsInheritance PermissionsInheritance
		{
			get { return m_permissionsInheritance; }
			set { m_permissionsInheritance = value; }
		}

		public bool ForceSharing { get; set; }

		public bool CopyMoveViaLocalPcOnAccessDenied { get; set; }

		public OverwriteAction OverwriteAction { get; set; }

		public bool DoNotChangePermissionsForExisting { get; set; }

		public int CommandCompletedCountThreshold { get; set; }

		public int CommandCompletedMBytesThreshold { get; set; }

		public bool AllowBytesThreshold { get; set; }

		public bool AllowCountThreshold { get; set; }

		public int UploadLimitGB { get; set; }

		public bool KeepExistingHeaders { get; set; }

		public bool KeepExistingPemissionsOnCloudCopy { get; set; }
	}
}

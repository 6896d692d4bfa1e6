using System;

namespace TorbeRo.Client.Log
{
	/// <summary>
	/// Where the loading of an access log stands.
	/// </summary>
	public enum LogState
	{
		PreparingToListingFiles,
		FileLoading,
		ScanningForLogs,
		ListingFiles,
		WaitingForRequest,
		DownloadCompleted,
		OperationFailed
	}

	/// <summary>
	/// A step of the loading of an access log: its state and how many of how many items (records
	/// from the database, or log files) it has done.
	/// </summary>
	public class LogProgress : EventArgs
	{
		public LogProgress(int loadedCount, int totalCount, LogState currentStatus)
		{
			LoadedCount = loadedCount;
			TotalCount = totalCount;
			CurrentStatus = currentStatus;
		}

		public int LoadedCount { get; private set; }

		public int TotalCount { get; private set; }

		public LogState CurrentStatus { get; private set; }
	}
}

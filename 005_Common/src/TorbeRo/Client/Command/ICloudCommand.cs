using System;
using TorbeRo.Client.IO;

namespace TorbeRo.Client.Command
{
	/// <summary>
	/// A command the dispatcher queues and the job runner runs.
	/// </summary>
	public interface ICloudCommand
	{
		CommandType CommandType { get; }

		StorageItem Source { get; }

		IStorageFolder Destination { get; }

		/// <summary>
		/// True when the command reports the bytes it moves through Progress.
		/// </summary>
		bool SupportInProgress { get; }

		/// <summary>
		/// Why the last run failed, with the cause inside; null after a run that succeeded.
		/// </summary>
		ApplicationException LastError { get; }

		event EventHandler<FileProgressArgs> Progress;

		/// <summary>
		/// Raised when the target exists and the options say to ask the user.
		/// </summary>
		event EventHandler<OverwriteRequest> UserInputRequested;

		void Run();

		void Cancel();
	}

	/// <summary>
	/// Bytes moved since the last report, and how much of the command is done.
	/// </summary>
	public class FileProgressArgs : EventArgs
	{
		public FileProgressArgs(long value, int percentage)
		{
			Value = value;
			Percentage = percentage;
		}

		public long Value { get; private set; }

		public int Percentage { get; private set; }
	}

	public enum UserResponse
	{
		Skip,
		SkipAll,
		Overwrite,
		OverwriteAll
	}

	/// <summary>
	/// Asks whether an existing target is overwritten; the answer is set with A.
	/// </summary>
	public class OverwriteRequest : EventArgs
	{
		public OverwriteRequest(StorageItem target)
		{
			Target = target;
		}

		public StorageItem Target { get; private set; }

		public UserResponse Response { get; private set; }

		public void SetResponse(UserResponse response)
		{
			Response = response;
		}
	}
}

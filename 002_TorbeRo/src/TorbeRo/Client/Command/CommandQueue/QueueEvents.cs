using System;
using TorbeRo.Shared.CommandConsole;

namespace TorbeRo.Client.Command.CommandQueue
{
	/// <summary>
	/// Where a queued command is.
	/// </summary>
	public enum QueueItemStatus
	{
		Queued,
		Completed,
		Failed
	}

	public delegate void CommandStatusHandler(object sender, QueueItemChangedEventArgs e);

	/// <summary>
	/// A queued command whose status changed.
	/// </summary>
	public class QueueItemChangedEventArgs : EventArgs
	{
		private readonly IQueueItem m_item;

		public QueueItemChangedEventArgs(IQueueItem item)
		{
			m_item = item;
		}

		public IQueueItem GetItem()
		{
			return m_item;
		}
	}

	/// <summary>
	/// A queued command that has run: completed, or failed with its error.
	/// </summary>
	public class CommandCompletedEventArgs : EventArgs
	{
		private readonly IQueueItem m_item;

		public CommandCompletedEventArgs(IQueueItem item)
		{
			m_item = item;
		}

		public IQueueItem GetItem()
		{
			return m_item;
		}

		public string GetResult()
		{
			Exception error = m_item.GetCommand().LastError;
			return error == null ? m_item.GetStatus().ToString() : m_item.GetStatus() + ": " + error.Message;
		}
	}
}

using System;
using System.Collections.Generic;
using TorbeRo.Client.Command.CommandQueue;
using TorbeRo.Shared.CommandConsole;

namespace TorbeRo.Client.Command
{
	/// <summary>
	/// One queue of the dispatcher: the commands added together, in their order.
	/// </summary>
	public class AclOptions2
	{
		private readonly List<IQueueItem> m_items = new List<IQueueItem>();
		private EventHandler<CommandCompletedEventArgs> m_completed;
		private CommandStatusHandler m_statusChanged;
		private bool m_done;

		public AclOptions2(IEnumerable<ICloudCommand> commands)
		{
			foreach (ICloudCommand command in commands)
				m_items.Add(new QueueItem(command));
		}

		public List<ICloudCommand> GetCommands()
		{
			lock (m_items)
				return m_items.ConvertAll(item => item.GetCommand());
		}

		/// <summary>
		/// Runs the queue's commands on a job runner and takes the queue off the dispatcher when
		/// they are done.
		/// </summary>
		public void RunInBackground(CommandDispatcher dispatcher)
		{
			var runner = new JobRunner();
			runner.SpeedCounter = new SpeedCounter(0);
			runner.WorkCompleted += (sender, e) =>
			{
				dispatcher.Remove(this);
				Complete();
			};
			runner.Start(GetCommands());
		}

		/// <summary>
		/// Told once of each command when the queue has run; at once when it has run already.
		/// </summary>
		public void AddCompleted(EventHandler<CommandCompletedEventArgs> handler)
		{
			lock (m_items)
			{
				if (!m_done)
				{
					m_completed += handler;
					return;
				}
			}
			foreach (IQueueItem item in GetAllCommandItems())
				handler(this, new CommandCompletedEventArgs(item));
		}

		public void AddStatusChanged(CommandStatusHandler handler)
		{
			lock (m_items)
				m_statusChanged += handler;
		}

		/// <summary>
		/// Each command is completed or failed as its error says; the handlers are told.
		/// </summary>
		private void Complete()
		{
			EventHandler<CommandCompletedEventArgs> completed;
			CommandStatusHandler statusChanged;
			lock (m_items)
			{
				m_done = true;
				completed = m_completed;
				statusChanged = m_statusChanged;
				m_completed = null;
			}
			foreach (IQueueItem item in GetAllCommandItems())
			{
				((QueueItem)item).Ran = true;
				if (statusChanged != null)
					statusChanged(this, new QueueItemChangedEventArgs(item));
				if (completed != null)
					completed(this, new CommandCompletedEventArgs(item));
			}
		}

		public List<IQueueItem> GetAllCommandItems()
		{
			lock (m_items)
				return new List<IQueueItem>(m_items);
		}

		private class QueueItem : IQueueItem
		{
			private readonly ICloudCommand m_command;

			public QueueItem(ICloudCommand command)
			{
				m_command = command;
			}

			public ICloudCommand GetCommand()
			{
				return m_command;
			}

			public bool Ran { get; set; }

			/// <summary>
			/// Queued until the command has run; then completed, or failed when it left an error.
			/// </summary>
			public QueueItemStatus GetStatus()
			{
				if (!Ran)
					return QueueItemStatus.Queued;
				return m_command.LastError == null ? QueueItemStatus.Completed : QueueItemStatus.Failed;
			}
		}
	}
}

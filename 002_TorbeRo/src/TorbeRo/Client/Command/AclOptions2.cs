using System.Collections.Generic;
using TorbeRo.Shared.CommandConsole;

namespace TorbeRo.Client.Command
{
	/// <summary>
	/// One queue of the dispatcher: the commands added together, in their order.
	/// </summary>
	public class AclOptions2
	{
		private readonly List<IQueueItem> m_items = new List<IQueueItem>();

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
			runner.WorkCompleted += (sender, e) => dispatcher.Remove(this);
			runner.Start(GetCommands());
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
		}
	}
}

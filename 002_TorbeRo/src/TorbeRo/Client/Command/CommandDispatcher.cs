using System.Collections.Generic;

namespace TorbeRo.Client.Command
{
	/// <summary>
	/// Holds the command queues of the explorer.
	/// </summary>
	public class CommandDispatcher
	{
		private static readonly CommandDispatcher s_instance = new CommandDispatcher();
		private readonly List<AclOptions2> m_queues = new List<AclOptions2>();

		public static CommandDispatcher GetInstance()
		{
			return s_instance;
		}

		public List<AclOptions2> GetCommandQueues()
		{
			lock (m_queues)
				return new List<AclOptions2>(m_queues);
		}

		/// <summary>
		/// Queues count commands from index on as one new queue.
		/// </summary>
		public void AddItem(List<ICloudCommand> commands, int index, int count)
		{
			AclOptions2 queue = new AclOptions2(commands.GetRange(index, count));
			lock (m_queues)
				m_queues.Add(queue);
		}
	}
}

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
		/// Makes the request's commands with the handler and queues them as one new queue. Without
		/// a progress window to run them, they run in the background at once and the queue is
		/// removed when they are done.
		/// </summary>
		public AclOptions2 Enqueue(CommandHandler handler, CommandRequest request, bool showProgress)
		{
			var queue = new AclOptions2(handler.Create(request));
			lock (m_queues)
				m_queues.Add(queue);
			if (!showProgress)
				queue.RunInBackground(this);
			return queue;
		}

		public void Remove(AclOptions2 queue)
		{
			lock (m_queues)
				m_queues.Remove(queue);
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

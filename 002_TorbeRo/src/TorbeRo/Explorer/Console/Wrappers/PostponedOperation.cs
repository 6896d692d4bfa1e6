using System;
using System.Threading;
using TorbeRo.Explorer.Console.Properties;

namespace TorbeRo.Explorer.Console.Wrappers
{
	/// <summary>
	/// A value that takes long to read (a folder's size), read once on the thread pool; Result
	/// says that it is being read until then, or why it could not be.
	/// </summary>
	public class PostponedOperation
	{
		public enum OperationStatus
		{
			Created,
			Running,
			Completed
		}

		private readonly Fn<string> m_operation;

		public PostponedOperation(Fn<string> operation)
		{
			m_operation = operation;
			Status = OperationStatus.Created;
			Result = Resources.strRetrievingData;
		}

		public OperationStatus Status { get; private set; }

		public string Result { get; private set; }

		public event EventHandler Complete;

		public void Start()
		{
			Status = OperationStatus.Running;
			ThreadPool.QueueUserWorkItem(delegate
			{
				try
				{
					Result = m_operation();
				}
				catch (Exception ex)
				{
					Result = ex.Message;
				}
				Status = OperationStatus.Completed;
				if (Complete != null)
					Complete(this, EventArgs.Empty);
			});
		}
	}
}

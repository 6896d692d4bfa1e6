namespace TorbeRo.Base
{
	/// <summary>
	/// How one request behaves: whether it may correct the clock skew and resend once when the
	/// service refuses it for a skewed clock.
	/// </summary>
	public interface IClientConfig
	{
		bool ShouldSyncClock();

		void DisableClockSync();
	}

	/// <summary>
	/// A request's settings from the options: clock correction on, and how many times it may run.
	/// </summary>
	public class ClientConfig : IClientConfig
	{
		private bool m_syncClock;
		private readonly int m_syncClockRetries;

		public ClientConfig(bool syncClock, int syncClockRetries)
		{
			m_syncClock = syncClock;
			m_syncClockRetries = syncClockRetries;
		}

		public bool ShouldSyncClock()
		{
			return m_syncClock && m_syncClockRetries > 0;
		}

		public void DisableClockSync()
		{
			m_syncClock = false;
		}
	}
}

namespace TorbeRo.Client.IO
{
	/// <summary>
	/// A transfer speed limit: off, or at most MaxBytesPerSecond.
	/// </summary>
	public class Throttle
	{
		private static readonly Throttle s_upload = new Throttle();
		private static readonly Throttle s_download = new Throttle();

		public static Throttle Upload
		{
			get { return s_upload; }
		}

		public static Throttle Download
		{
			get { return s_download; }
		}

		public bool Enabled { get; set; }

		public long MaxBytesPerSecond { get; set; }
	}

	/// <summary>
	/// The shared connections of the storage clients, with the limit for all their traffic.
	/// </summary>
	public class ConnectionPool
	{
		private static readonly ConnectionPool s_generalPurpose = new ConnectionPool();
		private readonly Throttle m_throttle = new Throttle();

		public static ConnectionPool GeneralPurpose
		{
			get { return s_generalPurpose; }
		}

		public Throttle Throttle
		{
			get { return m_throttle; }
		}
	}
}

using TorbeRo.Client.IO;

namespace TorbeRo.Client.Client.Sun
{
	/// <summary>
	/// The shared connections of the Sun storage client, with the limit for all their traffic.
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

namespace TorbeRo.Client.Options
{
	/// <summary>
	/// The process-wide settings: network (proxy) settings and the options the clients run with.
	/// </summary>
	public partial class AppConfig
	{
		private static readonly AppConfig s_instance = new AppConfig();

		private readonly NetworkSettings m_networkSettings = new NetworkSettings();
		private readonly ExplorerOptions m_currentOptions = new ExplorerOptions();

		public static AppConfig GetInstance()
		{
			return s_instance;
		}

		public static AppConfig Current
		{
			get { return s_instance; }
		}

		public NetworkSettings GetNetworkSettings()
		{
			return m_networkSettings;
		}

		public ExplorerOptions CurrentOptions
		{
			get { return m_currentOptions; }
		}
	}

	public partial class NetworkSettings
	{
		private readonly ProxySettingsWriter m_proxy = new ProxySettingsWriter();

		public ProxySettingsWriter Proxy
		{
			get { return m_proxy; }
		}
	}
}

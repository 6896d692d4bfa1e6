using TorbeRo.Client.Options;

namespace TorbeRo.Explorer.Console.Options
{
	/// <summary>
	/// Gives the explorer the options the storage clients run with.
	/// </summary>
	public class ConsoleOptionsManager
	{
		private static readonly ConsoleOptionsManager s_instance = new ConsoleOptionsManager();

		public static ConsoleOptionsManager Instance
		{
			get { return s_instance; }
		}

		public ExplorerOptions ExplorerOptions
		{
			get { return AppConfig.GetInstance().CurrentOptions; }
		}
	}
}

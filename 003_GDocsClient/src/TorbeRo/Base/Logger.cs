using log4net;

namespace TorbeRo.Base
{
	/// <summary>
	/// The client library's log, written through log4net under this class's name.
	/// </summary>
	internal static class Logger
	{
		private static readonly ILog s_log = LogManager.GetLogger(typeof(Logger));

		public static void Debug(string format, params object[] args)
		{
			s_log.DebugFormat(format, args);
		}

		public static void Error(string message)
		{
			s_log.Error(message);
		}
	}
}

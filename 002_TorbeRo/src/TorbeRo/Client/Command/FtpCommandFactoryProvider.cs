using TorbeRo.Base;
using TorbeRo.Client.Options;

namespace TorbeRo.Client.Command
{
	/// <summary>
	/// Gives FTP accounts their account object and their command factory.
	/// </summary>
	public class FtpCommandFactoryProvider
	{
		private static FtpCommandFactoryProvider s_instance;

		public static FtpCommandFactoryProvider GetInstance()
		{
			if (s_instance == null)
				s_instance = new FtpCommandFactoryProvider();
			return s_instance;
		}

		/// <summary>
		/// An FTP server is a remote file system, so its items take the file-system factory.
		/// </summary>
		public CommandHandler Create(FtpSettings settings)
		{
			return new FileSystemCommandFactory();
		}

		public CloudAccount GetProvider(FtpSettings settings)
		{
			return new FtpProvider(settings);
		}
	}
}

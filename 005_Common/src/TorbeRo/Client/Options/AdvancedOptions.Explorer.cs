using System.Xml.Serialization;

namespace TorbeRo.Client.Options
{
	/// <summary>
	/// The explorer's side of the transfer options: the one instance the clients run with, and the
	/// settings the explorer's options pages edit.
	/// </summary>
	public partial class AdvancedOptions
	{
		/// <summary>
		/// The options of AppConfig.Current, so what the settings file loads is what the clients use.
		/// </summary>
		public static AdvancedOptions Instance
		{
			get { return AppConfig.GetInstance().CurrentOptions.AdvancedOptions; }
		}

		public static void SetInstance(AdvancedOptions value)
		{
			AppConfig.GetInstance().CurrentOptions.SetAdvancedOptions(value);
		}

		[XmlIgnore]
		public string EncryptionPassword
		{
			get { return EncryptionSettings.Password; }
			set { EncryptionSettings.Password = value; }
		}

		/// <summary>
		/// The password tried on encrypted files whose own settings carry none; set at load time.
		/// </summary>
		[XmlIgnore]
		public string DecryptionPassword { get; set; }

		public bool UseServerSideEncryption { get; set; }

		public bool FixETagAfterMultipartUpload { get; set; }

		public bool UseParallelUpload { get; set; }

		public bool LogRequestCountersOnExit { get; set; }

		/// <summary>
		/// How many threads run commands at once, over all running queues.
		/// </summary>
		public int ThreadCount { get; set; } = 4;
	}
}

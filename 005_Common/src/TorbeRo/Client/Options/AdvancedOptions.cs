using System;
using TorbeRo.Base.Encryption;

namespace TorbeRo.Client.Options
{
	/// <summary>
	/// Transfer options: chunking, compression and encryption of stored files.
	/// </summary>
	[Serializable]
	public partial class AdvancedOptions
	{
		private EncryptionSettings m_encryptionSettings = new EncryptionSettings();

		public bool UseChunks { get; set; }

		public bool UseCompression { get; set; }

		public bool ChunkTransparency { get; set; }

		public long ChunkSizeKB { get; set; }

		public EncryptionSettings EncryptionSettings
		{
			get { return m_encryptionSettings; }
			set { m_encryptionSettings = value; }
		}
	}
}

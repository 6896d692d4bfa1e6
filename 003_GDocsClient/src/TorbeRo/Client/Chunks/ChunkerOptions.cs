using TorbeRo.Base.Encryption;

namespace TorbeRo.Client.Chunks
{
	/// <summary>
	/// How a chunker treats the data it cuts.
	/// </summary>
	public class ChunkerOptions
	{
	}

	/// <summary>
	/// How the data of an upload was prepared: compressed or not, and the encryption with its IV.
	/// </summary>
	public class UploadOptions : ChunkerOptions
	{
		public UploadOptions(bool useCompression, EncryptionSettings encryption, byte[] encryptionIV)
		{
			UseCompression = useCompression;
			Encryption = encryption;
			EncryptionIV = encryptionIV;
		}

		public bool UseCompression { get; private set; }

		public EncryptionSettings Encryption { get; private set; }

		public byte[] EncryptionIV { get; private set; }
	}
}

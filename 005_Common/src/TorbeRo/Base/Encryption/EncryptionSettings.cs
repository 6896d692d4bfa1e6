using System;

namespace TorbeRo.Base.Encryption
{
	public enum EncryptionAlgorithm
	{
		None,
		Aes,
		Arc4,
		Des,
		TripleDes
	}

	/// <summary>
	/// Whether stored files are encrypted, and with which algorithm, key size and password.
	/// </summary>
	[Serializable]
	public partial class EncryptionSettings
	{
		public EncryptionSettings()
		{
		}

		public EncryptionSettings(bool useEncryption, string password, EncryptionAlgorithm algorithm, int keySize)
		{
			UseEncryption = useEncryption;
			Password = password;
			Algorithm = algorithm;
			KeySize = keySize;
		}

		public bool UseEncryption { get; set; }

		public string Password { get; set; }

		public EncryptionAlgorithm Algorithm { get; set; }

		public int KeySize { get; set; }
	}
}

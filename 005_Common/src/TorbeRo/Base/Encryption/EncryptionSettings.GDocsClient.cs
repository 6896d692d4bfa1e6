namespace TorbeRo.Base.Encryption
{
	public partial class EncryptionSettings
	{
		/// <summary>
		/// True when the settings are given and say to encrypt with an algorithm.
		/// </summary>
		public static bool IsEncryptionUsed(EncryptionSettings settings)
		{
			return settings != null && settings.UseEncryption && settings.Algorithm != EncryptionAlgorithm.None;
		}
	}
}

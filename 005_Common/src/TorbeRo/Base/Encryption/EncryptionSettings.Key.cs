namespace TorbeRo.Base.Encryption
{
	/// <summary>
	/// The key the settings encrypt with, derived from the password at the key size.
	/// </summary>
	public partial class EncryptionSettings
	{
		public byte[] Key
		{
			get { return KeyDeriver.DeriveKey(Password, KeySize); }
		}
	}
}

using System;

namespace TorbeRo.Base.Options
{
	/// <summary>
	/// Options the storage clients share: memory use, and the stored-settings service account with
	/// the password its settings are encrypted with.
	/// </summary>
	public class GeneralOptions
	{
		private static readonly GeneralOptions s_instance = new GeneralOptions();

		public static GeneralOptions Instance
		{
			get { return s_instance; }
		}

		public int MemoryManagerUseAvailMemPercent { get; set; }

		public string CBLEMail { get; set; }

		public string MIVEVOPassword { get; set; }

		public string MIVEVOSettingsEncryptionPassword { get; set; }

		/// <summary>
		/// Raised when the settings-encryption password is needed but not known yet.
		/// </summary>
		public event EventHandler MIVEVOSettingsEncryptionPasswordRequested;

		/// <summary>
		/// The settings-encryption password; asks the handlers for it first when none is set.
		/// </summary>
		public string GetMIVEVOSettingsEncryptionPassword()
		{
			if (string.IsNullOrEmpty(MIVEVOSettingsEncryptionPassword) && MIVEVOSettingsEncryptionPasswordRequested != null)
			{
				MIVEVOSettingsEncryptionPasswordRequested(this, EventArgs.Empty);
			}
			return MIVEVOSettingsEncryptionPassword;
		}
	}
}

using System.Collections.Generic;

namespace TorbeRo.Client.Options
{
	/// <summary>
	/// What the Walrus client keeps of an account: the buckets other accounts shared with it, the
	/// account's own user ID once looked up, and whether the service said it is not signed up.
	/// </summary>
	public partial class WalrusSettings
	{
		public List<string> SharedToMe { get; set; } = new List<string>();

		public string UserID { get; set; }

		public bool NotSignedUp { get; set; }

		/// <summary>
		/// True when the other account signs in with the same service and key.
		/// </summary>
		public bool CompareWalrusCredential(WalrusSettings other)
		{
			return other != null && other.ServicePoint == ServicePoint && other.AWSKey == AWSKey;
		}
	}
}

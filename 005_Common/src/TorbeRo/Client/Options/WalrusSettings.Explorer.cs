using TorbeRo.Base;

namespace TorbeRo.Client.Options
{
	/// <summary>
	/// The kind of storage of a Walrus account.
	/// </summary>
	public partial class WalrusSettings
	{
		public WalrusSettings()
		{
			CloudType = CloudType.Walrus;
		}
	}
}

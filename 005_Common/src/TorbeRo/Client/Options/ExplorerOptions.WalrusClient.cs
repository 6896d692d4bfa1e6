namespace TorbeRo.Client.Options
{
	/// <summary>
	/// Whether a client corrects its clock from the service's time when a request is refused for a
	/// skewed clock, and how many times one request may do so.
	/// </summary>
	public partial class ExplorerGeneralOptions
	{
		public bool SyncClock { get; set; } = true;

		public int SyncClockRetries { get; set; } = 1;
	}
}

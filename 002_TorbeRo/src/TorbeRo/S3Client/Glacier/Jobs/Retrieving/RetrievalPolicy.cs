using Amazon;

namespace TorbeRo.S3Client.Glacier.Jobs.Retrieving
{
	/// <summary>
	/// One region of an account, whose data retrieval policy is read and set on its own.
	/// </summary>
	public class RetrievalPolicy
	{
		public RetrievalPolicy(RegionEndpoint region)
		{
			Region = region;
		}

		public RegionEndpoint Region { get; private set; }

		/// <summary>
		/// The name the region list shows.
		/// </summary>
		public string GetDisplayName()
		{
			return Region.DisplayName;
		}
	}
}

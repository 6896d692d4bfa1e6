using System.Collections.Generic;

namespace TorbeRo.S3Client.Glacier.Jobs.Retrieving
{
	/// <summary>
	/// An account whose regions each keep a data retrieval policy: its regions (GetRegions, each
	/// with the name the region list shows) and the service that reads and sets a region's policy
	/// (GetPolicyService).
	/// </summary>
	public interface RetrievalStrategy
	{
		Dictionary<RetrievalPolicy, RetrievalPolicy> GetRegions();

		RetrievalPolicyService GetPolicyService();
	}
}

using System;
using System.Collections.Generic;
using System.Linq;

namespace TorbeRo.S3Client.Glacier.Jobs.Retrieving
{
	/// <summary>
	/// Reads and sets the data retrieval policy of an account's region (GET and PUT
	/// /-/policies/data-retrieval, JSON {"Policy": {"Rules": [{"Strategy", "BytesPerHour"}]}}).
	/// </summary>
	public class RetrievalPolicyService
	{
		private readonly GlacierProvider m_account;

		public RetrievalPolicyService(GlacierProvider account)
		{
			m_account = account;
		}

		/// <summary>
		/// The region's policy, one request a rule.
		/// </summary>
		public RestoreRequestBatch GetPolicy(RetrievalPolicy region, AclOptions token)
		{
			var batch = new RestoreRequestBatch();
			var policy = (Dictionary<string, object>)m_account.PolicyJson("GET", region, null)["Policy"];
			foreach (Dictionary<string, object> rule in (object[])policy["Rules"])
			{
				var request = new RestoreRequest();
				request.SetStrategy((GlacierRetrievalStrategy)Enum.Parse(typeof(GlacierRetrievalStrategy), (string)rule["Strategy"]));
				if (rule.ContainsKey("BytesPerHour"))
					request.SetBytesPerHour(Convert.ToInt64(rule["BytesPerHour"]));
				batch.GetRequests().Add(request);
			}
			return batch;
		}

		/// <summary>
		/// Sets the region's policy to the batch's rules; the rate goes only with BytesPerHour.
		/// </summary>
		public void SetPolicy(RetrievalPolicy region, RestoreRequestBatch batch, AclOptions token)
		{
			object[] rules = batch.GetRequests().Select(request => request.GetStrategy() == GlacierRetrievalStrategy.BytesPerHour
				? new Dictionary<string, object> { { "Strategy", request.GetStrategy().ToString() }, { "BytesPerHour", request.GetBytesPerHour() } }
				: new Dictionary<string, object> { { "Strategy", request.GetStrategy().ToString() } }).ToArray<object>();
			m_account.PolicyJson("PUT", region, new Dictionary<string, object> { { "Policy", new Dictionary<string, object> { { "Rules", rules } } } });
		}
	}
}

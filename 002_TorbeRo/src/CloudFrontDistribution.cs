using System.Collections.Generic;
using TorbeRo.Client.Log;
using TorbeRo.WalrusClient.Walrus;

/// <summary>
/// The access log of a CloudFront distribution, in the log bucket its logging names; a line is
/// read with the columns its file's "#Fields:" line names.
/// </summary>
// ReSharper disable once CheckNamespace
public abstract class CloudFrontDistribution : DistributionSource
{
	protected CloudFrontDistribution(CloudSession session, string bucketName)
		: base(session, bucketName)
	{
	}

	protected override BaseLogRecord ParseRecord(string line, string fields)
	{
		var columns = new List<DistributionLogFieldType>();
		foreach (string field in (fields ?? string.Empty).Split(new[] { ' ', '\t' }, System.StringSplitOptions.RemoveEmptyEntries))
		{
			switch (field)
			{
				case "date": columns.Add(DistributionLogFieldType.Date); break;
				case "time": columns.Add(DistributionLogFieldType.Time); break;
				case "x-edge-location": columns.Add(DistributionLogFieldType.XEdgeLocation); break;
				case "sc-bytes": columns.Add(DistributionLogFieldType.ScBytes); break;
				case "c-ip": columns.Add(DistributionLogFieldType.CIP); break;
				case "cs-method": columns.Add(DistributionLogFieldType.CsMethod); break;
				case "cs(Host)": columns.Add(DistributionLogFieldType.CsHost); break;
				case "cs-uri-stem": columns.Add(DistributionLogFieldType.CsUriStem); break;
				case "sc-status": columns.Add(DistributionLogFieldType.ScSattus); break;
				case "cs(Referer)": columns.Add(DistributionLogFieldType.CsReferer); break;
				case "cs(User-Agent)": columns.Add(DistributionLogFieldType.CsUserAgent); break;
				default: columns.Add(DistributionLogFieldType.Unknown); break;
			}
		}
		return DistributionLogRecord.Parse(line, columns);
	}
}

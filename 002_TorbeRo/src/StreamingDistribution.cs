using System.Xml.Linq;
using TorbeRo.Client.Log;
using TorbeRo.S3Client.Log;

/// <summary>
/// A streaming (RTMP) distribution; its log lines are streaming records.
/// </summary>
// ReSharper disable once CheckNamespace
public class StreamingDistribution : Distribution2, IStreamingLogSource
{
	public StreamingDistribution(CloudSession session, XElement distribution, string etag)
		: base(session, distribution, etag)
	{
	}

	protected override BaseLogRecord ParseRecord(string line, string fields)
	{
		return StreamingDistributionLogRecord.Parse(line, (fields ?? string.Empty).Split(new[] { ' ', '\t' }, System.StringSplitOptions.RemoveEmptyEntries));
	}
}

/// <summary>
/// Names of the HTTP headers the requests set and the responses are read for.
/// </summary>
internal static class ResponseHeaders
{
	public const string ContentType = "Content-Type";
	public const string ContentLength = "Content-Length";
	public const string ContentRange = "Content-Range";
	public const string IfMatch = "If-Match";
	public const string Host = "Host";
	public const string ETag = "ETag";
	public const string Location = "Location";

	/// <summary>
	/// The range of bytes the service holds of an upload.
	/// </summary>
	public const string AmazonRange = "Range";
}

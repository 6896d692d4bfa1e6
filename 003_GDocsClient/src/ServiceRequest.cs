using System.IO;

internal enum HttpMethod
{
	GET,
	POST,
	PUT,
	DELETE
}

/// <summary>
/// One HTTP request as the request factories build it: the method, a path (absolute, or added to
/// the address it is sent to), the headers and an optional body.
/// </summary>
internal class ServiceRequest
{
	private readonly Stream m_body;

	private ServiceRequest(HttpMethod method, string path, UploadMetadata headers, Stream body, SyncContext sync, RetryStrategy strategy)
	{
		Method = method;
		Path = path;
		Headers = headers;
		m_body = body;
		Sync = sync;
		Strategy = strategy;
		BufferOutput = true;
	}

	public static ServiceRequest Create(HttpMethod method, string path, UploadMetadata headers, Stream body, SyncContext sync, RetryStrategy strategy)
	{
		return new ServiceRequest(method, path, headers, body, sync, strategy);
	}

	public HttpMethod Method { get; private set; }

	public string Path { get; private set; }

	public UploadMetadata Headers { get; private set; }

	/// <summary>
	/// Cancelling it stops the request before it is sent.
	/// </summary>
	public SyncContext Sync { get; private set; }

	public RetryStrategy Strategy { get; private set; }

	/// <summary>
	/// True to read the whole response before the call returns; false to leave its stream open for
	/// the caller.
	/// </summary>
	public bool BufferOutput { get; set; }

	/// <summary>
	/// The body, sent from where it stands; null for none.
	/// </summary>
	public Stream GetRequestStream()
	{
		return m_body;
	}
}

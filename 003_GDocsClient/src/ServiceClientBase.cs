using System;
using System.IO;
using System.Net;

/// <summary>
/// Sends the requests of a service client over HTTP. A request's path is added to the address it
/// is sent to, unless the path is itself an absolute address.
/// </summary>
internal class ServiceClientBase
{
	private readonly Uri m_rootUri;

	public ServiceClientBase(Uri rootUri)
	{
		m_rootUri = rootUri;
	}

	public Uri GetRootUri()
	{
		return m_rootUri;
	}

	/// <summary>
	/// The address the client was made for, where its uploads and feeds are.
	/// </summary>
	public Uri DocsUploadRoot
	{
		get { return m_rootUri; }
	}

	/// <summary>
	/// Sends the request, its headers carrying the authorization, and returns the response, also
	/// when the service answered with an error status.
	/// </summary>
	public IncompleteUploadStatus DoAuthorizedRequest(ServiceRequest request, Uri uri)
	{
		if (request.Sync != null && request.Sync.IsCancelled)
			throw new OperationCanceledException();

		string path = request.Path ?? string.Empty;
		bool absolute = path.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || path.StartsWith("https://", StringComparison.OrdinalIgnoreCase);
		var http = (HttpWebRequest)WebRequest.Create(absolute ? path : uri.AbsoluteUri + path);
		http.Method = request.Method.ToString();
		http.AllowAutoRedirect = false;
		http.ServicePoint.Expect100Continue = false;
		foreach (var header in request.Headers)
		{
			if (header.Key.Equals(ResponseHeaders.ContentType, StringComparison.OrdinalIgnoreCase))
				http.ContentType = header.Value;
			else if (header.Key.Equals(ResponseHeaders.ContentLength, StringComparison.OrdinalIgnoreCase))
				http.ContentLength = long.Parse(header.Value);
			else if (header.Key.Equals(ResponseHeaders.Host, StringComparison.OrdinalIgnoreCase))
				http.Host = header.Value;
			else
				http.Headers[header.Key] = header.Value;
		}

		Stream body = request.GetRequestStream();
		if (body != null)
		{
			if (http.ContentLength < 0 && body.CanSeek)
				http.ContentLength = body.Length - body.Position;
			http.AllowWriteStreamBuffering = http.ContentLength < 0;
			using (Stream requestStream = http.GetRequestStream())
				body.CopyTo(requestStream);
		}

		try
		{
			return new IncompleteUploadStatus((HttpWebResponse)http.GetResponse(), request.BufferOutput);
		}
		catch (WebException ex) when (ex.Response != null)
		{
			return new IncompleteUploadStatus((HttpWebResponse)ex.Response, true);
		}
	}
}

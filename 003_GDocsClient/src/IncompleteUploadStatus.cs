using System;
using System.IO;
using System.Net;
using System.Text;
using TorbeRo.Base.Exceptions;

/// <summary>
/// HTTP status codes the client tells apart; any other code keeps its number.
/// </summary>
internal enum ResponseStatus
{
	Created = 201,
	Forbidden = 403
}

/// <summary>
/// The service's response to a request: status, headers and body. A buffered body can be read
/// more than once; an unbuffered one is the open response stream, which its reader closes. The
/// body of an error response is always buffered.
/// </summary>
internal class IncompleteUploadStatus
{
	private readonly HttpStatusCode m_status;
	private readonly string m_statusDescription;
	private readonly byte[] m_content;
	private readonly Stream m_stream;

	public IncompleteUploadStatus(HttpWebResponse response, bool buffer)
	{
		m_status = response.StatusCode;
		m_statusDescription = response.StatusDescription;
		Headers = new UploadMetadata();
		foreach (string name in response.Headers.AllKeys)
			Headers.Set(name, response.Headers[name]);

		if (!buffer && (int)m_status < 400)
		{
			m_stream = response.GetResponseStream();
			return;
		}
		using (response)
		using (Stream stream = response.GetResponseStream())
		{
			var content = new MemoryStream();
			stream.CopyTo(content);
			m_content = content.ToArray();
		}
	}

	public UploadMetadata Headers { get; private set; }

	public ResponseStatus GetStatus()
	{
		return (ResponseStatus)m_status;
	}

	/// <summary>
	/// The body.
	/// </summary>
	public Stream GetBody()
	{
		return m_stream ?? new MemoryStream(m_content, false);
	}

	public string ReadContentAsString()
	{
		using (var reader = new StreamReader(GetBody(), Encoding.UTF8))
			return reader.ReadToEnd();
	}

	/// <summary>
	/// Null when the service did what was asked (2xx, and 308 for an upload it holds part of);
	/// otherwise the failure, with the body of the response.
	/// </summary>
	public Exception GetError()
	{
		if ((int)m_status < 400)
			return null;

		byte[] body = m_content;
		string message = string.Format("The service answered {0} {1}: {2}", (int)m_status, m_statusDescription, Encoding.UTF8.GetString(body));
		switch (m_status)
		{
			case HttpStatusCode.NotFound:
				return new Status404Exception(message, body);
			case HttpStatusCode.Gone:
				return new Status410Exception(message, body);
			default:
				return new ClientLibException(message, body);
		}
	}
}

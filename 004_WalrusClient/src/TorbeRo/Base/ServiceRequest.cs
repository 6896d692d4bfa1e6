using System.IO;

namespace TorbeRo.Base
{
	/// <summary>
	/// One request to the storage service: verb, resource (path and query under the endpoint),
	/// headers, body and progress. Details carry what the client signs the request with; a request
	/// without them carries its own signature (a presigned link or a signed form).
	/// </summary>
	public class ServiceRequest
	{
		private object m_details;
		private bool m_autoClose = true;

		private ServiceRequest()
		{
		}

		public string Method { get; private set; }

		public string Resource { get; private set; }

		public ChunkMetadata Headers { get; private set; }

		public Stream Body { get; private set; }

		public ProgressCallback Progress { get; private set; }

		public IClientConfig Config { get; private set; }

		public static ServiceRequest Create(string method, string resource, ChunkMetadata headers, Stream body, ProgressCallback progress, IClientConfig config)
		{
			return new ServiceRequest { Method = method, Resource = resource ?? string.Empty, Headers = headers ?? new ChunkMetadata(), Body = body, Progress = progress, Config = config };
		}

		public object Details()
		{
			return m_details;
		}

		public void SetDetails(object value)
		{
			m_details = value;
		}

		/// <summary>
		/// Whether the body is closed once it is sent.
		/// </summary>
		public bool AutoClose()
		{
			return m_autoClose;
		}

		public void SetAutoClose(bool value)
		{
			m_autoClose = value;
		}
	}

	/// <summary>
	/// A request that posts a body to the endpoint itself, as a signed form upload does.
	/// </summary>
	public static class StreamRequestFactory
	{
		public static ServiceRequest Create(string method, ChunkMetadata headers, Stream body, ProgressCallback progress)
		{
			return ServiceRequest.Create(method, null, headers, body, progress, null);
		}
	}

	/// <summary>
	/// A GET of a presigned link, given relative to the endpoint.
	/// </summary>
	public static class PresignedRequestFactory
	{
		public static ServiceRequest Create(string relativeUrl, ProgressCallback progress)
		{
			return ServiceRequest.Create(HttpMethods.Get, relativeUrl, null, null, progress, null);
		}
	}
}

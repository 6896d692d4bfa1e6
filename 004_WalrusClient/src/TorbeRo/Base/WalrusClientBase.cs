using System;
using System.IO;
using System.Net;

namespace TorbeRo.Base
{
	/// <summary>
	/// Sends storage requests over HTTP to an endpoint and hands back the answers, error statuses
	/// included; a subclass signs each request.
	/// </summary>
	public abstract class WalrusClientBase
	{
		private Uri m_endpoint;

		protected WalrusClientBase(Uri endpoint)
		{
			m_endpoint = endpoint;
		}

		public Uri Endpoint()
		{
			return m_endpoint;
		}

		public void SetEndpoint(Uri value)
		{
			m_endpoint = value;
		}

		public abstract void AuthorizeRequest(HttpWebRequest client, ServiceRequest request);

		public void Execute(ServiceRequest request, Action<WalrusResponse> callback)
		{
			Execute(request, Endpoint(), callback);
		}

		/// <summary>
		/// Sends the request to the resource under baseUri, signed when it carries details, and
		/// returns the answer, also handed to the callback when there is one. Redirects are returned,
		/// not followed. A request that gets no answer at all throws.
		/// </summary>
		public WalrusResponse Execute(ServiceRequest request, Uri baseUri, Action<WalrusResponse> callback)
		{
			var client = (HttpWebRequest)WebRequest.Create(new Uri(baseUri.AbsoluteUri + request.Resource));
			client.Method = request.Method;
			client.AllowAutoRedirect = false;
			foreach (var header in request.Headers)
			{
				if (header.Key.Equals(HeaderNames.Host, StringComparison.OrdinalIgnoreCase))
					client.Host = header.Value;
				else if (header.Key.Equals(HeaderNames.ContentType, StringComparison.OrdinalIgnoreCase))
					client.ContentType = header.Value;
				else if (header.Key.Equals(HeaderNames.FileSize, StringComparison.OrdinalIgnoreCase))
					client.ContentLength = long.Parse(header.Value);
				else
					client.Headers[header.Key] = header.Value;
			}
			if (request.Details() != null)
				AuthorizeRequest(client, request);

			Stream body = request.Body;
			if (body != null || request.Method == HttpMethods.Put)
			{
				if (body != null && !request.Headers.ContainsKey(HeaderNames.FileSize) && body.CanSeek)
					client.ContentLength = body.Length - body.Position;
				else if (body == null)
					client.ContentLength = 0;
				using (Stream upload = client.GetRequestStream())
				{
					if (body != null)
						ObjectTypeChecks.CopyStream(body, upload, 65536, request.Progress, null);
				}
				if (body != null && request.AutoClose())
					body.Dispose();
			}

			HttpWebResponse answer;
			try
			{
				answer = (HttpWebResponse)client.GetResponse();
			}
			catch (WebException ex) when (ex.Response != null)
			{
				answer = (HttpWebResponse)ex.Response;
			}
			var headers = new ChunkMetadata();
			foreach (string name in answer.Headers.AllKeys)
				headers[name] = answer.Headers[name];
			var response = new WalrusResponse(new HttpStatusCodes((int)answer.StatusCode, answer.StatusDescription), headers, answer.GetResponseStream());
			if (callback != null)
				callback(response);
			return response;
		}
	}
}

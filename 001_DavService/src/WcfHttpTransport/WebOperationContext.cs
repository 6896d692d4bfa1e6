using System;
using System.Net;
using System.ServiceModel;

namespace WcfHttpTransport
{
	/// <summary>
	/// The HTTP request being dispatched on this operation: its request, response and the base
	/// address of the service.
	/// </summary>
	public static class WebOperationContext
	{
		private static HttpRequestContext Current
		{
			get { return (HttpRequestContext)OperationContext.Current.RequestContext; }
		}

		public static HttpListenerRequest HttpRequest
		{
			get { return Current.HttpContext.Request; }
		}

		public static HttpListenerResponse HttpResponse
		{
			get { return Current.HttpContext.Response; }
		}

		public static Uri BaseUri
		{
			get { return Current.BaseUri; }
		}
	}
}

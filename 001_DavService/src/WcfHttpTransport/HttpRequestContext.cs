using System;
using System.Net;
using System.ServiceModel.Channels;

namespace WcfHttpTransport
{
	/// <summary>
	/// Ties one HTTP request and its response to the message the service is dispatched with. The
	/// handler writes the response itself; the reply only ends it.
	/// </summary>
	internal class HttpRequestContext : RequestContext
	{
		private readonly HttpListenerContext context;
		private readonly Message request;
		private readonly Uri baseUri;
		private Action<Message> replyCall;

		public HttpRequestContext(HttpListenerContext context, Message request, Uri baseUri)
		{
			this.context = context;
			this.request = request;
			this.baseUri = baseUri;
		}

		public HttpListenerContext HttpContext
		{
			get { return context; }
		}

		public Uri BaseUri
		{
			get { return baseUri; }
		}

		public override Message RequestMessage
		{
			get { return request; }
		}

		/// <summary>
		/// A fault (no operation for the verb, or a handler that threw) ends the response with 500
		/// unless the response went out already.
		/// </summary>
		public override void Reply(Message message)
		{
			try
			{
				if (message != null && message.IsFault)
					context.Response.StatusCode = 500;
				context.Response.Close();
			}
			catch (InvalidOperationException)
			{
				// The handler, or the listener itself (411 for a body without length), ended the
				// response already; it stands as sent.
			}
		}

		public override void Reply(Message message, TimeSpan timeout)
		{
			Reply(message);
		}

		public override IAsyncResult BeginReply(Message message, AsyncCallback callback, object state)
		{
			replyCall = Reply;
			return replyCall.BeginInvoke(message, callback, state);
		}

		public override IAsyncResult BeginReply(Message message, TimeSpan timeout, AsyncCallback callback, object state)
		{
			return BeginReply(message, callback, state);
		}

		public override void EndReply(IAsyncResult result)
		{
			replyCall.EndInvoke(result);
		}

		public override void Abort()
		{
			context.Response.Abort();
		}

		public override void Close()
		{
			context.Response.Close();
		}

		public override void Close(TimeSpan timeout)
		{
			Close();
		}
	}
}

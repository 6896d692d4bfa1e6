using System;
using System.Net;
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace WcfHttpTransport
{
	/// <summary>
	/// A reply channel for one HTTP request: the first receive hands it out, later ones find none.
	/// </summary>
	internal class HttpReplyChannel : ChannelBase, IReplyChannel
	{
		private readonly HttpChannelListener listener;
		private HttpListenerContext pending;
		private Func<TimeSpan, RequestContext> receiveCall;
		private Func<TimeSpan, bool> waitCall;
		private Action<TimeSpan> openCall;
		private Action<TimeSpan> closeCall;

		public HttpReplyChannel(HttpChannelListener listener, HttpListenerContext context)
			: base(listener)
		{
			this.listener = listener;
			pending = context;
		}

		public EndpointAddress LocalAddress
		{
			get { return new EndpointAddress(listener.Uri); }
		}

		/// <summary>
		/// The message has no body; its action is the HTTP verb and its target the endpoint, so the
		/// dispatcher picks the operation by verb. Handlers read the request itself.
		/// </summary>
		public RequestContext ReceiveRequest(TimeSpan timeout)
		{
			HttpListenerContext context = pending;
			pending = null;
			if (context == null)
				return null;
			Message message = Message.CreateMessage(listener.MessageVersion, context.Request.HttpMethod);
			message.Headers.To = listener.Uri;
			return new HttpRequestContext(context, message, listener.Uri);
		}

		public RequestContext ReceiveRequest()
		{
			return ReceiveRequest(DefaultReceiveTimeout);
		}

		public bool TryReceiveRequest(TimeSpan timeout, out RequestContext context)
		{
			context = ReceiveRequest(timeout);
			return true;
		}

		public bool WaitForRequest(TimeSpan timeout)
		{
			return pending != null;
		}

		public IAsyncResult BeginReceiveRequest(TimeSpan timeout, AsyncCallback callback, object state)
		{
			receiveCall = ReceiveRequest;
			return receiveCall.BeginInvoke(timeout, callback, state);
		}

		public IAsyncResult BeginReceiveRequest(AsyncCallback callback, object state)
		{
			return BeginReceiveRequest(DefaultReceiveTimeout, callback, state);
		}

		public RequestContext EndReceiveRequest(IAsyncResult result)
		{
			return receiveCall.EndInvoke(result);
		}

		public IAsyncResult BeginTryReceiveRequest(TimeSpan timeout, AsyncCallback callback, object state)
		{
			return BeginReceiveRequest(timeout, callback, state);
		}

		public bool EndTryReceiveRequest(IAsyncResult result, out RequestContext context)
		{
			context = EndReceiveRequest(result);
			return true;
		}

		public IAsyncResult BeginWaitForRequest(TimeSpan timeout, AsyncCallback callback, object state)
		{
			waitCall = WaitForRequest;
			return waitCall.BeginInvoke(timeout, callback, state);
		}

		public bool EndWaitForRequest(IAsyncResult result)
		{
			return waitCall.EndInvoke(result);
		}

		protected override void OnOpen(TimeSpan timeout)
		{
			// The request was accepted with the channel; opening has nothing left to do.
		}

		/// <summary>
		/// A request never received is answered with what its response holds so far.
		/// </summary>
		protected override void OnClose(TimeSpan timeout)
		{
			if (pending != null)
				pending.Response.Close();
			pending = null;
		}

		protected override void OnAbort()
		{
			if (pending != null)
				pending.Response.Abort();
			pending = null;
		}

		protected override IAsyncResult OnBeginOpen(TimeSpan timeout, AsyncCallback callback, object state)
		{
			openCall = OnOpen;
			return openCall.BeginInvoke(timeout, callback, state);
		}

		protected override void OnEndOpen(IAsyncResult result)
		{
			openCall.EndInvoke(result);
		}

		protected override IAsyncResult OnBeginClose(TimeSpan timeout, AsyncCallback callback, object state)
		{
			closeCall = OnClose;
			return closeCall.BeginInvoke(timeout, callback, state);
		}

		protected override void OnEndClose(IAsyncResult result)
		{
			closeCall.EndInvoke(result);
		}
	}
}

using System;
using System.Net;
using System.ServiceModel.Channels;

namespace WcfHttpTransport
{
	/// <summary>
	/// Listens with an HttpListener on the endpoint address. Each accepted channel carries one
	/// HTTP request; the dispatcher closes it after the reply and accepts the next one.
	/// </summary>
	internal class HttpChannelListener : ChannelListenerBase<IReplyChannel>
	{
		private readonly HttpListener listener = new HttpListener();
		private readonly Uri uri;
		private readonly MessageVersion messageVersion;
		private Func<TimeSpan, IReplyChannel> acceptCall;
		private Func<TimeSpan, bool> waitCall;
		private Action<TimeSpan> openCall;
		private Action<TimeSpan> closeCall;

		public HttpChannelListener(BindingContext context)
			: base(context.Binding)
		{
			uri = new Uri(context.ListenUriBaseAddress, context.ListenUriRelativeAddress);
			messageVersion = context.Binding.MessageVersion;
		}

		public override Uri Uri
		{
			get { return uri; }
		}

		public MessageVersion MessageVersion
		{
			get { return messageVersion; }
		}

		protected override void OnOpen(TimeSpan timeout)
		{
			string prefix = uri.AbsoluteUri;
			listener.Prefixes.Add(prefix.EndsWith("/") ? prefix : prefix + "/");
			listener.Start();
		}

		protected override void OnClose(TimeSpan timeout)
		{
			listener.Close();
		}

		protected override void OnAbort()
		{
			listener.Abort();
		}

		/// <summary>
		/// Waits for the next HTTP request; null once the listener is closed.
		/// </summary>
		protected override IReplyChannel OnAcceptChannel(TimeSpan timeout)
		{
			HttpListenerContext context;
			try
			{
				context = listener.GetContext();
			}
			catch (Exception) when (!listener.IsListening)
			{
				return null;
			}
			return new HttpReplyChannel(this, context);
		}

		protected override IAsyncResult OnBeginAcceptChannel(TimeSpan timeout, AsyncCallback callback, object state)
		{
			acceptCall = OnAcceptChannel;
			return acceptCall.BeginInvoke(timeout, callback, state);
		}

		protected override IReplyChannel OnEndAcceptChannel(IAsyncResult result)
		{
			return acceptCall.EndInvoke(result);
		}

		protected override bool OnWaitForChannel(TimeSpan timeout)
		{
			return listener.IsListening;
		}

		protected override IAsyncResult OnBeginWaitForChannel(TimeSpan timeout, AsyncCallback callback, object state)
		{
			waitCall = OnWaitForChannel;
			return waitCall.BeginInvoke(timeout, callback, state);
		}

		protected override bool OnEndWaitForChannel(IAsyncResult result)
		{
			return waitCall.EndInvoke(result);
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

using System;
using System.ServiceModel.Channels;

namespace WcfHttpTransport
{
	/// <summary>
	/// A WCF transport that takes raw HTTP requests from an HttpListener and hands each one to
	/// the service as a message whose action is the HTTP verb.
	/// </summary>
	public class HttpTransportBindingElement : TransportBindingElement
	{
		public HttpTransportBindingElement()
		{
		}

		protected HttpTransportBindingElement(HttpTransportBindingElement other)
			: base(other)
		{
		}

		public override string Scheme
		{
			get { return "http"; }
		}

		public override BindingElement Clone()
		{
			return new HttpTransportBindingElement(this);
		}

		public override bool CanBuildChannelListener<TChannel>(BindingContext context)
		{
			return typeof(TChannel) == typeof(IReplyChannel);
		}

		public override IChannelListener<TChannel> BuildChannelListener<TChannel>(BindingContext context)
		{
			if (!CanBuildChannelListener<TChannel>(context))
				throw new ArgumentException(typeof(TChannel).Name);
			return (IChannelListener<TChannel>)(object)new HttpChannelListener(context);
		}
	}
}

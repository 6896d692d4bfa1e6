using System.ServiceModel.Channels;

namespace WcfHttpTransport
{
	/// <summary>
	/// Plain HTTP carries no SOAP envelope and no addressing headers; the HTTP verb is the action.
	/// </summary>
	public static class HttpConstants
	{
		public static readonly MessageVersion DefaultMessageVersion = MessageVersion.None;
	}
}

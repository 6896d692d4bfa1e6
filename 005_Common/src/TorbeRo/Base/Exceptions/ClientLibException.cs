using System;

namespace TorbeRo.Base.Exceptions
{
	/// <summary>
	/// A storage request failed; carries the body of the service's reply when there was one.
	/// </summary>
	public class ClientLibException : Exception
	{
		public ClientLibException(string message)
			: base(message)
		{
		}

		public ClientLibException(string message, byte[] responseBody)
			: base(message)
		{
			ResponseBody = responseBody;
		}

		public byte[] ResponseBody { get; private set; }

		/// <summary>
		/// An exception whose message is the format filled with the arguments.
		/// </summary>
		public static ClientLibException Create(string format, params object[] args)
		{
			return new ClientLibException(string.Format(format, args));
		}
	}
}

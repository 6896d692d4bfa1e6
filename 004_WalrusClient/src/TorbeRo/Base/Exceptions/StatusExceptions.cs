using System;

namespace TorbeRo.Base.Exceptions
{
	/// <summary>
	/// The service answered 403: the request was refused.
	/// </summary>
	public class Status403Exception : ClientLibException
	{
		public Status403Exception()
			: base(HttpStatusCodes.Forbidden.Description)
		{
		}

		public Status403Exception(string message)
			: base(message)
		{
		}
	}

	/// <summary>
	/// The proxy answered 407: it wants credentials.
	/// </summary>
	public class Status407Exception : ClientLibException
	{
		public Status407Exception(string message, byte[] responseBody)
			: base(message, responseBody)
		{
		}
	}

	/// <summary>
	/// A gateway answered 502.
	/// </summary>
	public class Status502Exception : ClientLibException
	{
		public Status502Exception(string message, byte[] responseBody)
			: base(message, responseBody)
		{
		}
	}

	/// <summary>
	/// The request was refused because the local clock is too far from the service's.
	/// </summary>
	public class RequestTooSkewedException : Status403Exception
	{
	}

	/// <summary>
	/// The account is not signed up for the storage service.
	/// </summary>
	public class NotSignedUpException : Status403Exception
	{
		public NotSignedUpException(string message)
			: base(message)
		{
		}
	}

	/// <summary>
	/// A listing could not be turned into nodes; Info describes the listing and the nodes so far.
	/// </summary>
	public class ContentPreviewException : Exception
	{
		public ContentPreviewException(string message, Exception innerException, string info)
			: base(message, innerException)
		{
			Info = info;
		}

		public string Info { get; private set; }
	}
}

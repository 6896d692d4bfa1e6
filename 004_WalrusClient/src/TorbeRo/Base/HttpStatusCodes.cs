namespace TorbeRo.Base
{
	/// <summary>
	/// An HTTP status: its code and reason. Statuses are equal when their codes are.
	/// </summary>
	public sealed class HttpStatusCodes
	{
		public static readonly HttpStatusCodes Ok = new HttpStatusCodes(200, "OK");
		public static readonly HttpStatusCodes NoContent = new HttpStatusCodes(204, "No Content");
		public static readonly HttpStatusCodes MovedPermanently = new HttpStatusCodes(301, "Moved Permanently");
		public static readonly HttpStatusCodes TemporaryRedirect = new HttpStatusCodes(307, "Temporary Redirect");
		public static readonly HttpStatusCodes BadRequest = new HttpStatusCodes(400, "Bad Request");
		public static readonly HttpStatusCodes Forbidden = new HttpStatusCodes(403, "Forbidden");
		public static readonly HttpStatusCodes NotFound = new HttpStatusCodes(404, "Not Found");
		public static readonly HttpStatusCodes ProxyAuthenticationRequired = new HttpStatusCodes(407, "Proxy Authentication Required");
		public static readonly HttpStatusCodes InternalServerError = new HttpStatusCodes(500, "Internal Server Error");
		public static readonly HttpStatusCodes BadGateway = new HttpStatusCodes(502, "Bad Gateway");
		public static readonly HttpStatusCodes ServiceUnavailable = new HttpStatusCodes(503, "Service Unavailable");
		public static readonly HttpStatusCodes GatewayTimeout = new HttpStatusCodes(504, "Gateway Timeout");

		public HttpStatusCodes(int code, string description)
		{
			Code = code;
			Description = description;
		}

		public int Code { get; private set; }

		public string Description { get; private set; }

		public override bool Equals(object obj)
		{
			var other = obj as HttpStatusCodes;
			return other != null && other.Code == Code;
		}

		public override int GetHashCode()
		{
			return Code;
		}

		public static bool operator ==(HttpStatusCodes left, HttpStatusCodes right)
		{
			return ReferenceEquals(left, null) ? ReferenceEquals(right, null) : left.Equals(right);
		}

		public static bool operator !=(HttpStatusCodes left, HttpStatusCodes right)
		{
			return !(left == right);
		}

		public override string ToString()
		{
			return Code + " " + Description;
		}
	}
}

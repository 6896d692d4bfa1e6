namespace TorbeRo.Base
{
	/// <summary>
	/// Names of the HTTP headers a storage request sends or reads back.
	/// </summary>
	public static class HeaderNames
	{
		public const string Authorization = "Authorization";
		public const string Compression = "Content-Encoding";
		public const string ContentMd5 = "Content-MD5";
		public const string ContentType = "Content-Type";
		public const string Date = "Date";
		public const string ETag = "ETag";
		public const string FileSize = "Content-Length";
		public const string Host = "Host";
		public const string LastModified = "Last-Modified";
		public const string Location = "Location";
		public const string RequestId = "x-amz-request-id";
		public const string Server = "Server";
		public const string VersionId = "x-amz-version-id";
	}
}

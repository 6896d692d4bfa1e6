namespace ResourceStrings
{
	/// <summary>
	/// The plain names of the table: WebDAV property names (RFC 4918, in expanded form so that
	/// XName.Get and XName.ToString meet), formats, content types and the console texts.
	/// </summary>
	internal partial class DavConstants
	{
		public const string CreationDate = "{DAV:}creationdate";
		public const string DisplayName = "{DAV:}displayname";
		public const string GetContentLanguage = "{DAV:}getcontentlanguage";
		public const string GetContentLength = "{DAV:}getcontentlength";
		public const string GetContentType = "{DAV:}getcontenttype";
		public const string ETag = "{DAV:}getetag";
		public const string GetLastModified = "{DAV:}getlastmodified";
		public const string ResourceType = "{DAV:}resourcetype";
		public const string LockDisCovery = "{DAV:}lockdiscovery";
		public const string SupportedLock = "{DAV:}supportedlock";

		public const string DateFormat = "yyyy-MM-dd'T'HH:mm:ss'Z'";
		public const string DateGMTFormat = "ddd, dd MMM yyyy HH:mm:ss 'GMT'";
		public const string OctectStream = "application/octet-stream";
		public const string ApplicationXml = "application/xml";
		public const string PathSeparator = "/";
		public const string Collection = "collection";
		public const string File = "file";
		public const string http = "http";

		public const string ConnectionUri = "http://localhost:{0}/";
		public const string BasePath = "";
		public const string UserName = "";
		public const string Password = "";
		public const string InvalidPort = "Invalid port number '{0}', the default port is used.";
		public const string FailedToStart = "The WebDAV service failed to start.";
		public const string Usage = "Usage: mono DavService.exe ACCESSKEY SECRET HOMEBUCKET [PORT]";
		public const string UsageExample = "Example: mono DavService.exe AKIAEXAMPLE secretkey mybucket 8855";
	}
}

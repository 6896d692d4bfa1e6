namespace TorbeRo.Base
{
	/// <summary>
	/// Whether a request without a content type is sent, and signed, with the default one.
	/// </summary>
	public static class SigningPolicy
	{
		public static bool DefaultContentType { get; set; } = true;

		public static bool UseDefaultContentType()
		{
			return DefaultContentType;
		}
	}

	/// <summary>
	/// The values a request gets when it sets none of its own.
	/// </summary>
	public static class SigningDefaults
	{
		public const string ContentType = "application/octet-stream";
	}
}

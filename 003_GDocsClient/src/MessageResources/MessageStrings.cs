namespace MessageResources
{
	/// <summary>
	/// The client library's hidden message table. Its data is absent from this build, so each
	/// accessor the code calls gives the blank placeholder.
	/// </summary>
	internal static class MessageStrings
	{
		private const string Placeholder = "________";

		public static string UploaderParam() { return Placeholder; }
		public static string ChunkerOptionsParam() { return Placeholder; }
		public static string WrongOptionsType() { return Placeholder; }
		public static string ChunkParam() { return Placeholder; }
		public static string WrongChunkType() { return Placeholder; }
		public static string HashByteFormat() { return Placeholder; }
		public static string ChunkHashMismatch() { return Placeholder; }
		public static string LocationExpired() { return Placeholder; }
		public static string RangeSeparator() { return Placeholder; }
		public static string InvalidChunkRange() { return Placeholder; }
		public static string StreamNotSeekable() { return Placeholder; }
		public static string ManifestDeleteFailed() { return Placeholder; }
		public static string OuterCommandMissing() { return Placeholder; }
		public static string ManifestSuffix() { return Placeholder; }
		public static string FilePrefix() { return Placeholder; }
		public static string ChunkPatternStart() { return Placeholder; }
		public static string ChunkPatternEnd() { return Placeholder; }
		public static string ChunkNameGroup() { return Placeholder; }
		public static string NotChunkManifest() { return Placeholder; }
		public static string j() { return Placeholder; }
	}
}

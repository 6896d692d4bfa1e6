namespace aom
{
	/// <summary>
	/// A hidden-string table whose data is absent: just the accessors the code calls, each
	/// returning the blank placeholder.
	/// </summary>
	internal static class aoq
	{
		public static string R() => "________";
		public static string bY() => "________";
		public static string bx() => "________";
		public static string by() => "________";
	}
}

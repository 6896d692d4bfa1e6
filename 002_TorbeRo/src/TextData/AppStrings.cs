namespace TextData
{
	/// <summary>
	/// A second hidden-string table, called as AppStrings.StringTable. Its data is absent, so it
	/// holds just the accessors the code calls, each returning the blank placeholder.
	/// </summary>
	internal static class AppStrings
	{
		internal static class StringTable
		{
			public static string CachedString6() => "________";
			public static string CachedString34() => "________";
			public static string CachedString45() => "________";
			public static string CachedString120() => "________";
			public static string CachedString121() => "________";
			public static string CachedString296() => "________";
			public static string CachedString297() => "________";
			public static string Ev() => "________";
			public static string UM() => "________";
			public static string UO() => "________";
			public static string US() => "________";
			public static string Um() => "________";
			public static string Un() => "________";
			public static string ZW() => "________";
			public static string ZX() => "________";
			public static string ZY() => "________";
			public static string ZZ() => "________";
			public static string Zt() => "________";
			public static string Zv() => "________";
			public static string Zw() => "________";
			public static string Zy() => "________";
			public static string Zz() => "________";
			public static string aCi() => "________";
			public static string gA() => "________";
			public static string ty() => "________";
			public static string ut() => "________";
			public static string zA() => "________";
			public static string zB() => "________";
			public static string zC() => "________";
			public static string zD() => "________";
			public static string zE() => "________";
			public static string za() => "________";
			public static string zb() => "________";
			public static string zc() => "________";
			public static string zd() => "________";
		}
	}
}

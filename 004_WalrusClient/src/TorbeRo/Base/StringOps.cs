using System;

namespace TorbeRo.Base
{
	/// <summary>
	/// String tests that take null as "does not match".
	/// </summary>
	public static class StringOps
	{
		public static bool StartsWith(string value, string prefix, StringComparison comparison)
		{
			return value != null && prefix != null && value.StartsWith(prefix, comparison);
		}
	}
}

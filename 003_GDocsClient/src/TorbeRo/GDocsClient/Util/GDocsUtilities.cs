using System;

namespace TorbeRo.GDocsClient.Util
{
	internal static class GDocsUtilities
	{
		/// <summary>
		/// Percent-encodes every character that is not unreserved in a URI, so "folder:root" gives
		/// "folder%3Aroot"; null stays null.
		/// </summary>
		public static string UriEncodeUnsafe(string value)
		{
			return value == null ? null : Uri.EscapeDataString(value);
		}
	}
}

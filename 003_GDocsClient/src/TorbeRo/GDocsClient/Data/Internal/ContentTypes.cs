using System.Web;

namespace TorbeRo.GDocsClient.Data.Internal
{
	/// <summary>
	/// Media types of files, told by their names.
	/// </summary>
	internal static class ContentTypes
	{
		/// <summary>
		/// The media type the framework maps the extension to; application/octet-stream when it
		/// knows none.
		/// </summary>
		public static string GetMediaTypeByFileName(string fileName)
		{
			return MimeMapping.GetMimeMapping(fileName);
		}
	}
}

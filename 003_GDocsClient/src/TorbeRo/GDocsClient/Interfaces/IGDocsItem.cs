namespace TorbeRo.GDocsClient.Interfaces
{
	/// <summary>
	/// A file or folder on Google Docs, as the requests address it.
	/// </summary>
	public interface IGDocsItem
	{
		/// <summary>
		/// The gd:resourceId of the entry, such as "folder:root" or "file:0B1...".
		/// </summary>
		string ResourceId { get; }

		/// <summary>
		/// Where the content is downloaded from.
		/// </summary>
		string Href { get; }

		/// <summary>
		/// The export format for a download; empty for a plain file.
		/// </summary>
		string DownloadFormat { get; }
	}
}

namespace TorbeRo.GDocsClient.Data
{
	/// <summary>
	/// The kind of an entry: a stored file, or a document the service converted to its own format
	/// (downloaded by export).
	/// </summary>
	public enum GDocsItemType
	{
		File,
		Document,
		Drawing,
		Presentation,
		SpreadSheet
	}
}

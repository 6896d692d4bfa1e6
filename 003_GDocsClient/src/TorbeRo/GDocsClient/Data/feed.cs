using System.Reflection;

namespace TorbeRo.GDocsClient.Data
{
	/// <summary>
	/// Maps the root of an Atom feed: its links (among them the next page) and its entries. Both
	/// arrays are null when the feed has none.
	/// </summary>
	[System.Serializable]
	[System.Xml.Serialization.XmlType(AnonymousType = true, Namespace = "http://www.w3.org/2005/Atom")]
	[System.Xml.Serialization.XmlRoot(Namespace = "http://www.w3.org/2005/Atom", IsNullable = false)]
	[Obfuscation]
	public class feed
	{
		private feedLink[] linkField;

		private feedEntry[] entryField;

		[System.Xml.Serialization.XmlElement("link")]
		public feedLink[] link
		{
			get
			{
				return linkField;
			}
			set
			{
				linkField = value;
			}
		}

		[System.Xml.Serialization.XmlElement("entry")]
		public feedEntry[] entry
		{
			get
			{
				return entryField;
			}
			set
			{
				entryField = value;
			}
		}
	}
}

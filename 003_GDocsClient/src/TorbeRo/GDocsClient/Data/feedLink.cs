/*
 * Holds the same rel, type and href attributes as feedEntryLink, as an anonymous Atom-namespace
 * type. feedEntry's feedLink property is typed feedEntryLink, not this class.
 */
using System.Reflection;

namespace TorbeRo.GDocsClient.Data
{
	[System.Serializable]
	[Obfuscation]
	[System.Xml.Serialization.XmlType(AnonymousType = true, Namespace = "http://www.w3.org/2005/Atom")]
	public class feedLink
	{
		private string relField;

		private string typeField;

		private string hrefField;

		[System.Xml.Serialization.XmlAttribute]
		public string rel
		{
			get
			{
				return relField;
			}
			set
			{
				relField = value;
			}
		}

		[System.Xml.Serialization.XmlAttribute]
		public string type
		{
			get
			{
				return typeField;
			}
			set
			{
				typeField = value;
			}
		}

		/// <summary>
		/// Kept as plain text; as a string property, it is not checked as an address during
		/// serialization.
		/// </summary>
		[System.Xml.Serialization.XmlAttribute]
		public string href
		{
			get
			{
				return hrefField;
			}
			set
			{
				hrefField = value;
			}
		}
	}
}

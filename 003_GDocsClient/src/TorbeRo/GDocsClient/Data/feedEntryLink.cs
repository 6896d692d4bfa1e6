/*
 * Maps an Atom link element by its rel, type and href attributes. feedEntry uses it for each
 * repeated link element and for its Google data feedLink property.
 */
using System.Reflection;

namespace TorbeRo.GDocsClient.Data
{
	[System.Serializable]
	[System.Xml.Serialization.XmlType(AnonymousType = true, Namespace = "http://www.w3.org/2005/Atom")]
	[Obfuscation]
	public class feedEntryLink
	{
		private string relField;

		private string typeField;

		private string hrefField;

		/// <summary>
		/// rel names the relation that the href target has to the entry.
		/// </summary>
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

/*
 * Maps each Atom category element under an entry, as held in feedEntry.category. Its scheme, term
 * and label are XML attributes.
 */
using System.Reflection;

namespace TorbeRo.GDocsClient.Data
{
	/// <summary>
	/// Has the same attributes as feedCategory, but is a distinct type used by feedEntry.
	/// </summary>
	[System.Serializable]
	[System.Xml.Serialization.XmlType(AnonymousType = true, Namespace = "http://www.w3.org/2005/Atom")]
	[Obfuscation]
	public class feedEntryCategory
	{
		private string schemeField;

		private string termField;

		private string labelField;

		[System.Xml.Serialization.XmlAttribute]
		public string scheme
		{
			get
			{
				return schemeField;
			}
			set
			{
				schemeField = value;
			}
		}

		[System.Xml.Serialization.XmlAttribute]
		public string term
		{
			get
			{
				return termField;
			}
			set
			{
				termField = value;
			}
		}

		[System.Xml.Serialization.XmlAttribute]
		public string label
		{
			get
			{
				return labelField;
			}
			set
			{
				labelField = value;
			}
		}
	}
}

/*
 * Maps an anonymous Atom category element. XmlSerializer reads and writes its scheme, term and
 * label attributes through the public properties.
 */
using System.Reflection;

namespace TorbeRo.GDocsClient.Data
{
	/// <summary>
	/// Declared as an anonymous type in the Atom namespace, so it has no named schema type of its
	/// own.
	/// </summary>
	[System.Serializable]
	[System.Xml.Serialization.XmlType(AnonymousType = true, Namespace = "http://www.w3.org/2005/Atom")]
	[Obfuscation]
	public class feedCategory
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

/*
 * Maps an Atom entry's content element through its type and src attributes. No element text is
 * mapped, so only the media type and source reference are kept.
 */
using System.Reflection;

namespace TorbeRo.GDocsClient.Data
{
	[System.Serializable]
	[Obfuscation]
	[System.Xml.Serialization.XmlType(AnonymousType = true, Namespace = "http://www.w3.org/2005/Atom")]
	public class feedEntryContent
	{
		private string typeField;

		private string srcField;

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
		public string src
		{
			get
			{
				return srcField;
			}
			set
			{
				srcField = value;
			}
		}
	}
}

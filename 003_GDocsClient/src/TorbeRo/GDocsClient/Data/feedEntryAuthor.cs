using System.Reflection;

namespace TorbeRo.GDocsClient.Data
{
	/// <summary>
	/// Maps an entry's author element; its fields are not read.
	/// </summary>
	[System.Serializable]
	[System.Xml.Serialization.XmlType(AnonymousType = true, Namespace = "http://www.w3.org/2005/Atom")]
	[Obfuscation]
	public class feedEntryAuthor
	{
	}
}

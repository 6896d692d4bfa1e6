using System.Reflection;

namespace TorbeRo.GDocsClient.Data
{
	/// <summary>
	/// Maps a person element, such as the user who last modified an entry; its fields are not read.
	/// </summary>
	[System.Serializable]
	[System.Xml.Serialization.XmlType(AnonymousType = true, Namespace = "http://www.w3.org/2005/Atom")]
	[Obfuscation]
	public class feedAuthor
	{
	}
}

/*
 * Extends FileInfo2 with a local last-modified time, a version and a chunk count. XML
 * serialization carries the time as UTC text through LastModifiedText, using the pattern from
 * MessageResources.MessageStrings.j().
 */
using System;
using System.Globalization;
using System.Xml.Serialization;

[Serializable]
public class FileEntry : FileInfo2
{
	[XmlIgnore]
	public System.DateTime LastModifiedLocal;

	public long Version;

	public long ChunkCount;

	[XmlElement("LastModified")]
	public string LastModifiedText
	{
		get
		{
			return LastModifiedLocal.ToUniversalTime().ToString(MessageResources.MessageStrings.j());
		}
		set
		{
			LastModifiedLocal = System.DateTime.ParseExact(value, MessageResources.MessageStrings.j(), CultureInfo.InvariantCulture).ToLocalTime();
		}
	}

	/// <summary>
	/// Hides the base GetName and returns a new FileInfo2 built from this entry's size and name.
	/// </summary>
	public new FileInfo2 GetName()
	{
		return new FileInfo2(GetSize(), base.GetName());
	}

	public FileEntry()
	{
	}
}

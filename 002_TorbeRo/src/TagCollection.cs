using System.Collections.Generic;

/// <summary>
/// The tags of a bucket.
/// </summary>
// ReSharper disable once CheckNamespace
public class TagCollection
{
	private List<TagEntry> m_tagging = new List<TagEntry>();

	public List<TagEntry> Tagging
	{
		get { return m_tagging; }
	}

	public void SetTagging(List<TagEntry> tagging)
	{
		m_tagging = tagging;
	}
}

/// <summary>
/// One tag: a key and its value.
/// </summary>
// ReSharper disable once CheckNamespace
public class TagEntry
{
	public TagEntry(string key, string value)
	{
		Key = key;
		Value = value;
	}

	public string Key { get; private set; }

	public string Value { get; private set; }
}

using System;
using System.Collections.Generic;

/// <summary>
/// HTTP headers by name, the case of a name ignored: those a request sends, or those a response
/// brought.
/// </summary>
public class UploadMetadata : Dictionary<string, string>
{
	public UploadMetadata()
		: base(StringComparer.OrdinalIgnoreCase)
	{
	}

	/// <summary>
	/// Sets the header, replacing a value it has.
	/// </summary>
	public void Set(string name, string value)
	{
		this[name] = value;
	}

	/// <summary>
	/// True when every one of the names is there.
	/// </summary>
	public bool ContainsKeys(string[] names)
	{
		foreach (string name in names)
		{
			if (!ContainsKey(name))
				return false;
		}
		return true;
	}
}

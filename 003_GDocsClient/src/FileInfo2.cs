/*
 * Serializable pair of a file size and a name, kept in private fields and reached only through the
 * Get and Set methods.
 */
using System;

[Serializable]
public class FileInfo2
{
	private long size;

	private string name;

	[System.Runtime.CompilerServices.SpecialName]
	public long GetSize()
	{
		return size;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public void SetSize(long value)
	{
		size = value;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public string GetName()
	{
		return name;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public void SetName(string value)
	{
		name = value;
	}

	public FileInfo2()
	{
	}

	/// <summary>
	/// Goes through the setters, so both fields are set at construction.
	/// </summary>
	public FileInfo2(long size, string name)
	{
		SetSize(size);
		SetName(name);
	}
}

using System;
using System.Xml.Serialization;

namespace TorbeRo.Explorer.Console.Options
{
	/// <summary>
	/// The ConsoleOptions section of the settings file.
	/// </summary>
	[Serializable]
	[XmlType("ConsoleOptions")]
	public class ConsoleOptions
	{
	}
}

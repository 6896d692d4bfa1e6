using System;
using TorbeRo.Explorer.Console.Properties;

namespace TorbeRo.Client.Options
{
	/// <summary>
	/// The local file system, listed first among the accounts under the name of the default tab.
	/// </summary>
	[Serializable]
	public class PhysicalFileSettings : Settings
	{
		public static readonly PhysicalFileSettings Default = new PhysicalFileSettings { Name = Resources.strMyComputer };
	}
}

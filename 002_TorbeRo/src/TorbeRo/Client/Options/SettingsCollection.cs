using System;
using System.Collections.Generic;
using System.Linq;

namespace TorbeRo.Client.Options
{
	/// <summary>
	/// The stored accounts. Types lists every settings class the file may hold, so the XML
	/// serializer writes and reads each under its own type.
	/// </summary>
	[Serializable]
	public class SettingsCollection : List<Settings>
	{
		private static List<Type> s_types;

		public static List<Type> Types
		{
			get
			{
				if (s_types == null)
				{
					// Every kind of account the explorer and its libraries define.
					s_types = new[] { typeof(Settings), typeof(GDocsSettings), typeof(SettingsCollection) }.SelectMany(t => t.Assembly.GetTypes())
						.Where(t => typeof(Settings).IsAssignableFrom(t) && !t.IsAbstract).ToList();
				}
				return s_types;
			}
		}
	}
}

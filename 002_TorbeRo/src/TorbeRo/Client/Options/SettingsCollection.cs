using System;
using System.Collections.Generic;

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
					s_types = new List<Type>();
					s_types.Add(typeof(Settings));
					s_types.Add(typeof(S3Settings));
				}
				return s_types;
			}
		}
	}
}

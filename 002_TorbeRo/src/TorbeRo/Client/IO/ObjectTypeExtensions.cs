using System;

namespace TorbeRo.Client.IO
{
	public static class ObjectTypeExtensions
	{
		/// <summary>
		/// True when the type is one of these.
		/// </summary>
		public static bool In(this ObjectType type, params ObjectType[] types)
		{
			return Array.IndexOf(types, type) >= 0;
		}
	}
}

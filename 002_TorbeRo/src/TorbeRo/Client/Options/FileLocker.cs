using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

namespace TorbeRo.Client.Options
{
	/// <summary>
	/// Keeps reads and writes of one settings file from overlapping within the process.
	/// </summary>
	public static class FileLocker
	{
		private static readonly Dictionary<string, object> s_locks = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

		public static void Lock(string fileName)
		{
			Monitor.Enter(GetLock(fileName));
		}

		public static void Unlock(string fileName)
		{
			Monitor.Exit(GetLock(fileName));
		}

		private static object GetLock(string fileName)
		{
			string key = Path.GetFullPath(fileName);
			lock (s_locks)
			{
				object fileLock;
				if (!s_locks.TryGetValue(key, out fileLock))
				{
					fileLock = new object();
					s_locks.Add(key, fileLock);
				}
				return fileLock;
			}
		}
	}
}

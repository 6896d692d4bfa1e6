using System.Collections.Generic;
using System.IO;

namespace TorbeRo.Base
{
	/// <summary>
	/// Opens and creates local files; remembers the files it holds open, so a caller can tell a
	/// file is still held and release it.
	/// </summary>
	public static class LongPathFile
	{
		private static readonly Dictionary<string, List<LongPathFileStream>> s_open = new Dictionary<string, List<LongPathFileStream>>();

		public static Stream Open(string path, FileMode mode, FileAccess access, FileShare share)
		{
			return new LongPathFileStream(path, mode, access, share, 4096, FileOptions.None);
		}

		public static Stream Create(string path)
		{
			return new LongPathFileStream(path, FileMode.Create, FileAccess.ReadWrite, FileShare.None, 4096, FileOptions.None);
		}

		public static bool IsLocked(string path)
		{
			lock (s_open)
				return s_open.ContainsKey(Path.GetFullPath(path));
		}

		/// <summary>
		/// Closes every stream this class opened on the file.
		/// </summary>
		public static void Release(string path)
		{
			List<LongPathFileStream> streams;
			lock (s_open)
			{
				if (!s_open.TryGetValue(Path.GetFullPath(path), out streams))
					return;
				streams = new List<LongPathFileStream>(streams);
			}
			streams.ForEach(stream => stream.Dispose());
		}

		internal static void Opened(string path, LongPathFileStream stream, bool open)
		{
			lock (s_open)
			{
				List<LongPathFileStream> streams;
				if (!s_open.TryGetValue(path, out streams))
					s_open[path] = streams = new List<LongPathFileStream>();
				if (open)
					streams.Add(stream);
				else if (streams.Remove(stream) && streams.Count == 0)
					s_open.Remove(path);
			}
		}
	}

	/// <summary>
	/// A file stream that LongPathFile knows about while it is open.
	/// </summary>
	public class LongPathFileStream : FileStream
	{
		private readonly string m_path;

		public LongPathFileStream(string path, FileMode mode, FileAccess access, FileShare share, int bufferSize, FileOptions options)
			: base(path, mode, access, share, bufferSize, options)
		{
			m_path = Path.GetFullPath(path);
			LongPathFile.Opened(m_path, this, true);
		}

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
			LongPathFile.Opened(m_path, this, false);
		}
	}

	/// <summary>
	/// Facts about a local file.
	/// </summary>
	public class LongPathFileInfo
	{
		private readonly FileInfo m_info;

		public LongPathFileInfo(string path)
		{
			m_info = new FileInfo(path);
		}

		public long Length
		{
			get { return m_info.Length; }
		}
	}
}

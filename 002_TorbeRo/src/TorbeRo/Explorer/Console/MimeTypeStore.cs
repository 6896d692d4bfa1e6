using System.Collections.Generic;
using System.IO;
using TorbeRo.Explorer.Console.Options;

namespace TorbeRo.Explorer.Console
{
	/// <summary>
	/// Content types by name with the file extensions they are given to, as the MIME types dialog
	/// edits them.
	/// </summary>
	public interface IMimeTypeStore
	{
		Dictionary<string, string> MimeTypes { get; }

		void LoadMimeTypes();

		void SaveMimeTypes();

		void ResetMimeTypes();
	}

	/// <summary>
	/// Content types over a dictionary the caller holds: loading or resetting fills it with the
	/// known types, and saving keeps them there.
	/// </summary>
	public class DictionaryMimeTypeStore : IMimeTypeStore
	{
		/// <summary>
		/// The types every store starts from.
		/// </summary>
		private static readonly Dictionary<string, string> s_defaults = new Dictionary<string, string>
		{
			{ "application/octet-stream", "*" },
			{ "application/pdf", ".pdf" },
			{ "application/json", ".json" },
			{ "application/xml", ".xml" },
			{ "application/zip", ".zip" },
			{ "audio/mpeg", ".mp3" },
			{ "image/gif", ".gif" },
			{ "image/jpeg", ".jpg;.jpeg" },
			{ "image/png", ".png" },
			{ "text/css", ".css" },
			{ "text/html", ".htm;.html" },
			{ "text/javascript", ".js" },
			{ "text/plain", ".txt" },
			{ "video/mp4", ".mp4" }
		};

		private readonly Dictionary<string, string> m_types;

		public DictionaryMimeTypeStore(Dictionary<string, string> types)
		{
			m_types = types;
		}

		public Dictionary<string, string> MimeTypes
		{
			get { return m_types; }
		}

		public virtual void LoadMimeTypes()
		{
			ResetMimeTypes();
		}

		public virtual void SaveMimeTypes()
		{
			// The edits are in the caller's dictionary already.
		}

		public void ResetMimeTypes()
		{
			m_types.Clear();
			foreach (KeyValuePair<string, string> type in s_defaults)
				m_types.Add(type.Key, type.Value);
		}
	}

	/// <summary>
	/// The explorer's own content types, kept beside its settings in mimetypes.list: a type and
	/// its extensions on each line, separated by a tab. Without the file the known types are used.
	/// </summary>
	public class MimeTypeStore : DictionaryMimeTypeStore
	{
		public MimeTypeStore()
			: base(new Dictionary<string, string>())
		{
		}

		public static string FilePath
		{
			get { return Path.Combine(OptionsFactory.ConfigFolder, "mimetypes.list"); }
		}

		public override void LoadMimeTypes()
		{
			if (!File.Exists(FilePath))
			{
				ResetMimeTypes();
				return;
			}
			MimeTypes.Clear();
			foreach (string line in File.ReadAllLines(FilePath))
			{
				string[] parts = line.Split('\t');
				if (parts.Length == 2)
					MimeTypes[parts[0]] = parts[1];
			}
		}

		public override void SaveMimeTypes()
		{
			var lines = new List<string>();
			foreach (KeyValuePair<string, string> type in MimeTypes)
				lines.Add(type.Key + "\t" + type.Value);
			Directory.CreateDirectory(OptionsFactory.ConfigFolder);
			File.WriteAllLines(FilePath, lines);
		}
	}
}

using System;
using System.Collections.Generic;

namespace TorbeRo.Base.HttpUtil
{
	/// <summary>
	/// One HTTP header of a stored object. System headers are the ones the storage sets itself
	/// (length, ETag, dates): they are shown but never written.
	/// </summary>
	public class HttpFileHeader
	{
		/// <summary>
		/// The standard headers a request may set on a stored object.
		/// </summary>
		public static readonly HashSet<string> Writable = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
		{
			"Cache-Control", "Content-Disposition", "Content-Encoding", "Content-Language", "Content-Type", "Expires"
		};

		public HttpFileHeader(string name, string value, bool system)
		{
			Name = name;
			Value = value;
			System = system;
		}

		public string Name { get; set; }

		public string Value { get; set; }

		public bool System { get; set; }
	}

	/// <summary>
	/// The headers of an object by name (case does not matter, as in HTTP), and how they are to be
	/// written over the headers the object has.
	/// </summary>
	public class HeaderDictionary : Dictionary<string, HttpFileHeader>
	{
		public HeaderDictionary()
			: this(KeepHeadersType.None)
		{
		}

		public HeaderDictionary(KeepHeadersType keep)
			: base(StringComparer.OrdinalIgnoreCase)
		{
			Keep = keep;
		}

		public KeepHeadersType Keep { get; set; }
	}
}

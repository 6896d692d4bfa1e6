/*
 * XML-persisted templates holding an HTML streaming template, plus a set of URL option flags. Load
 * deserializes the file, or returns a new instance when it is missing or unreadable, and records
 * the path so the instance Save writes back there. One shared XmlSerializer, built with extra
 * policy settings types, is locked during each read and write.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Xml.Serialization;
using TorbeRo.Client;
using TorbeRo.Client.Options;
using TorbeRo.S3Client;
using Microsoft.Win32;
using TorbeRo.Explorer.Console.Properties;

namespace TorbeRo.Explorer.Console.Options
{
	[Serializable]
	[XmlType("Templates")]
	public class Templates
	{
		/// <summary>
		/// XmlIgnore keeps HtmlStreaming out of the XML; the text is stored through
		/// HtmlStreamingEncoded as Base64 of its UTF-8 bytes, and a null value falls back to the
		/// resource template.
		/// </summary>
		[NonSerialized]
		private string m_htmlStreaming;
		private static List<Type> s_types;
		private static XmlSerializer s_serializer;

		/// <summary>
		/// Private, so XmlSerializer skips it; only Load sets it, so an instance not obtained from
		/// Load has no path to save to.
		/// </summary>
		private string Path
		{
			get;
			set;
		}

		[XmlIgnore]
		public string HtmlStreaming
		{
			get
			{
				if (m_htmlStreaming == null)
					m_htmlStreaming = Resources.strHtmlStreamingTemplate;
				return m_htmlStreaming;
			}
			set { m_htmlStreaming = value; }
		}

		public string HtmlStreamingEncoded
		{
			get { return Convert.ToBase64String(Encoding.UTF8.GetBytes(HtmlStreaming)); }
			set { m_htmlStreaming = Encoding.UTF8.GetString(Convert.FromBase64String(value)); }
		}

		public static List<Type> Types
		{
			get
			{
				if (s_types == null)
				{
					s_types = new List<Type>();
					s_types.Add(typeof(PolicySettingsCollection));
					s_types.Add(typeof(PolicySettings));
				}
				return s_types;
			}
		}

		protected static XmlSerializer XmlSerializer
		{
			get
			{
				if (s_serializer == null)
					s_serializer = new XmlSerializer(typeof(Templates), Types.ToArray());
				return s_serializer;
			}
		}

		public void Save()
		{
			Save(this, Path);
		}

		/// <summary>
		/// Any failure is logged and yields a default instance; the path is set on every outcome.
		/// </summary>
		public static Templates Load(string fileName)
		{
			Templates templates;
			try
			{
				lock (XmlSerializer)
				{
					FileInfo file = new FileInfo(fileName);
					if (file.Exists)
					{
						using (FileStream stream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read))
						{
							templates = (Templates)XmlSerializer.Deserialize(stream);
						}
					}
					else
					{
						templates = new Templates();
					}
				}
			}
			catch (Exception ex)
			{
				templates = new Templates();
				ErrorLogger.Error("Failed to load templates", ex);
			}
			templates.Path = fileName;
			return templates;
		}

		internal static void Save(Templates target, string fileName)
		{
			try
			{
				// The directory is everything before the last backslash; a name without one makes
				// Substring throw, which is caught and logged. FileMode.Create overwrites an
				// existing file.
				DirectoryInfo directory = new DirectoryInfo(fileName.Substring(0, fileName.LastIndexOf("\\")));
				if (!directory.Exists)
					directory.Create();

				lock (XmlSerializer)
				{
					using (FileStream stream = new FileStream(fileName, FileMode.Create, FileAccess.Write, FileShare.Read))
					{
						XmlSerializer.Serialize(stream, target);
					}
				}
			}
			catch (Exception ex)
			{
				ErrorLogger.Error("Failed to save templates", ex);
			}
		}
	}

	[Serializable]
	public class WebUrlOptions
	{
		public Boolean TorrentUrl
		{
			get;
			set;
		}

		public Boolean ShortUrl
		{
			get;
			set;
		}

		public Boolean Expire
		{
			get;
			set;
		}
	}
}

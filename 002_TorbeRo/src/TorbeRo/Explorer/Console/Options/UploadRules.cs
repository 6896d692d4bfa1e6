using System;
using System.IO;
using System.Xml.Serialization;
using System.Collections.Generic;
using TorbeRo.Explorer.Console.UploadRules;

namespace TorbeRo.Explorer.Console.Options
{
	/// <summary>
	/// The upload rules (which account and folder an upload goes to), kept in their own file beside the settings file.
	/// </summary>
	[Serializable]
	[XmlType("UploadRules")]
	public class UploadRules
	{
		private List<BaseRules> m_rules = new List<BaseRules>();
		private static XmlSerializer s_serializer;

		[XmlIgnore]
		private string Path { get; set; }

		public List<BaseRules> Rules
		{
			get { return m_rules; }
			set { m_rules = value; }
		}

		protected static XmlSerializer XmlSerializer
		{
			get
			{
				if (s_serializer == null)
					s_serializer = new XmlSerializer(typeof(UploadRules));
				return s_serializer;
			}
		}

		public static UploadRules Load(string fileName)
		{
			UploadRules folders = new UploadRules();
			try
			{
				if (File.Exists(fileName))
				{
					using (FileStream stream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read))
					{
						folders = (UploadRules)XmlSerializer.Deserialize(stream);
					}
				}
			}
			catch (Exception ex)
			{
				ErrorLogger.Error("Failed to load upload rules", ex);
			}
			folders.Path = fileName;
			return folders;
		}

		public void Save()
		{
			try
			{
				Directory.CreateDirectory(System.IO.Path.GetDirectoryName(Path));
				using (FileStream stream = new FileStream(Path, FileMode.Create, FileAccess.Write, FileShare.Read))
				{
					XmlSerializer.Serialize(stream, this);
				}
			}
			catch (Exception ex)
			{
				ErrorLogger.Error("Failed to save upload rules", ex);
			}
		}
	}
}

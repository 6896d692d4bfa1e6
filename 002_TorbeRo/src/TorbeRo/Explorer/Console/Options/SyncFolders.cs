using System;
using System.IO;
using System.Xml.Serialization;
using TorbeRo.Client.Options;

namespace TorbeRo.Explorer.Console.Options
{
	/// <summary>
	/// The sync folder pairs, kept in their own file beside the settings file.
	/// </summary>
	[Serializable]
	[XmlType("SyncFolders")]
	public class SyncFolders
	{
		private SettingsCollection m_settingsCollection = new SettingsCollection();
		private static XmlSerializer s_serializer;

		[XmlIgnore]
		private string Path { get; set; }

		public SettingsCollection SettingsCollection
		{
			get { return m_settingsCollection; }
			set { m_settingsCollection = value; }
		}

		protected static XmlSerializer XmlSerializer
		{
			get
			{
				if (s_serializer == null)
					s_serializer = new XmlSerializer(typeof(SyncFolders), SettingsCollection.Types.ToArray());
				return s_serializer;
			}
		}

		public static SyncFolders Load(string fileName)
		{
			SyncFolders folders = new SyncFolders();
			try
			{
				if (File.Exists(fileName))
				{
					using (FileStream stream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read))
					{
						folders = (SyncFolders)XmlSerializer.Deserialize(stream);
					}
				}
			}
			catch (Exception ex)
			{
				ErrorLogger.Error("Failed to load sync folders", ex);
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
				ErrorLogger.Error("Failed to save sync folders", ex);
			}
		}
	}
}

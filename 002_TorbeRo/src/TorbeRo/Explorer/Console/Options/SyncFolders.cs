using System;
using System.Xml.Serialization;
using TorbeRo.Client.Options;

namespace TorbeRo.Explorer.Console.Options
{
	/// <summary>
	/// The sync folder pairs, kept in their own file beside the settings file.
	/// </summary>
	[Serializable]
	[XmlType("SyncFolders")]
	public class SyncFolders : SettingsFile<SyncFolders>
	{
		private SettingsCollection m_settingsCollection = new SettingsCollection();
		private static XmlSerializer s_serializer;

		public SettingsCollection SettingsCollection
		{
			get { return m_settingsCollection; }
			set { m_settingsCollection = value; }
		}

		protected override XmlSerializer FileSerializer
		{
			get
			{
				if (s_serializer == null)
					s_serializer = new XmlSerializer(typeof(SyncFolders), SettingsCollection.Types.ToArray());
				return s_serializer;
			}
		}

		protected override string FileDescription
		{
			get { return "sync folders"; }
		}
	}
}

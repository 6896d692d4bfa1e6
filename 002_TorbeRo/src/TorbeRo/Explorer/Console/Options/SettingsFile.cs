using System;
using System.IO;
using System.Xml.Serialization;

namespace TorbeRo.Explorer.Console.Options
{
	/// <summary>
	/// A list kept in its own XML file beside the settings file: read with Load, written back to
	/// the same file with Save. A missing or unreadable file gives an empty list.
	/// </summary>
	[Serializable]
	public abstract class SettingsFile<T> where T : SettingsFile<T>, new()
	{
		private string m_path;

		protected abstract XmlSerializer FileSerializer { get; }

		protected abstract string FileDescription { get; }

		public static T Load(string fileName)
		{
			T file = new T();
			try
			{
				if (File.Exists(fileName))
				{
					using (FileStream stream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read))
					{
						file = (T)file.FileSerializer.Deserialize(stream);
					}
				}
			}
			catch (Exception ex)
			{
				ErrorLogger.Error("Failed to load " + file.FileDescription, ex);
			}
			file.m_path = fileName;
			return file;
		}

		public void Save()
		{
			try
			{
				Directory.CreateDirectory(Path.GetDirectoryName(m_path));
				using (FileStream stream = new FileStream(m_path, FileMode.Create, FileAccess.Write, FileShare.Read))
				{
					FileSerializer.Serialize(stream, this);
				}
			}
			catch (Exception ex)
			{
				ErrorLogger.Error("Failed to save " + FileDescription, ex);
			}
		}
	}
}

using System;
using System.IO;
using System.Xml.Serialization;
using TorbeRo.Client.Options;

namespace TorbeRo.Explorer.Console.Options
{
	/// <summary>
	/// The access policies the user keeps, kept in their own file beside the settings file.
	/// </summary>
	[Serializable]
	[XmlType("Policies")]
	public class Policies
	{
		private PolicySettingsCollection m_settingsCollection = new PolicySettingsCollection();
		private static XmlSerializer s_serializer;
		private string m_fileName;

		public PolicySettingsCollection SettingsCollection
		{
			get { return m_settingsCollection; }
			set { m_settingsCollection = value; }
		}

		protected static XmlSerializer XmlSerializer
		{
			get
			{
				if (s_serializer == null)
					s_serializer = new XmlSerializer(typeof(Policies), Templates.Types.ToArray());
				return s_serializer;
			}
		}

		public static Policies Load(string fileName)
		{
			Policies policies = new Policies();
			try
			{
				if (File.Exists(fileName))
				{
					using (FileStream stream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read))
					{
						policies = (Policies)XmlSerializer.Deserialize(stream);
					}
				}
			}
			catch (Exception ex)
			{
				ErrorLogger.Error("Failed to load policies", ex);
			}
			policies.m_fileName = fileName;
			return policies;
		}

		/// <summary>
		/// Writes the policies back to the file they were loaded from.
		/// </summary>
		public void Save()
		{
			using (FileStream stream = new FileStream(m_fileName, FileMode.Create, FileAccess.Write))
			{
				XmlSerializer.Serialize(stream, this);
			}
		}
	}
}

namespace TorbeRo.Explorer.Console.Options
{
	[Serializable]
	public class PolicySettingsCollection : System.Collections.Generic.List<PolicySettings>
	{
	}

	/// <summary>
	/// A policy the user keeps: its name and JSON text.
	/// </summary>
	[Serializable]
	public class PolicySettings : ISettings
	{
		public string Name { get; set; }

		public string Text { get; set; }

		public void PopulateFrom(ISettings other)
		{
			Name = other.Name;
			Text = ((PolicySettings)other).Text;
		}
	}
}

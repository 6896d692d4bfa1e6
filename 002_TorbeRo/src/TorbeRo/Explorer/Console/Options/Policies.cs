using System;
using System.IO;
using System.Xml.Serialization;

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
			return policies;
		}
	}
}

namespace TorbeRo.Explorer.Console.Options
{
	[Serializable]
	public class PolicySettingsCollection : System.Collections.Generic.List<PolicySettings>
	{
	}

	[Serializable]
	public class PolicySettings
	{
	}
}

using System.Collections.Generic;

namespace TorbeRo.Client.Options
{
	/// <summary>
	/// What the explorer keeps of each bucket of the account, stored with the account.
	/// </summary>
	public partial class Settings
	{
		private List<S3ContainerSettings> m_containerSettings = new List<S3ContainerSettings>();

		public List<S3ContainerSettings> ContainerSettings
		{
			get { return m_containerSettings; }
			set { m_containerSettings = value ?? new List<S3ContainerSettings>(); }
		}

		/// <summary>
		/// The stored settings of the named bucket; null when none are stored.
		/// </summary>
		public S3ContainerSettings GetContainerSettings(string name)
		{
			return m_containerSettings.Find(c => c.Name == name);
		}

		public void AddContainerSettings(S3ContainerSettings settings)
		{
			m_containerSettings.Add(settings);
		}
	}
}

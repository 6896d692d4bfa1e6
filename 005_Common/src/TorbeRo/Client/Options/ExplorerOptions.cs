using System;
using TorbeRo.Base.Options;

namespace TorbeRo.Client.Options
{
	/// <summary>
	/// The options the storage clients run with.
	/// </summary>
	[Serializable]
	public partial class ExplorerOptions
	{
		private AdvancedOptions m_advancedOptions = new AdvancedOptions();
		private ExplorerGeneralOptions m_generalOptions = new ExplorerGeneralOptions();
		private ExplorerCopyMoveOptions m_copyMoveOptions = new ExplorerCopyMoveOptions();

		public AdvancedOptions AdvancedOptions
		{
			get { return m_advancedOptions; }
		}

		public ExplorerGeneralOptions GeneralOptions
		{
			get { return m_generalOptions; }
		}

		public ExplorerCopyMoveOptions CopyMoveOptions
		{
			get { return m_copyMoveOptions; }
		}
	}

	[Serializable]
	public partial class ExplorerGeneralOptions
	{
		private bool m_useDefaultCloudStorage;

		public void SetUseDefaultCloudStorage(bool value)
		{
			m_useDefaultCloudStorage = value;
		}
	}

	[Serializable]
	public partial class ExplorerCopyMoveOptions
	{
		private PermissionsInheritance m_permissionsInheritance;

		public void SetPermissionsInheritance(PermissionsInheritance value)
		{
			m_permissionsInheritance = value;
		}
	}
}

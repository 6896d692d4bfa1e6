namespace TorbeRo.Client.Options
{
	public partial class NetworkSettings
	{
		private string m_pathToConfig;

		/// <summary>
		/// The folder the network settings belong to (the explorer's settings folder).
		/// </summary>
		public void SetPathToConfig(string path)
		{
			m_pathToConfig = path;
		}
	}
}

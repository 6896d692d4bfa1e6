namespace TorbeRo.Client.Options
{
	/// <summary>
	/// The folder the storage clients keep their own files in (the explorer's settings folder).
	/// </summary>
	public static class PathConfigurator
	{
		private static string s_pathToConfig;

		public static void SetPathToConfig(string path)
		{
			s_pathToConfig = path;
		}
	}
}

using System;

namespace TorbeRo.Client.Backblaze
{
	/// <summary>
	/// Backblaze B2 options kept in the settings file.
	/// </summary>
	[Serializable]
	public class B2Options
	{
		private static B2Options s_instance = new B2Options();

		public static B2Options Instance
		{
			get { return s_instance; }
		}

		public static void SetInstance(B2Options value)
		{
			s_instance = value;
		}
	}
}

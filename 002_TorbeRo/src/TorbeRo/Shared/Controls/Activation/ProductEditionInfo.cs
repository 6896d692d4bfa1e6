namespace TorbeRo.Shared.Controls.Activation
{
	/// <summary>
	/// An edition of the product: its name and the platform it runs on.
	/// </summary>
	public class ProductEditionInfo
	{
		private readonly string m_name;
		private readonly string m_platform;

		public ProductEditionInfo(string name, string platform)
		{
			m_name = name;
			m_platform = platform;
		}

		public string GetName()
		{
			return m_name;
		}

		public string GetPlatform()
		{
			return m_platform;
		}
	}
}

using System.Windows.Forms;

namespace TorbeRo.Explorer.Console.Controls
{
	/// <summary>
	/// The home-page tab: the page in a web browser control. Mono's control has no browser engine
	/// on this system; the tab then opens blank.
	/// </summary>
	public class WebBrowserWrapper : UserControl
	{
		private readonly WebBrowser m_browser = new WebBrowser { Dock = DockStyle.Fill };

		public WebBrowserWrapper()
		{
			Controls.Add(m_browser);
		}

		/// <summary>
		/// Opens the page.
		/// </summary>
		public void A(string url)
		{
			m_browser.Navigate(url);
		}
	}
}

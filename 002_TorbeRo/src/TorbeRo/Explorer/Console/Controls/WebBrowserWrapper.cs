using System;
using System.Windows.Forms;

namespace TorbeRo.Explorer.Console.Controls
{
	/// <summary>
	/// The home-page tab: the page in a web browser control. Where the runtime has no browser
	/// engine (Mono without one), the tab shows the page's address as a link to open outside.
	/// </summary>
	public class WebBrowserWrapper : UserControl
	{
		private WebBrowser m_browser;
		private readonly LinkLabel m_link = new LinkLabel { Dock = DockStyle.Top };

		public WebBrowserWrapper()
		{
			try
			{
				m_browser = new WebBrowser { Dock = DockStyle.Fill };
				Controls.Add(m_browser);
			}
			catch (Exception ex)
			{
				ErrorLogger.Error("No web browser engine for the home page", ex);
				m_browser = null;
				m_link.LinkClicked += (sender, e) => BrowserLauncher.Open(m_link.Text);
				Controls.Add(m_link);
			}
		}

		/// <summary>
		/// Opens the page.
		/// </summary>
		public void A(string url)
		{
			m_link.Text = url;
			if (m_browser != null)
				m_browser.Navigate(url);
		}
	}
}

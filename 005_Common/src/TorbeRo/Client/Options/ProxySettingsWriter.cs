using System;
using System.Net;

namespace TorbeRo.Client.Options
{
	/// <summary>
	/// Proxy settings for all storage traffic. Values set here take effect when saved.
	/// </summary>
	public partial class ProxySettingsWriter
	{
		private bool m_useProxy;
		private bool m_useDefault;
		private string m_address;
		private int m_port;
		private bool m_useAuthentication;
		private string m_user;
		private string m_domain;
		private string m_password;

		public void SetUseProxy(bool value) { m_useProxy = value; }
		public void SetUseDefault(bool value) { m_useDefault = value; }
		public void SetAddress(string value) { m_address = value; }
		public void SetPort(int value) { m_port = value; }
		public void SetUseAuthentication(bool value) { m_useAuthentication = value; }
		public void SetUser(string value) { m_user = value; }
		public void SetDomain(string value) { m_domain = value; }
		public void SetPassword(string value) { m_password = value; }

		public string GetAddress() { return m_address; }
		public string GetUser() { return m_user; }

		/// <summary>
		/// Makes the current values the proxy of all later connections of this process: none when
		/// the proxy is off, the given address and port when one is set, else the system default.
		/// </summary>
		public void Save()
		{
			IWebProxy proxy = null;
			if (m_useProxy && !string.IsNullOrEmpty(m_address))
				proxy = new StorageProxy(m_address, m_port);
			else if (m_useProxy && m_useDefault)
				proxy = WebRequest.GetSystemWebProxy();

			if (proxy != null && m_useAuthentication)
				proxy.Credentials = new NetworkCredential(m_user, m_password, m_domain);
			WebRequest.DefaultWebProxy = proxy;
		}
	}

	/// <summary>
	/// The framework's WebProxy never proxies loopback hosts; the storage proxy takes every host
	/// that its bypass rules do not name, this machine's too.
	/// </summary>
	internal class StorageProxy : WebProxy, IWebProxy
	{
		public StorageProxy(string host, int port)
			: base(host, port)
		{
		}

		bool IWebProxy.IsBypassed(Uri host)
		{
			return !host.IsLoopback && IsBypassed(host);
		}

		Uri IWebProxy.GetProxy(Uri destination)
		{
			return ((IWebProxy)this).IsBypassed(destination) ? destination : Address;
		}
	}
}

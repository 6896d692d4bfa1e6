/*
 * Holds the proxy settings as an XML-serializable object and pushes them into the application's
 * network settings. The password is kept in both plain and encrypted form. Setting either form
 * clears the other, and each getter derives its value from the other on first read, so the
 * Password element carries the encrypted form. ApplyOptions copies every field into the proxy
 * writer, logs the address and user with the password masked, and saves the writer.
 */
using System;
using System.Xml.Serialization;
using TorbeRo.Client.Options;

namespace TorbeRo.Explorer.Console.Options {
	[Serializable]
	[XmlType("Proxer")]
	public class Proxer {
		#region properties
		public bool UseProxy {
			get { return m_useProxy; }
			set { m_useProxy = value; }
		}

		public bool UseDefault {
			get { return m_useDefault; }
			set { m_useDefault = value; }
		}

		public string Address {
			get { return m_address; }
			set { m_address = value; }
		}

		public int Port {
			get { return m_port; }
			set { m_port = value; }
		}

		public bool UseAuthentication {
			get { return m_useAuthentication; }
			set { m_useAuthentication = value; }
		}

		public string User {
			get { return m_user; }
			set { m_user = value; }
		}

		private bool m_useAuthentication;
		private string m_password;

		/// <summary>
		/// A stored value that fails to decrypt reads as an empty string, and that empty result is
		/// cached.
		/// </summary>
		[XmlIgnore]
		public string Password {
			get {
				if (m_password == null) {
					try {
						m_password = TorbeRo.Client.Options.Settings.Decrypt(m_passwordEncrypted);
					} catch {
						m_password = string.Empty;
					}
				}
				return m_password;
			}
			set {
				m_password = value;
				m_passwordEncrypted = null;
			}
		}
		private string m_passwordEncrypted;
		[XmlElement("Password")]
		public string PasswordEncrypted {
			get {
				if (m_passwordEncrypted == null) {
					m_passwordEncrypted = TorbeRo.Client.Options.Settings.Encrypt(m_password);
				}
				return m_passwordEncrypted; 
			}
			set {
				m_passwordEncrypted = value;
				m_password = null;
			}
		}

        /// <summary>
        /// Windows Authentication domain name
        /// </summary>
		public string Domain {
			get { return m_domen; }
			set { m_domen = value; }
		}

		/// <summary>
		/// A new instance uses the proxy with default settings on port 80, with an empty address,
		/// user and domain.
		/// </summary>
		private bool m_useProxy = true;
		private bool m_useDefault = true;
		private string m_address = string.Empty;
		private int m_port = 80;
		private string m_user = string.Empty;
		private string m_domen = string.Empty;
		#endregion

		#region clone
		public void Clone(Proxer sheep) {
			this.UseProxy = sheep.UseProxy;
			this.UseDefault = sheep.UseDefault;
			this.Address = sheep.Address;
			this.Port = sheep.Port;
			this.UseAuthentication = sheep.UseAuthentication;
			this.Domain = sheep.Domain;
			this.User = sheep.User;
			// Copying through Password clears this object's encrypted form, so it is re-encrypted
			// from the copied plain text the next time PasswordEncrypted is read.
			this.Password = sheep.Password;
		}
		#endregion clone

		#region MyRegion
		public void ApplyOptions() {
			ProxySettingsWriter proxy = AppConfig.GetInstance().GetNetworkSettings().Proxy;
			proxy.SetUseProxy(this.UseProxy);
			proxy.SetUseDefault(this.UseDefault);
			proxy.SetAddress(this.Address);
			proxy.SetPort(this.Port);
			proxy.SetUseAuthentication(this.UseAuthentication);
			proxy.SetUser(this.User);
			proxy.SetDomain(this.Domain);
			proxy.SetPassword(this.Password);

			ErrorLogger.Log(string.Format(Properties.Resources.strLogApplyProxy, proxy.GetAddress(), proxy.GetUser(), "******"));
			proxy.Save();
		}
		#endregion
	}
}

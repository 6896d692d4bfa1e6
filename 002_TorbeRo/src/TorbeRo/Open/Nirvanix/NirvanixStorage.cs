using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net;
using System.Xml.Linq;
using TorbeRo.Base.Collections;
using TorbeRo.Base.Exceptions;
using TorbeRo.Client.Options;

namespace TorbeRo.Open.Nirvanix
{
	/// <summary>
	/// A Nirvanix account over the service's web API: each call a GET of /ws/NAMESPACE/METHOD.ashx
	/// whose XML answer carries a ResponseCode (0 for success) and the result. The account signs in
	/// once with its application key, user name and password for a session token. The appSettings
	/// key NirvanixServiceUrl, when set, names the service.
	/// </summary>
	public class NirvanixStorage : IStorage
	{
		private const string AccessDenied = "80006";
		private const string ChildExists = "70101";
		private readonly NirvanixSettings m_settings;
		private string m_sessionToken;

		public NirvanixStorage(NirvanixSettings settings)
		{
			m_settings = settings;
		}

		public ReadOnlyList<string> GetChildAccounts()
		{
			XElement response = Call("Accounting/ListChildAccounts", new Dictionary<string, string>());
			return new ReadOnlyList<string>(response.Elements("ChildAccount").Select(child => (string)child.Element("UserName")));
		}

		public void AddUser(NirvanixAccount.Login user)
		{
			try
			{
				Call("Accounting/CreateChildAccount", new Dictionary<string, string> { { "userName", user.Name } });
			}
			catch (WebException ex)
			{
				if (!(ex.Data["ResponseCode"] as string == ChildExists))
					throw;
			}
		}

		public void ChangeUserPassword(string name, NirvanixAccount.Password password)
		{
			Call("Accounting/SetChildAccountPassword", new Dictionary<string, string> { { "userName", name }, { "password", password.Text } });
		}

		public void RemoveUser(string name)
		{
			Call("Accounting/DeleteChildAccount", new Dictionary<string, string> { { "userName", name } });
		}

		private string ServiceUrl
		{
			get
			{
				string url = ConfigurationManager.AppSettings["NirvanixServiceUrl"];
				return (string.IsNullOrEmpty(url) ? (m_settings.UseSSL ? "https" : "http") + "://services.nirvanix.com" : url).TrimEnd('/');
			}
		}

		private XElement Call(string method, Dictionary<string, string> parameters)
		{
			if (m_sessionToken == null)
			{
				m_sessionToken = (string)Get("Authentication/Login", new Dictionary<string, string>
				{
					{ "appKey", m_settings.ApplicationKey }, { "userName", m_settings.UserName }, { "password", m_settings.Password }
				}).Element("SessionToken");
			}
			parameters["sessionToken"] = m_sessionToken;
			return Get(method, parameters);
		}

		/// <summary>
		/// The answer of a call; a refusal is thrown with its code and message (AccessDeniedException
		/// when the account may not make the call).
		/// </summary>
		private XElement Get(string method, Dictionary<string, string> parameters)
		{
			string query = string.Join("&", parameters.Select(p => p.Key + "=" + Uri.EscapeDataString(p.Value ?? string.Empty)));
			XElement response;
			using (HttpWebResponse answer = RestRequest.Send("GET", ServiceUrl + "/ws/" + method + ".ashx?" + query, null, null, null))
			using (var reader = new StreamReader(answer.GetResponseStream()))
				response = XElement.Parse(reader.ReadToEnd());
			string code = (string)response.Element("ResponseCode");
			if (code == "0")
				return response;
			string message = (string)response.Element("ErrorMessage");
			if (code == AccessDenied)
				throw new AccessDeniedException(message);
			var ex = new WebException(code + ": " + message);
			ex.Data["ResponseCode"] = code;
			throw ex;
		}
	}
}

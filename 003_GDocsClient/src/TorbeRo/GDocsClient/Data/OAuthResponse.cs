using System;
using System.Collections.Generic;
using System.Globalization;
using System.Web.Script.Serialization;

namespace TorbeRo.GDocsClient.Data
{
	/// <summary>
	/// The JSON object an OAuth token endpoint answers with.
	/// </summary>
	public class OAuthResponse
	{
		private readonly Dictionary<string, object> m_values;

		public OAuthResponse(string json)
		{
			m_values = new JavaScriptSerializer().Deserialize<Dictionary<string, object>>(json);
		}

		/// <summary>
		/// The value of the member as T; T's default when the member is absent.
		/// </summary>
		public T Get<T>(string name)
		{
			object value;
			if (!m_values.TryGetValue(name, out value) || value == null)
				return default(T);
			return (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
		}
	}
}

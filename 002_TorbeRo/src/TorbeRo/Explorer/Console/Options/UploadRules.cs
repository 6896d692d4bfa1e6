using System;
using System.Xml.Serialization;
using System.Collections.Generic;
using TorbeRo.Client.Options;
using TorbeRo.Explorer.Console.UploadRules;

namespace TorbeRo.Explorer.Console.Options
{
	/// <summary>
	/// The upload rules (which account and folder an upload goes to), kept in their own file beside the settings file.
	/// </summary>
	[Serializable]
	[XmlType("UploadRules")]
	public class UploadRules : SettingsFile<UploadRules>
	{
		private List<BaseRules> m_rules = new List<BaseRules>();
		private static XmlSerializer s_serializer;

		public List<BaseRules> Rules
		{
			get { return m_rules; }
			set { m_rules = value; }
		}

		/// <summary>
		/// The rules of this account, in their order.
		/// </summary>
		public List<BaseRules> GetRules(Settings account)
		{
			return m_rules.FindAll(rule => string.Equals(rule.AccountID, account.ID));
		}

		protected override XmlSerializer FileSerializer
		{
			get
			{
				if (s_serializer == null)
					s_serializer = new XmlSerializer(typeof(UploadRules));
				return s_serializer;
			}
		}

		protected override string FileDescription
		{
			get { return "upload rules"; }
		}
	}
}

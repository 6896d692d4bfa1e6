using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace TorbeRo.Explorer.Console.Options
{
	/// <summary>
	/// Grantees the user picked before (e-mail or canonical ID), kept in the settings file.
	/// </summary>
	[Serializable]
	[XmlType("AddressBook")]
	public class AddressBook : List<AddressBookItem>
	{
	}

	[Serializable]
	public class AddressBookItem
	{
		public string Email { get; set; }

		public string AccountID { get; set; }

		public string CanonicalID { get; set; }

		public string DisplayName { get; set; }
	}
}

using System.Xml;

namespace TorbeRo.Base.Data
{
	/// <summary>
	/// Someone an access list grants rights to: a user (canonical ID and display name) or a group
	/// (its URI as ID). Two principals are equal when their IDs are, or, without IDs, their names.
	/// </summary>
	public class ACLPrincipal
	{
		public ACLPrincipal(string id, string name, bool isGroup)
			: this(id, name, isGroup, null, PrincipalType.Unknown)
		{
		}

		public ACLPrincipal(string id, string name, bool isGroup, PrincipalType principalType)
			: this(id, name, isGroup, null, principalType)
		{
		}

		public ACLPrincipal(string id, string name, bool isGroup, string description, PrincipalType principalType)
		{
			ID = id;
			Name = name;
			IsGroup = isGroup;
			Description = description;
			PrincipalType = principalType;
		}

		public string ID { get; private set; }

		public string Name { get; private set; }

		public bool IsGroup { get; private set; }

		public string Description { get; private set; }

		public PrincipalType PrincipalType { get; private set; }

		/// <summary>
		/// Reads the principal the reader stands on (an S3 Owner or Grantee element named
		/// elementName) up to its end tag: ID, DisplayName, a group's URI or a customer's
		/// EmailAddress.
		/// </summary>
		public static ACLPrincipal Parse(XmlReader reader, string elementName)
		{
			string id = null, name = null, uri = null, email = null;
			bool empty = reader.IsEmptyElement;
			if (!empty)
				reader.Read();
			while (!empty && !reader.EOF && !(reader.NodeType == XmlNodeType.EndElement && reader.Name == elementName))
			{
				string field = reader.NodeType == XmlNodeType.Element ? reader.LocalName : null;
				if (field != "ID" && field != "DisplayName" && field != "URI" && field != "EmailAddress")
				{
					reader.Read();
					continue;
				}
				string value = reader.ReadElementContentAsString();
				if (field == "ID") id = value;
				else if (field == "DisplayName") name = value;
				else if (field == "URI") uri = value;
				else email = value;
			}
			if (uri != null)
				return new ACLPrincipal(uri, uri.Substring(uri.LastIndexOf('/') + 1), true);
			if (email != null)
				return new AmazonCustomerByEmail(email);
			return new ACLPrincipal(id, name, false);
		}

		public override bool Equals(object obj)
		{
			var other = obj as ACLPrincipal;
			if (other == null)
				return false;
			return ID != null || other.ID != null ? ID == other.ID : Name == other.Name;
		}

		public override int GetHashCode()
		{
			return (ID ?? Name ?? string.Empty).GetHashCode();
		}
	}

	/// <summary>
	/// A principal named by the e-mail address of its account.
	/// </summary>
	public class AmazonCustomerByEmail : ACLPrincipal
	{
		public AmazonCustomerByEmail(string emailAddress)
			: base(null, emailAddress, false)
		{
			EmailAddress = emailAddress;
		}

		public string EmailAddress { get; private set; }
	}
}

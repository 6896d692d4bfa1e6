using System;
using System.Collections.Generic;
using System.Linq;
using TorbeRo.Base.Data;

namespace TorbeRo.Client.Security
{
	/// <summary>
	/// An access list kept in the settings file (the ACL last applied to a bucket): its owner and
	/// its grants, each written as "grantee permission".
	/// </summary>
	[Serializable]
	public class FakeCloudClientACL : CloudClientACL
	{
		/// <summary>
		/// The types a settings serializer must know to write and read access lists.
		/// </summary>
		public static readonly Type[] SerializeTypes = { typeof(FakeCloudClientACL) };

		public string Owner { get; set; }

		public List<string> Grants { get; set; } = new List<string>();

		/// <summary>
		/// A plain copy of the list, of this type whatever the type of the original, so the
		/// settings serializer can write it.
		/// </summary>
		public static FakeCloudClientACL Clone(FakeCloudClientACL acl)
		{
			return new FakeCloudClientACL { Owner = acl.Owner, Grants = new List<string>(acl.Grants) };
		}

		/// <summary>
		/// A detached copy of any access list (null for none): its entries, and its owner and grants
		/// as the settings file keeps them.
		/// </summary>
		public static FakeCloudClientACL Clone(CloudClientACL acl)
		{
			if (acl == null || acl is FakeCloudClientACL)
				return acl == null ? null : Clone((FakeCloudClientACL)acl);
			object owner = acl.GetOwner();
			var copy = new FakeCloudClientACL { Owner = owner is ACLPrincipal ? ((ACLPrincipal)owner).ID : Convert.ToString(owner) };
			copy.m_owner = owner;
			foreach (CloudClientACE ace in acl)
			{
				copy.Add(ace);
				copy.Grants.AddRange(ace.Permissions.Select(p => (ace.Principal.ID ?? ace.Principal.Name) + " " + p));
			}
			return copy;
		}

		/// <summary>
		/// Equal when the owner and the grants are the same, in any order.
		/// </summary>
		public override bool Equals(object obj)
		{
			var other = obj as FakeCloudClientACL;
			return other != null && other.Owner == Owner
				&& other.Grants.OrderBy(g => g).SequenceEqual(Grants.OrderBy(g => g));
		}
	}
}

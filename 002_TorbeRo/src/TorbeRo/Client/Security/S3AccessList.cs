using System.Collections.Generic;
using Amazon.S3.Model;
using TorbeRo.Base.Data;

namespace TorbeRo.Client.Security
{
	/// <summary>
	/// The access list of an S3 bucket (empty key) or object: its grants by grantee, read from S3
	/// and written back by Save.
	/// </summary>
	public class S3AccessList : CloudClientACL
	{
		private static readonly Dictionary<string, PrincipalType> s_groups = new Dictionary<string, PrincipalType>
		{
			{ "http://acs.amazonaws.com/groups/global/AllUsers", PrincipalType.SystemEveryone },
			{ "http://acs.amazonaws.com/groups/global/AuthenticatedUsers", PrincipalType.AuthenticatedUser },
			{ "http://acs.amazonaws.com/groups/s3/LogDelivery", PrincipalType.ServerLog }
		};

		private readonly CloudSession m_session;
		private readonly string m_bucket;
		private readonly string m_key;

		public S3AccessList(CloudSession session, string bucket, string key)
		{
			m_session = session;
			m_bucket = bucket;
			m_key = key;
			S3AccessControlList acl = session.Client.GetACL(new GetACLRequest { BucketName = bucket, Key = key }).AccessControlList;
			m_owner = new ACLPrincipal(acl.Owner.Id, acl.Owner.DisplayName, false);
			foreach (S3Grant grant in acl.Grants)
			{
				ACLPrincipal principal = ToPrincipal(grant.Grantee);
				CloudClientACE ace = Find(principal.Name) ?? AddPrincipal(principal, false, false, false, false, false);
				string permission = grant.Permission.Value;
				ace.FullControl |= permission == "FULL_CONTROL";
				ace.Write |= permission == "WRITE";
				ace.Read |= permission == "READ";
				ace.WriteACP |= permission == "WRITE_ACP";
				ace.ReadACP |= permission == "READ_ACP";
			}
		}

		public override void Save()
		{
			var owner = (ACLPrincipal)m_owner;
			var acl = new S3AccessControlList { Owner = new Owner { Id = owner.ID, DisplayName = owner.Name } };
			foreach (CloudClientACE ace in this)
			{
				var grantee = new S3Grantee();
				if (ace.Principal.IsGroup)
					grantee.URI = ace.Principal.ID;
				else if (ace.Principal is AmazonCustomerByEmail)
					grantee.EmailAddress = ((AmazonCustomerByEmail)ace.Principal).EmailAddress;
				else
					grantee.CanonicalUser = ace.Principal.ID;
				foreach (string permission in ace.Permissions)
					acl.Grants.Add(new S3Grant { Grantee = grantee, Permission = new Amazon.S3.S3Permission(permission) });
			}
			m_session.Client.PutACL(new PutACLRequest { BucketName = m_bucket, Key = m_key, AccessControlList = acl });
		}

		private static ACLPrincipal ToPrincipal(S3Grantee grantee)
		{
			PrincipalType type;
			if (grantee.URI != null && s_groups.TryGetValue(grantee.URI, out type))
				return new ACLPrincipal(grantee.URI, grantee.URI.Substring(grantee.URI.LastIndexOf('/') + 1), true, type);
			if (grantee.URI != null)
				return new ACLPrincipal(grantee.URI, grantee.URI, true);
			return new ACLPrincipal(grantee.CanonicalUser ?? grantee.EmailAddress, grantee.DisplayName ?? grantee.CanonicalUser ?? grantee.EmailAddress, false);
		}
	}
}

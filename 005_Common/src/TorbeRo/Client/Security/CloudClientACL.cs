using System;
using System.Collections.Generic;
using System.Linq;
using TorbeRo.Base.Data;

namespace TorbeRo.Client.Security
{
	/// <summary>
	/// The access list of a storage item as the explorer edits it: one entry per principal, keyed by
	/// the principal's name. This base keeps the entries in memory; a storage's own list reads them
	/// from the service and writes them back in Save.
	/// </summary>
	public abstract class CloudClientACL
	{
		protected Dictionary<string, CloudClientACE> m_internalList = new Dictionary<string, CloudClientACE>();

		protected object m_owner;

		public virtual object GetOwner()
		{
			return m_owner;
		}

		public virtual CloudClientACE AddPrincipal(string principalName, bool full, bool write, bool read, bool writeAcp, bool readAcp)
		{
			return AddPrincipal(new ACLPrincipal(null, principalName, false), full, write, read, writeAcp, readAcp);
		}

		public virtual CloudClientACE AddPrincipal(ACLPrincipal principal, bool full, bool write, bool read, bool writeAcp, bool readAcp)
		{
			var ace = new CloudClientACE(principal) { FullControl = full, Write = write, Read = read, WriteACP = writeAcp, ReadACP = readAcp };
			Add(ace);
			return ace;
		}

		public virtual void RemovePrincipal(string principalName)
		{
			m_internalList.Remove(principalName);
		}

		/// <summary>
		/// Makes the account's own user the owner; a list with no storage behind it has no account.
		/// </summary>
		public virtual void SubstituteOwner()
		{
			throw new NotSupportedException("This access list is a copy with no storage behind it.");
		}

		/// <summary>
		/// Writes the entries back to the item; a copy is saved by applying it to an item instead.
		/// </summary>
		public virtual void Save()
		{
			throw new NotSupportedException("This access list is a copy with no storage behind it.");
		}

		public virtual CloudClientACE Find(string principalName)
		{
			CloudClientACE ace;
			return m_internalList.TryGetValue(principalName, out ace) ? ace : null;
		}

		public virtual void Add(CloudClientACE ace)
		{
			m_internalList.Add(ace.Principal.Name, ace);
		}

		public virtual void Clear()
		{
			m_internalList.Clear();
		}

		public virtual IEnumerator<CloudClientACE> GetEnumerator()
		{
			return m_internalList.Values.GetEnumerator();
		}

		public bool Exists(string principalName)
		{
			return m_internalList.ContainsKey(principalName);
		}

		/// <summary>
		/// True when the list grants nothing to anyone but its owner.
		/// </summary>
		public virtual bool IsDefault
		{
			get { return !m_internalList.Values.Any(ace => ace.Permissions.Length > 0 && !ace.Principal.Equals(GetOwner())); }
		}
	}
}

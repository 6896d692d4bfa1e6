using System.Collections.Generic;
using TorbeRo.Base.Data;
using TorbeRo.Client.Security;

/// <summary>
/// The access lists of the selected items merged into one list by principal name, as the ACL
/// editor changes it, and written back onto each item.
/// </summary>
// ReSharper disable once CheckNamespace
public class AclPrincipalMap
{
    private static readonly ACLPrincipal[] s_groups =
    {
        new ACLPrincipal("http://acs.amazonaws.com/groups/global/AllUsers", "AllUsers", true, PrincipalType.Group),
        new ACLPrincipal("http://acs.amazonaws.com/groups/global/AuthenticatedUsers", "AuthenticatedUsers", true, PrincipalType.AuthUsers)
    };

    private readonly Dictionary<string, PrincipalPermissions> m_list = new Dictionary<string, PrincipalPermissions>();

    /// <summary>
    /// Reads each item's access list. Everyone and the signed-in users are always listed, so they
    /// can be granted rights; the owner of an item is listed as Owner. The three strings are the
    /// callers' signer details, which every caller leaves null.
    /// </summary>
    public AclPrincipalMap(List<StorageItem> items, string arn, string secretKey, string accessKeyId)
    {
        var counts = new Dictionary<string, int[]>();
        foreach (StorageItem item in items)
        {
            CloudClientACL acl = item.GetACL();
            var owner = acl.GetOwner() as ACLPrincipal;
            if (owner != null)
                Count(counts, new ACLPrincipal(owner.ID, owner.Name, false, PrincipalType.Owner), null);
            foreach (CloudClientACE ace in acl)
            {
                ACLPrincipal principal = ace.Principal.Equals(owner) ? new ACLPrincipal(owner.ID, owner.Name, false, PrincipalType.Owner) : ace.Principal;
                Count(counts, principal, ace);
            }
        }
        foreach (ACLPrincipal group in s_groups)
            Count(counts, group, null);
        foreach (PrincipalPermissions entry in m_list.Values)
        {
            int[] granted = counts[entry.Name];
            entry.JustRead = Flag(granted[0], items.Count);
            entry.ListObjects = Flag(granted[1], items.Count);
            entry.Write = Flag(granted[2], items.Count);
            entry.ReadAcl = Flag(granted[3], items.Count);
            entry.WriteAcl = Flag(granted[4], items.Count);
        }
    }

    public IDictionary<string, PrincipalPermissions> GetList()
    {
        return m_list;
    }

    public void Add(ACLPrincipal principal, PrincipalPermissions permissions)
    {
        m_list[principal.Name] = permissions;
    }

    public void Remove(string name)
    {
        m_list.Remove(name);
    }

    /// <summary>
    /// Writes the list onto an item: a right set to 1 is granted, 0 taken away, 2 left as the item
    /// has it; principals the list no longer holds lose all their rights.
    /// </summary>
    public void ApplyTo(StorageItem item)
    {
        CloudClientACL acl = item.GetACL();
        var removed = new List<string>();
        foreach (CloudClientACE ace in acl)
        {
            if (!m_list.ContainsKey(ace.Principal.Name))
                removed.Add(ace.Principal.Name);
        }
        foreach (string name in removed)
            acl.RemovePrincipal(name);
        foreach (PrincipalPermissions entry in m_list.Values)
        {
            CloudClientACE ace = acl.Find(entry.Name) ?? acl.AddPrincipal(entry.Principal, false, false, false, false, false);
            ace.FullControl = Apply(entry.JustRead, ace.FullControl);
            ace.Read = Apply(entry.ListObjects, ace.Read);
            ace.Write = Apply(entry.Write, ace.Write);
            ace.ReadACP = Apply(entry.ReadAcl, ace.ReadACP);
            ace.WriteACP = Apply(entry.WriteAcl, ace.WriteACP);
        }
        acl.Save();
    }

    private void Count(Dictionary<string, int[]> counts, ACLPrincipal principal, CloudClientACE ace)
    {
        int[] granted;
        if (!counts.TryGetValue(principal.Name, out granted))
        {
            counts[principal.Name] = granted = new int[5];
            m_list[principal.Name] = new PrincipalPermissions(principal);
        }
        if (ace == null)
            return;
        granted[0] += ace.FullControl ? 1 : 0;
        granted[1] += ace.Read ? 1 : 0;
        granted[2] += ace.Write ? 1 : 0;
        granted[3] += ace.ReadACP ? 1 : 0;
        granted[4] += ace.WriteACP ? 1 : 0;
    }

    private static int Flag(int granted, int items)
    {
        return granted == 0 ? 0 : granted == items ? 1 : 2;
    }

    private static bool Apply(int flag, bool granted)
    {
        return flag == 2 ? granted : flag == 1;
    }
}

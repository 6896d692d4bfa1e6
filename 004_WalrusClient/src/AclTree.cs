using System;
using System.Collections.Generic;
using TorbeRo.Base.Collections;
using TorbeRo.Base.Data;

/// <summary>
/// An access-control policy: its owner and, for each grantee in the order added, the permissions
/// granted. It keeps the converter that names a permission for display.
/// </summary>
public class AclTree
{
    private readonly List<ACLPrincipal> m_grantees = new List<ACLPrincipal>();
    private readonly Dictionary<ACLPrincipal, List<string>> m_grants = new Dictionary<ACLPrincipal, List<string>>();
    private readonly bool m_isOwner;
    private readonly Converter<string, string> m_permissionName;

    public AclTree(bool isOwner, ACLPrincipal owner, Converter<string, string> permissionName)
    {
        m_isOwner = isOwner;
        Owner = owner;
        m_permissionName = permissionName;
    }

    public ACLPrincipal Owner { get; private set; }

    public ReadOnlyList<ACLPrincipal> Principals
    {
        get { return new ReadOnlyList<ACLPrincipal>(m_grantees); }
    }

    public bool IsOwner()
    {
        return m_isOwner;
    }

    public ACLPrincipal GetOwner()
    {
        return Owner;
    }

    /// <summary>
    /// Makes the user with this canonical ID the owner.
    /// </summary>
    public void SetOwner(string id)
    {
        Owner = new ACLPrincipal(id, Owner != null && Owner.ID == id ? Owner.Name : null, false);
    }

    public ReadOnlyList<ACLPrincipal> GetGrantees()
    {
        return Principals;
    }

    /// <summary>
    /// The permissions granted to the principal, none when it has no grant.
    /// </summary>
    public ReadOnlyList<string> GetPermissions(ACLPrincipal principal)
    {
        List<string> permissions;
        return new ReadOnlyList<string>(m_grants.TryGetValue(principal, out permissions) ? permissions : null);
    }

    public ReadOnlyList<string> GetGrants(ACLPrincipal principal)
    {
        return GetPermissions(principal);
    }

    /// <summary>
    /// Grants the permission to the principal, once.
    /// </summary>
    public void AddPermission(ACLPrincipal principal, string permission)
    {
        List<string> permissions;
        if (!m_grants.TryGetValue(principal, out permissions))
        {
            m_grants[principal] = permissions = new List<string>();
            m_grantees.Add(principal);
        }
        if (!permissions.Contains(permission))
            permissions.Add(permission);
    }

    public void AddGrant(ACLPrincipal principal, string permission)
    {
        AddPermission(principal, permission);
    }

    /// <summary>
    /// Takes the permission back; a principal left with no permission is no longer a grantee.
    /// </summary>
    public void RemoveGrant(ACLPrincipal principal, string permission)
    {
        List<string> permissions;
        if (!m_grants.TryGetValue(principal, out permissions) || !permissions.Remove(permission) || permissions.Count > 0)
            return;
        m_grants.Remove(principal);
        m_grantees.Remove(principal);
    }
}

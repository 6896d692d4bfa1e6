using TorbeRo.Base.Data;

/// <summary>
/// Helpers for the principals a user types into an access list.
/// </summary>
public static class ACLUtils
{
    /// <summary>
    /// The principal a typed name stands for: a well-known group by its name, a customer by
    /// e-mail address, or else the user (or group) with that canonical ID.
    /// </summary>
    public static ACLPrincipal AssumeACLPrincipal(string name, bool isGroup)
    {
        foreach (ACLPrincipal known in StorageConstants.AclPrincipals.AllPrincipals)
        {
            if (known.Name == name)
                return known;
        }
        if (name.Contains("@"))
            return new AmazonCustomerByEmail(name);
        return new ACLPrincipal(name, name, isGroup);
    }
}

using TorbeRo.Base.Data;

/// <summary>
/// A principal of the selected items' access lists and its five rights as the ACL editor shows
/// them, each 0 when none of the items grants it, 1 when all do and 2 when some do: JustRead is
/// full control, ListObjects read (listing a bucket, reading an object), Write write, ReadAcl and
/// WriteAcl reading and writing the access list.
/// </summary>
// ReSharper disable once CheckNamespace
public class PrincipalPermissions
{
    public PrincipalPermissions(ACLPrincipal principal)
    {
        Principal = principal;
    }

    public ACLPrincipal Principal { get; private set; }

    public string Name
    {
        get { return Principal.Name; }
    }

    public int JustRead { get; set; }

    public int ListObjects { get; set; }

    public int Write { get; set; }

    public int ReadAcl { get; set; }

    public int WriteAcl { get; set; }

    public bool IsGroup()
    {
        return Principal.IsGroup;
    }

    public override string ToString()
    {
        return Name;
    }
}

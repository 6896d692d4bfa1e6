/*
 * Two descriptor classes each pair a name or key with a Priority value, and ToString returns the
 * text to display (Name or DisplayName). The first matches another only when both the name and the
 * priority agree. The second matches on Key alone.
 */
using System;

public class ConditionDescriptor
{
    public string Name;
    public Priority Priority;

    public ConditionDescriptor(string username, Priority state)
    {
        Name = username;
        Priority = state;
    }

    public override String ToString()
    {
        return Name;
    }

    /// <summary>
    /// Names are compared ignoring case under the invariant culture, and the priorities must also
    /// be equal.
    /// </summary>
    public bool Matches(ConditionDescriptor user)
    {
        if (!Name.Equals(user.Name, StringComparison.InvariantCultureIgnoreCase)) return false;
        if (Priority != user.Priority) return false;
        return true;
    }
}

public class ConditionDescriptor2
{
    public string Key;
    public string DisplayName;
    public int theImageIndex;
    public Priority ValueType;

    public ConditionDescriptor2(string name, string roleName, int roleIndex, Priority state)
    {
        Key = name;
        DisplayName = roleName;
        theImageIndex = roleIndex;
        ValueType = state;
    }

    public override String ToString()
    {
        return DisplayName;
    }

    /// <summary>
    /// DisplayName, theImageIndex and ValueType play no part in matching.
    /// </summary>
    public bool Matches(ConditionDescriptor2 role)
    {
        return Key.Equals(role.Key, StringComparison.InvariantCultureIgnoreCase);
    }
}

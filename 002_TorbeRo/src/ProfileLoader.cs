/// <summary>
/// The node (this installation) the settings profile is loaded for: its name and id, and whether
/// the profile is shared and read-only.
/// </summary>
public static class ProfileLoader
{
    private static string s_nodeName;
    private static string s_nodeId;
    private static bool s_shared;
    private static bool s_readOnly;

    public static void SetNodeParameters(string nodeName, string nodeId, bool shared, bool readOnly)
    {
        s_nodeName = nodeName;
        s_nodeId = nodeId;
        s_shared = shared;
        s_readOnly = readOnly;
    }
}

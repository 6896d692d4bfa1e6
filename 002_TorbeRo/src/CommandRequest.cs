using System.Collections.Generic;
using TorbeRo.Client.Command;

/// <summary>
/// What a pane asks for: a command on the selected items, from the folder they are in to a
/// destination folder, with what the command needs besides (a new name, an access list, ...).
/// </summary>
// ReSharper disable once CheckNamespace
public class CommandRequest
{
    private readonly List<StorageItem> m_items;
    private readonly CommandType m_commandType;
    private readonly Bucket m_sourceFolder;
    private Bucket m_destination;
    private readonly object m_userData;
    private string m_root;

    public CommandRequest(List<StorageItem> items, CommandType commandType, Bucket sourceFolder, Bucket destination, object userData)
    {
        m_items = items;
        m_commandType = commandType;
        m_sourceFolder = sourceFolder;
        m_destination = destination;
        m_userData = userData;
    }

    /// <summary>
    /// A command on the items where they are, with what it needs besides.
    /// </summary>
    public CommandRequest(List<StorageItem> items, CommandType commandType, object userData)
        : this(items, commandType, null, null, userData)
    {
    }

    public List<StorageItem> GetItems()
    {
        return m_items;
    }

    public CommandType GetCommandType()
    {
        return m_commandType;
    }

    public Bucket GetSourceFolder()
    {
        return m_sourceFolder;
    }

    public Bucket GetDestination()
    {
        return m_destination;
    }

    /// <summary>
    /// Sets the destination after the request is built.
    /// </summary>
    public void SetDestination(Bucket destination)
    {
        m_destination = destination;
    }

    public object GetUserData()
    {
        return m_userData;
    }

    /// <summary>
    /// The name the copy of the (single) item gets at the destination, in place of its own.
    /// </summary>
    public void SetRoot(string root)
    {
        m_root = root;
    }

    public string GetRoot()
    {
        return m_root;
    }
}

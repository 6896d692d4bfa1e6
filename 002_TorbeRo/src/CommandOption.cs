using System;
using System.Collections.Generic;

/// <summary>
/// One option of a command line: its name, description and extra help lines, and after
/// HelpBuilder.ProcessCommandline whether it was given and with which value.
/// </summary>
public class CommandOption
{
    private readonly string m_name;
    private readonly string m_description;
    private readonly bool m_noValue;
    private readonly List<string> m_groupHelp = new List<string>();
    private bool m_found;
    private string m_value;

    /// <param name="noValue">The option is a switch: a following argument is never its value.</param>
    public CommandOption(string name, string description, bool noValue = false)
    {
        m_name = name;
        m_description = description;
        m_noValue = noValue;
    }

    public string GetName()
    {
        return m_name;
    }

    public string GetDescription()
    {
        return m_description;
    }

    public bool TakesValue()
    {
        return !m_noValue;
    }

    public List<string> GetGroupHelp()
    {
        return m_groupHelp;
    }

    public bool WasFound()
    {
        return m_found;
    }

    public string GetValue()
    {
        return m_value;
    }

    public void SetFound(string value)
    {
        m_found = true;
        m_value = value;
    }
}

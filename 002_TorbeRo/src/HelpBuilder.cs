using System;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// Reads a command line against the registered options and builds its syntax help. An argument
/// is an option name, alone or as NAME:VALUE / NAME=VALUE; a name alone takes the next argument as
/// its value unless the option is a switch or the next argument is itself an option.
/// </summary>
public class HelpBuilder
{
    private readonly List<CommandOption> m_options = new List<CommandOption>();
    private string m_syntax = string.Empty;

    public void SetCommandlineSyntax(string syntax)
    {
        m_syntax = syntax;
    }

    public void AddParameter(CommandOption option)
    {
        m_options.Add(option);
    }

    public void ProcessCommandline(string[] args)
    {
        for (int i = 0; i < args.Length; i++)
        {
            string arg = args[i];
            CommandOption option = Find(arg);
            if (option != null)
            {
                bool valueFollows = option.TakesValue() && i + 1 < args.Length && Find(args[i + 1]) == null;
                option.SetFound(valueFollows ? args[++i] : string.Empty);
                continue;
            }
            int separator = arg.IndexOfAny(new[] { ':', '=' });
            option = separator > 0 ? Find(arg.Substring(0, separator)) : null;
            if (option != null)
            {
                option.SetFound(arg.Substring(separator + 1));
            }
        }
    }

    /// <summary>
    /// The first registered option of that name (names compare without case).
    /// </summary>
    private CommandOption Find(string name)
    {
        return m_options.Find(o => string.Equals(o.GetName(), name, StringComparison.OrdinalIgnoreCase));
    }

    public string GetSyntaxHelp()
    {
        var help = new StringBuilder();
        help.AppendLine(m_syntax);
        foreach (CommandOption option in m_options)
        {
            help.AppendLine();
            help.AppendFormat("  {0,-12}{1}", option.GetName(), option.GetDescription()).AppendLine();
            foreach (string line in option.GetGroupHelp())
            {
                help.Append(' ', 14).AppendLine(line);
            }
        }
        return help.ToString();
    }
}

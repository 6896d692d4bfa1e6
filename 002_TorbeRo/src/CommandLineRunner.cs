/*
 * Reads command-line options to activate a licence or request a trial, reporting each failure
 * through TraceError. Run registers six options with their help text on a HelpBuilder, parses the
 * arguments once, then checks options in a fixed priority. Help, or no arguments at all, prints
 * the syntax. A key, or an email without the trial option, starts activation. An offline or
 * response option on its own is rejected. The trial option is checked last. Every branch returns
 * at its first outcome, so one call performs at most one action.
 */
using System;
using TorbeRo.Explorer.Console.Options;
using static TorbeRo.Explorer.Console.Options.OptionsFactory;
using TorbeRo.Explorer.Console.Properties;

// ReSharper disable once CheckNamespace
public class CommandLineRunner
{
    /// <summary>
    /// Log error message and print it on console
    /// </summary>
    private static void TraceError(string message, params string[] args)
    {
        // The message is used as a format string filled from args, and the string-table prefix
        // goes in front of it. The same text is then written both to the error log and to the
        // console.
        var error = TextData.StringTable.CachedString75() + string.Format(message, args);
        ErrorLogger.TraceError(error);
        Console.WriteLine(error);
    }

    /// <summary>
    /// Command line activation and trial requests of the product.
    /// </summary>
    public static void Run(string[] args)
    {
        // All options are registered on this parser before the single parse call. Each option's
        // group-help lines feed the syntax text printed for help.
        HelpBuilder parser = new HelpBuilder();
        parser.SetCommandlineSyntax(TextData.StringTable.CachedString76());
        CommandOption emailParam = new CommandOption(TextData.StringTable.CachedString77(), TextData.StringTable.CachedString78());
        emailParam.GetGroupHelp().Add(TextData.StringTable.CachedString79());
        parser.AddParameter(emailParam);
        CommandOption keyParam = new CommandOption(TextData.StringTable.CachedString80(), TextData.StringTable.CachedString81());
        keyParam.GetGroupHelp().Add(TextData.StringTable.CachedString82());
        parser.AddParameter(keyParam);
        CommandOption trialParam = new CommandOption(TextData.StringTable.CachedString83(), TextData.StringTable.CachedString84());
        trialParam.GetGroupHelp().Add(TextData.StringTable.CachedString85());
        parser.AddParameter(trialParam);
        // The offline option's description has the support email formatted into it.
        CommandOption offlineParam = new CommandOption(TextData.StringTable.CachedString86(), string.Format(TextData.StringTable.CachedString87(), Factory.Constants.SupportEmail), true);
        offlineParam.GetGroupHelp().Add(TextData.StringTable.CachedString88());
        parser.AddParameter(offlineParam);
        CommandOption responseParam = new CommandOption(TextData.StringTable.CachedString89(), TextData.StringTable.CachedString90());
        responseParam.GetGroupHelp().Add(TextData.StringTable.CachedString91());
        parser.AddParameter(responseParam);
        CommandOption helpParam = new CommandOption(TextData.StringTable.CachedString92(), TextData.StringTable.CachedString93());
        helpParam.GetGroupHelp().Add(TextData.StringTable.CachedString94());
        helpParam.GetGroupHelp().Add(TextData.StringTable.CachedString95());
        helpParam.GetGroupHelp().Add(TextData.StringTable.CachedString96());
        helpParam.GetGroupHelp().Add(TextData.StringTable.CachedString97());
        parser.AddParameter(helpParam);
        // WasFound and GetValue are read only after this parse.
        parser.ProcessCommandline(args);
        // Help wins over every other option. For example, passing a key together with the help
        // option prints the syntax and activates nothing.
        if (args.Length == 0 || helpParam.WasFound())
        {
            Console.Write(parser.GetSyntaxHelp());
            return;
        }
        // && binds tighter than ||, so this reads as key OR (email AND NOT trial). Email plus
        // trial skips this block and reaches the trial branch. Key plus trial still enters
        // activation.
        if (keyParam.WasFound() || emailParam.WasFound() && !trialParam.WasFound())
        {
            // An existing activation is refused before any option value is checked.
            if (LicenseChecker<ActivationProduct>.IsActivated())
            {
                TraceError(TextData.StringTable.CachedString98());
                return;
            }
            // This block can be entered with only an email or only a key, so each one is checked
            // separately here.
            if (!keyParam.WasFound())
            {
                TraceError(TextData.StringTable.CachedString99());
                return;
            }
            if (!emailParam.WasFound())
            {
                TraceError(TextData.StringTable.CachedString100());
                return;
            }
            if (!LicenseChecker<ActivationProduct>.IsProductSigned())
            {
                TraceError(TextData.StringTable.CachedString101());
                return;
            }
            // Email and key are stored on the shared LicenseData instance before the offline,
            // response or online path is chosen. All three paths therefore leave them set, even
            // when activation fails. They are not saved in this branch.
            LicenseData.Instance.UserEmail = emailParam.GetValue();
            LicenseData.Instance.ActivateKey = keyParam.GetValue();
            // If both offline and response are given, offline wins: a request code is printed and
            // no response is applied.
            if (offlineParam.WasFound())
            {
                Console.WriteLine(TextData.StringTable.CachedString102());
                // The request code is printed after the instructions that name the support email.
                // The user is expected to return later with the response option.
                string requestCode = LicenseChecker<ActivationProduct>.GetActivationRequest(emailParam.GetValue(), keyParam.GetValue());
                Console.WriteLine(TextData.StringTable.CachedString103(), Factory.Constants.SupportEmail);
                Console.WriteLine(requestCode);
                return;
            }
            if (responseParam.WasFound())
            {
                Console.WriteLine(TextData.StringTable.CachedString104());
                // A response option given without a value is reported by its option name.
                if (string.IsNullOrEmpty(responseParam.GetValue()))
                {
                    TraceError(TextData.StringTable.CachedString105(), responseParam.GetName());
                    return;
                }
                if (LicenseChecker<ActivationProduct>.ActivateOffline(emailParam.GetValue(), keyParam.GetValue(), responseParam.GetValue()))
                {
                    Console.WriteLine(TextData.StringTable.CachedString106());
                    return;
                }
                // The failure message is formatted with the support email.
                TraceError(TextData.StringTable.CachedString107(), Factory.Constants.SupportEmail);
                return;
            }
            Console.WriteLine(TextData.StringTable.CachedString108());
            string errorStr;
            // On failure the reason comes back through errorStr and is passed straight to
            // TraceError.
            bool ret = LicenseChecker<ActivationProduct>.Activate(emailParam.GetValue(), keyParam.GetValue(), out errorStr);
            if (ret)
            {
                Console.WriteLine(TextData.StringTable.CachedString106());
                return;
            }
            TraceError(errorStr);
            return;
        }
        // Reaching here means no key, and either no email or the trial option was given. Offline
        // and response have no meaning without activation.
        if (offlineParam.WasFound() || responseParam.WasFound())
        {
            TraceError(TextData.StringTable.CachedString109());
            return;
        }
        if (trialParam.WasFound())
        {
            if (LicenseChecker<ActivationProduct>.IsActivated())
            {
                TraceError(TextData.StringTable.CachedString98());
                return;
            }
            // Short-circuiting means IsValidEmail runs only when the email option is present.
            if (!emailParam.WasFound() || !LicenseChecker<ActivationProduct>.IsValidEmail(emailParam.GetValue()))
            {
                TraceError(TextData.StringTable.CachedString110());
                return;
            }
            LicenseData.Instance.UserEmail = emailParam.GetValue();
            // The email is saved before the trial request, so it persists even when the request
            // fails.
            LicenseData.Instance.Save();
            Console.WriteLine(Resources.strRequestingTrial);
            string message;
            DateTime? expirationDate;
            // The same message out-value is printed as normal output on success and through
            // TraceError on failure.
            if (LicenseChecker<ActivationProduct>.GetTrialService().RequestTrial(LicenseData.Instance.UserEmail, string.Empty, true, out message, out expirationDate))
            {
                Console.WriteLine(message);
                return;
            }
            TraceError(message);
        }
    }
}

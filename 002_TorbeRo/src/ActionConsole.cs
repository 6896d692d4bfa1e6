/*
 * Starts the desktop explorer application. Main either hands command-line arguments to the ACL
 * tool or the command runner, or it sets up logging, UI culture, exception handlers, a per-run
 * temp folder and the memory manager. It then checks the license and an optional master password
 * before running the main console form. Static handlers registered during startup answer sign-in,
 * encryption-password and token requests raised elsewhere; the ones that show UI marshal onto the
 * main form's thread. After the main form closes, request counters may be logged and the memory
 * manager is disposed. TabPair and PathWrapper are plain holders for two sides' targets, accounts
 * and path texts.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using TorbeRo.Base;
using TorbeRo.Client.MIVEVO;
using TorbeRo.Explorer.Console.Options;
using Dialogs = TorbeRo.Explorer.Console.Dialogs;
using Properties = TorbeRo.Explorer.Console.Properties;

/// <summary>
/// Holds matching values for a first and a second side as public fields with no initialisation, so
/// any of them may be null.
/// </summary>
public class TabPair {
    public Bucket FirstTarget;
    public Bucket SecondTarget;
    public CloudAccount FirstCallback;
    public CloudAccount SecondCallback;
    public PathWrapper FirstText;
    public PathWrapper SecondText;

    /// <summary>
    /// Null-safe accessors: a missing wrapper yields null instead of throwing.
    /// </summary>
    public string GetFirstText() => FirstText != null ? FirstText.GetText() : null;
    public string GetSecondText() => SecondText != null ? SecondText.GetText() : null;
}
/// <summary>
/// Mutable text with an enabled flag; the one-argument constructor leaves Enabled at false, the
/// bool default.
/// </summary>
public class PathWrapper {
    string Text;
    bool Enabled;
    public PathWrapper(string name) {
        SetText(name);
    }
    public PathWrapper(string name, bool val) {
        SetText(name);
        SetEnabled(val);
    }
    public string GetText() {
        return Text;
    }
    public void SetText(string text) {
        Text = text;
    }
    public bool GetEnabled() {
        return Enabled;
    }
    public void SetEnabled(bool enabled) {
        Enabled = enabled;
    }
}

internal class Program {
    /// <summary>
    /// Win32 value that makes AttachConsole use the parent process's console, so /webdav output
    /// appears in the terminal that launched the program.
    /// </summary>
    private const int ATTACH_PARENT_PROCESS = -1;
    private static TorbeRo.Shared.Dialogs.InteractiveAuthenticationForm InteractiveAuthenticationForm;

    /// <summary>
    /// Main form kept for the static handlers below, which use it as dialog owner and to reach the
    /// UI thread; it stays null until Main creates the console form.
    /// </summary>
    private static Form originalForm;

    [DllImport("kernel32.dll")]
    static extern bool AttachConsole(int dwProcessId);


    /// <summary>
    ///   The main entry point for the application.
    /// </summary>
    [STAThread]
    static void Main(string[] args) {
        // Any first argument other than the two recognised switches goes to the ACL tool, and the
        // program exits before visual styles, logging or options are set up. With no arguments the
        // GUI path runs.
        if (args.Length > 0 && !args[0].Equals("-aboutbox") && !args[0].Equals("/webdav")) {
            AclTool.Run(args);
            return;
		}

		Application.EnableVisualStyles();
		Application.SetCompatibleTextRenderingDefault(false);

        // The default log path is set first so logging has a target even when reading the
        // configured path below throws; that failure is swallowed and the default kept.
        AppInfo.SetFileName(LoggingOptions.DefaultLogPath);

        try {
            AppInfo.SetFileName(OptionsFactory.Factory.Serializer.LoggingOptions.LogPath);
        } catch (Exception) {}
        AppInfo.SetLevel(LoggingLevel.Debug);

        string language = Properties.Resources.strDefaultLanguage;
        // An empty configured language takes the resource default and writes it back into the
        // options, so a later save persists it.
        if (!string.IsNullOrEmpty(OptionsFactory.Factory.Serializer.GeneralOptions.Language)) {
            language = OptionsFactory.Factory.Serializer.GeneralOptions.Language;
        } else {
            OptionsFactory.Factory.Serializer.GeneralOptions.Language = language;
        }

        if (!string.IsNullOrEmpty(language)) {
            // Maps legacy codes onto the current names this build uses.
            if (language.Equals("iw")) {
                language = "he"; //update for language changed
            }
            if (language.Equals("in")) {
                language = "id"; //update for language changed
            }
            // Only the main thread's UI culture changes, which selects the resource language;
            // CurrentCulture, used for number and date formatting, is left as it was.
            System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(language);
        }
        // Handlers are attached before any form is built, so failures in the startup dialogs are
        // also logged and shown.
        AppDomain.CurrentDomain.UnhandledException += CurrentDomainOnUnhandledException;
        ThreadExceptionHandlers.Add(ApplicationOnThreadException);
        Application.ThreadException += ApplicationOnThreadException;

        AccountFilterSettings.ProductIcon = OptionsFactory.ProductIcon;
        AccountFilterSettings.ProductName = OptionsFactory.ProductName;
        AccountFilterSettings.DiagnosticInfoDelegate = new AccountFilterSettings.DiagnosticInfoHandler(Dialogs.Diagnostic.GetDiagnosticInformation);

        TorbeRo.Shared.Dialogs.BaseDialog.SetDefaultBottomPanelTabIndex(15);

        ErrorLogger.Info("Start application");
        ErrorLogger.Info("{0} {1}", OptionsFactory.ProductName, System.Diagnostics.FileVersionInfo.GetVersionInfo(System.Reflection.Assembly.GetExecutingAssembly().Location).FileVersion);

        // A temp folder already named in the process environment is reused as is. Otherwise a
        // per-run folder is created under the system temp path, inside a product subfolder, and
        // named by the UTC start time from two-digit year down to ten-thousandths of a second, 16
        // digits in all.
        var envTemp = Environment.GetEnvironmentVariable(TextData.StringTable.TempVariableName(), EnvironmentVariableTarget.Process);
        ErrorLogger.Trace("Env=" + envTemp);
        if (string.IsNullOrEmpty(envTemp)) {
            envTemp = Path.GetTempPath();
            ErrorLogger.Trace("Use system temp " + envTemp);
            envTemp = Path.Combine(envTemp, OptionsFactory.ProductNameInternal);
            var info = new DirectoryInfo(envTemp);
            if (!info.Exists) {
                info.Create();
            }
            envTemp = Path.Combine(envTemp, DateTime.UtcNow.ToString("yyMMddHHmmssffff"));
            info = new DirectoryInfo(envTemp);
            if (!info.Exists) {
                info.Create();
            }
            // Set at process scope only, so later code in this process reads the same folder and
            // nothing outside the process changes.
            Environment.SetEnvironmentVariable(TextData.StringTable.TempVariableName(), envTemp, EnvironmentVariableTarget.Process);
        }

        long maxMemoryUsage = OptionsFactory.Factory.Serializer.GeneralOptions.MemoryManagerMaxMemoryUsage;
        long maxDiskUsage = OptionsFactory.Factory.Serializer.GeneralOptions.MemoryManagerMaxDiskUsage;
        string tempFolder = OptionsFactory.Factory.Serializer.GeneralOptions.MemoryManagerTemporaryFolder;
        // The memory manager starts before options are applied and is disposed only after the main
        // form's message loop ends.
        MemoryManager.Instance().Start(maxMemoryUsage, maxDiskUsage, tempFolder, TorbeRo.Base.Options.GeneralOptions.Instance.MemoryManagerUseAvailMemPercent);

        OptionsFactory.Factory.ApplyOptions();

        // The about box appears only when -aboutbox is the sole argument. With extra arguments it
        // passed the first check above but matches neither branch here, so normal startup
        // continues.
        if (args != null && args.Length == 1 && args[0].Equals("-aboutbox")) {
            StartupDialogs.ShowAboutBox(null);
            return;
        }
        if (args.Length > 0 && args[0].Equals("/webdav")) {
            // The /webdav switch is removed and the remaining arguments go to the command runner;
            // on NT platforms the parent console is attached first.
            if (Environment.OSVersion.Platform == PlatformID.Win32NT) AttachConsole(ATTACH_PARENT_PROCESS);
            var newArgs = new List<string>(args);
            newArgs.RemoveAt(0);
            CommandLineRunner.Run(newArgs.ToArray());
            return;
        }

        // The unregistered form runs its own message loop. Any result but OK ends the program;
        // after OK, startup still stops unless the product is now registered or the license
        // reports a trial period.
        if (!LicenseChecker<ActivationProduct>.IsRegistered()) {
            var unregisteredForm = new Dialogs.UnregisteredForm();
            Application.ThreadException += ApplicationOnThreadException;
            Application.Run(unregisteredForm);
            Application.ThreadException -= ApplicationOnThreadException;
            if (unregisteredForm.DialogResult != DialogResult.OK) {
                ErrorLogger.Info("Application closed from registration form");
                return;
            }
			if (!LicenseChecker<ActivationProduct>.IsRegistered() && !((LicenseHelper)LicenseChecker<ActivationProduct>.GetLicense()).IsTrialPeriod()) {
                ErrorLogger.Info("Application closed from registration form");
                return;
            }
        }


        // The stored hash code is handed to the dialog. On OK the entered password becomes the
        // shared master password for settings; cancelling ends the program before the main form
        // exists.
        if (OptionsFactory.Factory.Serializer.GeneralOptions.UseMasterPassword) {
            var form = new Dialogs.AskMasterPassword();
            form.HashCode = OptionsFactory.Factory.Serializer.GeneralOptions.HashCode;
            if (form.ShowDialog() == DialogResult.OK) {
                TorbeRo.Client.Options.Settings.MasterPassword = form.Password;
            } else {
                return;
            }
        }

		SessionManager.GetInstance().SetEnabled(true);
		// The callback acts only once the current UTC time has reached the expiration date: it
		// shows the upgrade message with its whole text as the link, then stops the session
		// manager.
		SessionManager.ExpiredCallback = new SessionManager.SessionCallback((s, x) => {
			if (DateTime.UtcNow >= SessionManager.ExpirationDate.Value) {
				TorbeRo.Explorer.Console.Dialogs.VersionExpired.ShowExpiredWithLink(Properties.Resources.forceUpgradeMessage, new LinkArea(0, Properties.Resources.forceUpgradeMessage.Length));
				SessionManager.GetInstance().Stop();
			}
		});

		// The sign-in and encryption-password handlers marshal through originalForm, which is
		// assigned below, so they expect to be raised only after the main form exists.
		AccountService.GetInstance().AddAuthenticationNeeded(TordaFenMarketplace_OnAuthenticationNeeded);
		TorbeRo.Base.Options.GeneralOptions.Instance.MIVEVOSettingsEncryptionPasswordRequested += GeneralOptions_MIVEVOSettingsEncryptionPasswordRequested;

        AppRegistry.SetUserAgent("Tordafen Explorer");
        AppRegistry.SetUserAgentVersion(Assembly.GetExecutingAssembly().GetName().Version);

		ProfileLoader.SetNodeParameters(TextData.StringTable.NodeName(), TorbeRo.Client.Options.Settings.Decrypt("<encrypted-node-id>"), true, false);

        AmazonAuthService.AddTokenRequired(CloudDriveToken_OnTokenRequired);

        // The interactive authentication form is created on the UI thread and linked to the main
        // form; the token handler calls it directly.
        var mainForm = new TorbeRo.Explorer.Console.ConsoleForm();
        originalForm = mainForm;
        InteractiveAuthenticationForm = new TorbeRo.Shared.Dialogs.InteractiveAuthenticationForm();
        InteractiveAuthenticationForm.Icon = OptionsFactory.ProductIcon;
        InteractiveAuthenticationForm.Text = OptionsFactory.ProductName;
        InteractiveAuthenticationForm.ConsoleForm = mainForm;
        Application.Run(mainForm);
        Application.ThreadException -= ApplicationOnThreadException;

        // After the main loop exits, per-project counters are taken from the request counter
        // singleton and logged only if the advanced option asks for it; each line shows the
        // progress count, then the not-authorized count.
        var projectCounters = RequestCounters.GetInstance().Resume();
        if(TorbeRo.Client.Options.AdvancedOptions.Instance.LogRequestCountersOnExit) {
        foreach(KeyValuePair<string, RequestCounter> pair in projectCounters) {
            ErrorLogger.Info("Client counts. {0} - {1}/{2} requests", pair.Key, pair.Value.RequestProgressCount, pair.Value.NotAuthorizedRequestCount);
        }
        }

        // Disposal comes after the form and the counter logging, pairing with the Start call made
        // before options were applied.
        MemoryManager.Instance().Dispose();

        AppInfo.SetLevel(LoggingLevel.Debug);
        ErrorLogger.Info("Close application {0}", OptionsFactory.ProductName);
    }

    /// <summary>
    /// May be raised on any thread; Invoke blocks the caller until the re-entered call on the UI
    /// thread has shown the password dialog and the dialog has closed.
    /// </summary>
    static void GeneralOptions_MIVEVOSettingsEncryptionPasswordRequested(object sender, EventArgs e) {
        if (originalForm.InvokeRequired) {
            originalForm.Invoke(new MethodInvoker(() => GeneralOptions_MIVEVOSettingsEncryptionPasswordRequested(sender, e)));
            return;
        }
        using (var dlg = new TorbeRo.Shared.Dialogs.MIVEVOAccountForm()) {
            dlg.RequestMIVEVOEncryptionPassword(originalForm);
        }

    }

    /// <summary>
    /// Loops until sign-in succeeds or the user cancels. The dialog appears only when the stored
    /// email or password is empty, and its SignedIn event copies the entered values into the
    /// options. A failed sign-in clears the stored password, so the next pass shows the dialog
    /// again. Cancel sets CancelLogin for the raiser; other exceptions from SignIn propagate.
    /// </summary>
    private static void TordaFenMarketplace_OnAuthenticationNeeded(object sender, MivevoSignInArgs a) {
        if (originalForm.InvokeRequired) {
			originalForm.Invoke(new MethodInvoker(() => TordaFenMarketplace_OnAuthenticationNeeded(sender, a)));
			return;
		}

        while (true) {
            if (string.IsNullOrEmpty(TorbeRo.Base.Options.GeneralOptions.Instance.CBLEMail) || string.IsNullOrEmpty(TorbeRo.Base.Options.GeneralOptions.Instance.MIVEVOPassword)) {
                using (var dlg = new TorbeRo.Shared.Dialogs.MIVEVOAccountForm()) {
                    dlg.SignedIn += (s, ev) => {
                        TorbeRo.Base.Options.GeneralOptions.Instance.CBLEMail = dlg.EMail;
                        TorbeRo.Base.Options.GeneralOptions.Instance.MIVEVOPassword = dlg.Password;
                    };

                    dlg.EMail = TorbeRo.Base.Options.GeneralOptions.Instance.CBLEMail;
                    dlg.Password = TorbeRo.Base.Options.GeneralOptions.Instance.MIVEVOPassword;

					var res = dlg.ShowDialog(originalForm);
                    // Only Cancel leaves the loop; any other result goes on to sign in with
                    // whatever values the options now hold.
                    if (res == DialogResult.Cancel) {
                        a.CancelLogin = true;
                        return;
                    }
                }
            }
            try {
                AccountService.GetInstance().SignIn(TorbeRo.Base.Options.GeneralOptions.Instance.CBLEMail, TorbeRo.Base.Options.GeneralOptions.Instance.MIVEVOPassword);
            } catch (MIVEVOAuthenticationFailedException mivevoAuth) {
                ErrorLogger.Warn("Failed to login", mivevoAuth);
                TorbeRo.Base.Options.GeneralOptions.Instance.MIVEVOPassword = string.Empty;
                continue;
            }
            break;
        }
    }

    /// <summary>
    /// The token is returned through e.Result, which the raiser reads after this handler returns;
    /// this handler does no thread marshalling.
    /// </summary>
    static void CloudDriveToken_OnTokenRequired(object sender, AmazonAuthArgs e) {
        e.Result = InteractiveAuthenticationForm.GetAmazonCloudDriveAuthToken(e.ClientId, e.ClientSecret, e.Scope);
    }

    private static void ApplicationOnThreadException(object sender, ThreadExceptionEventArgs e) {
        ErrorLogger.Fatal(Properties.Resources.strLogUnhandledException, e.Exception);

        // An InvalidOperationException whose throwing method belongs to ListView is logged but
        // shows no error dialog; every other exception is both logged and shown.
        if (e.Exception is System.InvalidOperationException && e.Exception.TargetSite.DeclaringType == typeof(System.Windows.Forms.ListView)) {
            return;
        }
        TorbeRo.Shared.Dialogs.ErrorForm.ShowApplicationError(e.Exception);
    }

    static void CurrentDomainOnUnhandledException(object sender, UnhandledExceptionEventArgs e) {
        Exception exception = null;
        // Exception objects that are not Exception instances are neither logged nor shown.
        if (e.ExceptionObject is Exception) {
            exception = (Exception) e.ExceptionObject;
        }
        if (exception == null)
            return;
        ErrorLogger.Fatal(Properties.Resources.strLogUnhandledException, exception);
        TorbeRo.Shared.Dialogs.ErrorForm.ShowApplicationError(exception);
    }
    /// <summary>
    /// Loads the SSL ignore list from the configured certificate-exceptions path on each call.
    /// </summary>
    static SslIgnoreList WebServerMapContentDelegate() {
        return TorbeRo.Base.Options.Certificates.SslIgnoreListInOptions.Load(OptionsFactory.PathToSSLCerificateExceptions);
    }

}

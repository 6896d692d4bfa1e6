using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Tests.Explorer.MainWindow;
using TorbeRo.Explorer.Console;
using TorbeRo.Client.Options;
using TorbeRo.Explorer.Console.Controls;
using TorbeRo.Explorer.Console.Dialogs;
using TorbeRo.Explorer.Console.Dialogs.EditForm;
using TorbeRo.Explorer.Console.Options;
using TorbeRo.Explorer.Console.UploadRules;
using TorbeRo.Shared.Controls;
using TorbeRo.Shared.Dialogs;
using static Tests.Explorer.Options.OptionsDialogTests;
using Timer = System.Windows.Forms.Timer;

namespace Tests.Explorer.Misc
{
    /// <summary>
    /// The main window (as MainWindowProgram starts it) and the screens of its menu: each job clicks
    /// the menu item and plays the user's part in each window that opens.
    /// </summary>
    public class MiscProgram : MainWindowProgram
    {
        private static ConsoleForm Window
        {
            get { return Application.OpenForms.OfType<ConsoleForm>().Single(); }
        }

        /// <summary>
        /// Tools, Upload rules: a compression rule added for the account, its files of the types
        /// typed in its file types link, then OK. Returns the rules as they are read back from the
        /// rules file.
        /// </summary>
        public string[] AddCompressionRule(string account, string types)
        {
            Click("strUploadRules", new Dictionary<Type, Action<Form>>
            {
                { typeof(UploadRulesDialog), dialog =>
                    {
                        var accounts = Field<AccountComboBox>(dialog, "cbAccounts");
                        accounts.SelectedProfile = OptionsFactory.Factory.Instances.Find(account);
                        Field<Button>(dialog, "btnAdd").PerformClick();
                        ListView rules = Field<ListView>(dialog, "lvRules");
                        rules.Items[rules.Items.Count - 1].Selected = true;
                        Invoke(Field<Control>(dialog, "compression"), "OnFileTypesClicked", null);
                        dialog.DialogResult = DialogResult.OK;
                    } },
                { typeof(RuleDialog), dialog => ((RuleDialog)dialog).AcceptButton.PerformClick() },
                { typeof(SelectFileTypesDialog), dialog =>
                    {
                        Field<RadioButton>(dialog, "m_include").Checked = true;
                        Field<TextBox>(dialog, "m_types").Text = types;
                        dialog.AcceptButton.PerformClick();
                    } },
            });
            return UploadRules.Load((string)typeof(OptionsFactory).GetProperty("PathToRulesConfig", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null)).Rules.Select(r => r.AccountID + ": " + BrowserLauncher.DescribeRule(r, TorbeRo.Base.CloudType.S3)).ToArray();
        }

        /// <summary>
        /// Another edition's settings folder: an S3 account and a compression rule of it.
        /// </summary>
        public void WriteOtherEdition(string settingsFile, string account)
        {
            var other = new Serializer();
            other.SettingsCollection.Add(new S3Settings { Name = account, AWSKey = "AKIAOTHER", AWSSecret = "other" });
            typeof(Serializer).GetMethod("Save", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, new object[] { other, settingsFile });
            UploadRules rules = UploadRules.Load(System.IO.Path.Combine(System.IO.Path.GetDirectoryName(settingsFile), "rules.list"));
            rules.Rules.Add(new TorbeRo.Client.Options.UploadRules.CompressionRules { AccountID = account });
            rules.Save();
        }

        /// <summary>
        /// Tools, Import settings, from that settings file. Returns the accounts and upload rules
        /// the settings then hold.
        /// </summary>
        public string[] ImportSettingsFile(string settingsFile)
        {
            Click("strImportSettingsMenu", new Dictionary<Type, Action<Form>>
            {
                { typeof(ImportSettings), form =>
                    {
                        Field<RadioButton>(form, "m_rbImportSettingsFrom").Checked = true;
                        Field<TextBox>(form, "m_tbImportSettingsPath").Text = settingsFile;
                        ((ImportSettings)form).AcceptButton.PerformClick();
                    } },
            });
            return OptionsFactory.Factory.Instances.Select(a => a.ToString())
                .Concat(OptionsFactory.Factory.UploadRules.Rules.Select(r => r.AccountID + ": " + BrowserLauncher.DescribeRule(r))).ToArray();
        }

        /// <summary>
        /// Help, Register product: name, e-mail and key with OK, then the link that asks for a
        /// key, then Cancel; Help, Licence status; Help, Release licence, while the licence holds
        /// the stored key (as the licence screen leaves it). Returns the messages shown.
        /// </summary>
        public string[] RegisterAndReleaseTheLicence(string name, string email, string key, string storedKey)
        {
            LicenseData.Instance.ActivateKey = storedKey;
            List<string> messages = Click("strRegisterProductMenu", new Dictionary<Type, Action<Form>>
            {
                { typeof(RegisterProduct), form =>
                    {
                        Field<TextBox>(form, "txtUserName").Text = name;
                        Field<TextBox>(form, "txtEmail").Text = email;
                        Field<TextBox>(form, "txtKey").Text = key;
                        form.AcceptButton.PerformClick();
                        form.GetType().GetMethod("linkLabelSendNewRegistrationKey_LinkClicked", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, null });
                        while (Field<bool>(form, "_wait"))
                        {
                            Application.DoEvents();
                            System.Threading.Thread.Sleep(20);
                        }
                        form.DialogResult = DialogResult.Cancel;
                    } },
            });
            messages.AddRange(Click("strLicenseStatusMenu", new Dictionary<Type, Action<Form>>()));
            messages.AddRange(Click("strReleaseLicenseMenu", new Dictionary<Type, Action<Form>>()));
            return messages.ToArray();
        }

        /// <summary>
        /// Help, Create a support report. Returns the package's path and the settings file's.
        /// </summary>
        public string[] CreateSupportReport()
        {
            Click("strSupportReportMenu", new Dictionary<Type, Action<Form>>());
            return new[] { System.IO.Path.Combine(OptionsFactory.ConfigFolder, "SupportReport.zip"), OptionsFactory.PathToConfig };
        }

        /// <summary>
        /// The promo banner's line once it has come, then after each of its buttons ("left",
        /// "right", "close"): the line shown, or "closed" once the banner is hidden.
        /// </summary>
        public string[] CyclePromo(params string[] buttons)
        {
            PromoControl promo = Window.Controls.OfType<PromoControl>().Single();
            var text = Field<Label>(promo, "textLabel");
            var seen = new List<string>();
            string last = string.Empty;
            Func<string> shown = () =>
            {
                DateTime until = DateTime.Now.AddSeconds(10);
                while (DateTime.Now < until && text.Text == last)
                {
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(20);
                }
                return last = text.Text;
            };
            seen.Add(shown());
            foreach (string button in buttons)
            {
                Field<Button>(promo, button + "Button").PerformClick();
                seen.Add(button == "close" ? (promo.Visible ? "shown" : "closed") : shown());
            }
            return seen.ToArray();
        }

        /// <summary>
        /// Tools, Sync folders: a pair added (its form filled in), then Close. Returns the pairs as
        /// they are read back from the sync folders file.
        /// </summary>
        public string[] AddSyncFolder(string name, string localFolder, string account, string remoteFolder)
        {
            Click("strSyncFoldersMenu", new Dictionary<Type, Action<Form>>
            {
                { typeof(SyncFolder), dialog =>
                    {
                        Field<Button>(dialog.Controls.OfType<TabControl>().Single().TabPages[0].Controls[0], "Button_AddAccount").PerformClick();
                        dialog.Close();
                    } },
                { typeof(SyncEditForm), form =>
                    {
                        string[] values = { name, localFolder, account, remoteFolder };
                        string[] boxes = { "nameTextBox", "localFolderTextBox", "accountTextBox", "remoteFolderTextBox" };
                        for (int i = 0; i < boxes.Length; i++)
                            Field<TextBox>(form, boxes[i]).Text = values[i];
                        Field<Button>(form, "btnOK").PerformClick();
                    } },
            });
            string path = (string)typeof(OptionsFactory).GetProperty("PathToSyncConfig", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
            return SyncFolders.Load(path).SettingsCollection.OfType<SyncFolderSettings>().Select(p => string.Join("|", p.Name, p.LocalFolder, p.AccountName, p.RemoteFolder)).ToArray();
        }

        /// <summary>
        /// Commands, Synchronize, answering Yes in the progress window.
        /// </summary>
        public void Synchronize()
        {
            Click("strSynchronize", new Dictionary<Type, Action<Form>>
            {
                { typeof(ProgressForm), form => form.Controls.OfType<Button>().Single(b => b.Name == "closeButton").PerformClick() },
            });
        }

        /// <summary>
        /// The right pane's context menu, Edit a local copy, on its file (with an xdg-open that
        /// opens nothing first on the path); then the copy is written twice in a row, and the
        /// window runs for some seconds.
        /// </summary>
        public void EditLocalCopy(string name, string appended)
        {
            string bin = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "torbero-bin-" + Guid.NewGuid().ToString("N"));
            System.IO.Directory.CreateDirectory(bin);
            System.IO.File.WriteAllText(System.IO.Path.Combine(bin, "xdg-open"), "#!/bin/sh\nexit 0\n");
            System.Diagnostics.Process.Start("chmod", "+x " + bin + "/xdg-open").WaitForExit();
            string path = Environment.GetEnvironmentVariable("PATH");
            Environment.SetEnvironmentVariable("PATH", bin + ":" + path);
            PluginArea pane = Window.Commander.RightArea;
            pane.Select(name);
            pane.ListMenu.Items.OfType<ToolStripMenuItem>().Single(i => i.Text == Text("strEditLocalCopy")).PerformClick();
            Environment.SetEnvironmentVariable("PATH", path);
            LogFileRoller roller = Field<List<LogFileRoller>>(Window.Commander, "m_editedCopies").Single();
            string copy = Field<IShellItem>(roller, "sourceFile").Path;
            System.IO.File.AppendAllText(copy, appended);
            System.IO.File.AppendAllText(copy, appended);
            DateTime until = DateTime.Now.AddSeconds(6);
            while (DateTime.Now < until)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
        }

        /// <summary>
        /// The stored-settings account form as the user goes through its panels: registers the
        /// address, signs in with a wrong password, has a new password mailed, then signs in with
        /// it. Returns what each step showed ("panel: ..." or the message of a message box).
        /// </summary>
        public string[] UseTheSignInPanels(Mailbox mail, string email)
        {
            var seen = new List<string>();
            using (var form = new MIVEVOAccountForm())
            {
                var signIn = Field<SignInToMIVEVOAccount>(form, "m_signIn");
                var register = Field<RegisterMIVEVOAccount>(form, "m_register");
                var script = new Queue<Action>(new Action[]
                {
                    () => Invoke(signIn, "linkSignUp_LinkClicked", seen),
                    () =>
                    {
                        Field<TextBox>(register, "txtEmail").Text = email;
                        Field<Button>(register, "btRegister").PerformClick();
                    },
                    () =>
                    {
                        seen.Add("panel: " + (signIn.Visible ? "sign in " + signIn.GetEmail() : "register"));
                        signIn.SetPassword("wrong");
                        Field<Button>(signIn, "btSignIn").PerformClick();
                    },
                    () => Invoke(signIn, "linkForgotPasssword_LinkClicked", seen),
                    () =>
                    {
                        string line = mail.Wait("mail to " + email);
                        signIn.SetPassword(line.Substring(line.LastIndexOf(' ') + 1));
                        Field<Button>(signIn, "btSignIn").PerformClick();
                    },
                });
                bool busy = false;
                using (var timer = new Timer { Interval = 100 })
                {
                    timer.Tick += (sender, e) =>
                    {
                        Form[] open = Application.OpenForms.Cast<Form>().Where(f => f.Visible && !(f is ConsoleForm) && f.Tag == null).ToArray();
                        Form dialog = open.FirstOrDefault(f => f != form);
                        if (dialog is ForgotPasswordDlg)
                        {
                            dialog.Tag = "answered";
                            ((ForgotPasswordDlg)dialog).EMail = email;
                            dialog.DialogResult = DialogResult.OK;
                        }
                        else if (dialog != null && dialog.GetType().Name == "MessageBoxForm")
                        {
                            dialog.Tag = "answered";
                            seen.Add(Field<string>(dialog, "msgbox_text"));
                            dialog.Close();
                        }
                        else if (dialog == null && open.Contains(form) && script.Count > 0 && !busy)
                        {
                            // A step returns once the windows it opened have closed; the next waits for it.
                            busy = true;
                            Action step = script.Dequeue();
                            form.BeginInvoke(new Action(() => { step(); busy = false; }));
                        }
                    };
                    timer.Start();
                    seen.Add("closed: " + form.ShowDialog());
                }
            }
            return seen.ToArray();
        }

        private static void Invoke(Control control, string handler, List<string> seen)
        {
            control.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { null, null });
        }

        private static string Text(string resource)
        {
            return (string)typeof(ConsoleForm).Assembly.GetType("TorbeRo.Explorer.Console.Properties.Resources")
                .GetProperty(resource, BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
        }

        /// <summary>
        /// Clicks the menu item whose text is that resource; each window that opens meanwhile is
        /// handed, once, to the action for its type.
        /// </summary>
        private static List<string> Click(string resource, Dictionary<Type, Action<Form>> steps)
        {
            var messages = new List<string>();
            string text = Text(resource);
            ToolStripMenuItem item = Window.MenuItems.OfType<ToolStripMenuItem>().SelectMany(m => m.DropDownItems.OfType<ToolStripMenuItem>()).Single(i => i.Text == text);
            var done = new List<Form>();
            using (var timer = new Timer { Interval = 100 })
            {
                timer.Tick += (sender, e) =>
                {
                    foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
                    {
                        if (form.Visible && !done.Contains(form) && form.GetType().Name == "MessageBoxForm")
                        {
                            done.Add(form);
                            messages.Add(Field<string>(form, "msgbox_text"));
                            form.Close();
                        }
                        Action<Form> step;
                        if (form.Visible && !done.Contains(form) && steps.TryGetValue(form.GetType(), out step))
                        {
                            done.Add(form);
                            // After the tick: a step that opens a dialog must not block the timer.
                            form.BeginInvoke(step, form);
                        }
                    }
                };
                timer.Start();
                item.PerformClick();
            }
            return messages;
        }
    }
}

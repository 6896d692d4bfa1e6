using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Tests.Explorer.Options;
using TorbeRo.Base.Options;
using TorbeRo.Client.MIVEVO;
using TorbeRo.Shared.Controls;
using TorbeRo.Shared.Dialogs;
using Timer = System.Windows.Forms.Timer;
using StoredSettingsServiceOptions = TorbeRo.Explorer.Console.Controls.Options.StoredSettingsServiceOptions;

namespace Tests.Explorer.SignIn
{
    /// <summary>
    /// AccountService as the explorer uses it, run in the stand-in's application domain. Each call
    /// returns null when it succeeds, or the exception's type and message.
    /// </summary>
    public class SignInProgram : MarshalByRefObject
    {
        public int AuthenticationAsked { get; private set; }

        public SignInProgram()
        {
            AccountService.GetInstance().AddAuthenticationNeeded(OnAuthenticationNeeded);
        }

        /// <summary>
        /// As Main's handler: signs in with the stored e-mail and password, cancels without them.
        /// </summary>
        private void OnAuthenticationNeeded(object sender, MivevoSignInArgs a)
        {
            AuthenticationAsked++;
            if (string.IsNullOrEmpty(GeneralOptions.Instance.CBLEMail) || string.IsNullOrEmpty(GeneralOptions.Instance.MIVEVOPassword))
            {
                a.CancelLogin = true;
                return;
            }
            AccountService.GetInstance().SignIn(GeneralOptions.Instance.CBLEMail, GeneralOptions.Instance.MIVEVOPassword);
        }

        public void StoreCredentials(string email, string password)
        {
            GeneralOptions.Instance.CBLEMail = email;
            GeneralOptions.Instance.MIVEVOPassword = password;
        }

        public string SignIn(string email, string password)
        {
            return Run(() => AccountService.GetInstance().SignIn(email, password));
        }

        public string SignOut()
        {
            return Run(() => AccountService.GetInstance().SignOut());
        }

        public string Sync()
        {
            return Run(() => AccountService.GetInstance().Sync());
        }

        /// <summary>
        /// The Options dialog's Stored settings service page: its sign-in link, then its sign-out
        /// link, as the user clicks them. Returns the view the page shows after each.
        /// </summary>
        public string SignInAndOutOnTheOptionsPage()
        {
            SettingsTests.UseFreshSettingsFolder();
            using (var dialog = OptionsDialogTests.OpenOptions())
            {
                var page = OptionsDialogTests.Field<StoredSettingsServiceOptions>(dialog, "_storedSettingsServiceOptions");
                Panel top = OptionsDialogTests.Field<Panel>(page, "m_topPanel");
                Click(page, "m_youAreNotSignedIn_SignInLinkLabelClick");
                string signedIn = top.Controls[0].GetType().Name + ": " + OptionsDialogTests.Field<Label>(top.Controls[0], "_lblSignedIn").Text;
                Click(page, "m_youAreSignedIn_SignOutLinkLabelClick");
                return signedIn + ", " + top.Controls[0].GetType().Name;
            }
        }

        /// <summary>
        /// The sign-in panel's forgotten-password link, answered with the address: the windows it
        /// opened, then what escaped the click (empty when nothing did).
        /// </summary>
        public string ForgotPassword(string email)
        {
            AccountFilterSettings.ProductIcon = TorbeRo.Explorer.Console.Options.OptionsFactory.ProductIcon;
            var seen = new List<string>();
            var timer = new Timer { Interval = 100 };
            timer.Tick += (sender, e) =>
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible && f.DialogResult == DialogResult.None).ToList())
                {
                    seen.Add(form.GetType().Name);
                    var dialog = form as ForgotPasswordDlg;
                    if (dialog != null)
                        dialog.EMail = email;
                    form.DialogResult = DialogResult.OK;
                }
            };
            timer.Start();
            using (var host = new Form())
            {
                var panel = new SignInToMIVEVOAccount();
                host.Controls.Add(panel);
                host.Show();
                string escaped = Run(() => typeof(SignInToMIVEVOAccount).GetMethod("linkForgotPasssword_LinkClicked", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(panel, new object[] { null, null }));
                timer.Dispose();
                return string.Join(",", seen) + "|" + escaped;
            }
        }

        private static void Click(StoredSettingsServiceOptions page, string handler)
        {
            typeof(StoredSettingsServiceOptions).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(page, new object[] { null, EventArgs.Empty });
        }

        private static string Run(Action action)
        {
            try
            {
                action();
                return null;
            }
            catch (Exception ex)
            {
                return ex.GetType().Name + ": " + ex.Message;
            }
        }
    }
}

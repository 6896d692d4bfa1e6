using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using TorbeRo.Explorer.Console.Options;

namespace Tests.Explorer.Licence
{
    /// <summary>
    /// The explorer's licence classes, as Main and its screens call them, run in the stand-in's
    /// application domain.
    /// </summary>
    public class LicenceProgram : MarshalByRefObject
    {
        public LicenceProgram()
        {
            // As Main does before it reaches the licence.
            AccountFilterSettings.ProductName = OptionsFactory.ProductName;
        }

        public string RunCommandLine(params string[] args)
        {
            TextWriter console = Console.Out;
            var output = new StringWriter();
            Console.SetOut(output);
            try
            {
                CommandLineRunner.Run(args);
            }
            finally
            {
                Console.SetOut(console);
            }
            return output.ToString();
        }

        /// <summary>
        /// Shows the about box as "-aboutbox" does and returns its title and texts once it is up.
        /// </summary>
        public string ShowAboutBox()
        {
            string seen = null;
            var timer = new Timer { Interval = 300 };
            timer.Tick += (s, e) =>
            {
                timer.Stop();
                foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                {
                    seen = form.Text + "|" + string.Join("|", form.Controls.Cast<Control>().Select(c => c.Text));
                    form.Close();
                }
            };
            timer.Start();
            StartupDialogs.ShowAboutBox(null);
            return seen;
        }

        public string Activate(string email, string key)
        {
            string message;
            return LicenseChecker<ActivationProduct>.Activate(email, key, out message) + " " + message;
        }

        public string RequestTrial(string email)
        {
            string message;
            DateTime? expires;
            return LicenseChecker<ActivationProduct>.GetTrialService().RequestTrial(email, string.Empty, true, out message, out expires) + " " + expires + message;
        }

        public string GetActivationRequest(string email, string key)
        {
            return LicenseChecker<ActivationProduct>.GetActivationRequest(email, key);
        }

        public bool ActivateOffline(string email, string key, string response)
        {
            return LicenseChecker<ActivationProduct>.ActivateOffline(email, key, response);
        }

        public LicenseStatus GetStatus()
        {
            return ((LicenseHelper)LicenseChecker<ActivationProduct>.GetActivation()).GetStatus();
        }

        /// <summary>
        /// The e-mail and key as the licence screen leaves them after a refused activation (not
        /// saved to the licence file here), then Main's check.
        /// </summary>
        public bool IsRegisteredWith(string email, string key)
        {
            LicenseData.Instance.UserEmail = email;
            LicenseData.Instance.ActivateKey = key;
            return LicenseChecker<ActivationProduct>.IsRegistered();
        }
    }
}

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using TorbeRo.Explorer.Console.Dialogs;
using TorbeRo.Explorer.Console.Options;
using Timer = System.Windows.Forms.Timer;

namespace Tests.Explorer.Start
{
    /// <summary>
    /// Runs in an application domain whose .config points the licence services at the stand-in:
    /// Program.Main as a user starts it, or the licence screen as Main creates it. Every window
    /// that opens meanwhile is noted ("type|title|message or control texts") and closed.
    /// </summary>
    public class StartProgram : MarshalByRefObject
    {
        private readonly List<string> m_seen = new List<string>();
        private Form m_keep;
        private readonly List<Form> m_cancelled = new List<Form>();

        /// <summary>
        /// The licence screen that Main shows is closed with its Cancel button, pressed once.
        /// </summary>
        public bool CancelLicenceScreen { get; set; }

        /// <summary>
        /// The program's data folder (settings, log) is moved under dataHome.
        /// </summary>
        public void UseDataHome(string dataHome)
        {
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", dataHome);
        }

        /// <summary>
        /// The interface language kept in the settings, which Main reads.
        /// </summary>
        public void StoreLanguage(string language)
        {
            OptionsFactory.Factory.Serializer.GeneralOptions.Language = language;
            OptionsFactory.Factory.SaveSettings(false);
        }

        public string LogText()
        {
            string file = LoggingOptions.DefaultLogPath;
            using (var stream = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (var reader = new StreamReader(stream))
            {
                return reader.ReadToEnd();
            }
        }

        /// <summary>
        /// Program.Main(args), with its console output; the windows it opens are noted and closed.
        /// </summary>
        public string RunMain(params string[] args)
        {
            TextWriter console = System.Console.Out;
            var output = new StringWriter();
            System.Console.SetOut(output);
            Timer timer = CloseNewWindows();
            try
            {
                MethodInfo main = typeof(AccountFilterSettings).Assembly.GetType("Program").GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static);
                main.Invoke(null, new object[] { args });
            }
            finally
            {
                timer.Dispose();
                System.Console.SetOut(console);
            }
            return output.ToString();
        }

        /// <summary>
        /// The licence command line called directly, with its console output.
        /// </summary>
        public string RunLicenceCommandLine(params string[] args)
        {
            TextWriter console = System.Console.Out;
            var output = new StringWriter();
            System.Console.SetOut(output);
            try
            {
                CommandLineRunner.Run(args);
            }
            finally
            {
                System.Console.SetOut(console);
            }
            return output.ToString();
        }

        public string BuyUrl()
        {
            return LicenseChecker<ActivationProduct>.GetBuyUrl();
        }

        public string[] Seen()
        {
            return m_seen.ToArray();
        }

        /// <summary>
        /// Shows the licence screen as Main creates it; it stays open for the Do* calls.
        /// </summary>
        public void ShowLicenceScreen()
        {
            AccountFilterSettings.ProductIcon = OptionsFactory.ProductIcon;
            m_keep = new UnregisteredForm();
            m_keep.Show();
            Application.DoEvents();
        }

        public void Type(string field, string text)
        {
            Field<TextBox>(field).Text = text;
        }

        public bool Enabled(string button)
        {
            return Field<Button>(button).Enabled;
        }

        /// <summary>
        /// Clicks a button or link of the licence screen and waits until the screen is no longer
        /// busy and every window the click opened is closed.
        /// </summary>
        public string[] Click(string control)
        {
            m_seen.Clear();
            Timer timer = CloseNewWindows();
            try
            {
                object target = Field<Control>(control);
                if (target is Button)
                {
                    ((Button)target).PerformClick();
                }
                else
                {
                    MethodInfo handler = typeof(UnregisteredForm).GetMethod(control + "_LinkClicked", BindingFlags.NonPublic | BindingFlags.Instance);
                    handler.Invoke(m_keep, new object[] { target, null });
                }
                DateTime until = DateTime.Now.AddSeconds(20);
                while (DateTime.Now < until && (Busy() || Application.OpenForms.Count > 1))
                {
                    Application.DoEvents();
                    Thread.Sleep(20);
                }
            }
            finally
            {
                timer.Dispose();
            }
            return m_seen.ToArray();
        }

        public void CloseLicenceScreen()
        {
            if (m_keep != null)
            {
                m_keep.Close();
                m_keep.Dispose();
                m_keep = null;
            }
        }

        private bool Busy()
        {
            return (bool)typeof(UnregisteredForm).GetField("m_isBusy", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(m_keep);
        }

        private T Field<T>(string name)
        {
            return (T)typeof(UnregisteredForm).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(m_keep);
        }

        /// <summary>
        /// The texts of a window's controls; a tab control gives the names of its pages.
        /// </summary>
        private static IEnumerable<string> Texts(Control parent)
        {
            foreach (Control control in parent.Controls)
            {
                var tabs = control as TabControl;
                if (tabs != null)
                {
                    yield return "tabs:" + string.Join(",", tabs.TabPages.Cast<TabPage>().Select(p => p.Name));
                    continue;
                }
                if (!string.IsNullOrEmpty(control.Text))
                    yield return control.Text;
                foreach (string text in Texts(control))
                    yield return text;
            }
        }

        private Timer CloseNewWindows()
        {
            var timer = new Timer { Interval = 250 };
            timer.Tick += (s, e) =>
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (form == m_keep || !form.Visible)
                        continue;
                    FieldInfo message = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                    string texts = message != null ? (string)message.GetValue(form) : string.Join("|", Texts(form));
                    m_seen.Add(form.GetType().Name + "|" + form.Text + "|" + texts);
                    if (CancelLicenceScreen && form is UnregisteredForm && !m_cancelled.Contains(form))
                    {
                        m_cancelled.Add(form);
                        ((Button)form.CancelButton).PerformClick();
                    }
                    else
                        form.Close();
                }
            };
            timer.Start();
            return timer;
        }
    }
}

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using TorbeRo.Base;
using TorbeRo.Client.Command;
using TorbeRo.Client.Options;
using TorbeRo.Explorer.Console;
using TorbeRo.Explorer.Console.Controls;
using TorbeRo.Explorer.Console.Dialogs;
using TorbeRo.Explorer.Console.Options;
using Timer = System.Windows.Forms.Timer;

namespace Tests.Explorer.MainWindow
{
    /// <summary>
    /// The main window as Main creates it after the licence check, in a domain whose .config points
    /// the services at the test's servers. Dialogs it opens are answered: the progress window with
    /// Yes, a question with the next planned answer; each is noted ("type|text").
    /// </summary>
    public class MainWindowProgram : MarshalByRefObject
    {
        protected readonly List<string> m_seen = new List<string>();
        private readonly Queue<DialogResult> m_answers = new Queue<DialogResult>();
        protected ConsoleForm m_form;

        public void Start(string dataHome, bool checkForNewVersion)
        {
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", dataHome);
            AccountFilterSettings.ProductIcon = OptionsFactory.ProductIcon;
            OptionsFactory.Factory.Serializer.GeneralOptions.CheckForNewVersion = checkForNewVersion;
            using (AnswerDialogs())
            {
                m_form = new ConsoleForm();
                m_form.Show();
                Pump(() => false, 1);
            }
        }

        public void AddS3Account(string name)
        {
            OptionsFactory.Factory.AddSettings(new S3Settings { Name = name, AWSKey = "AKIAEXAMPLE", AWSSecret = "secret", RequestStyle = TorbeRo.Base.HttpUtil.RequestStyle.Path });
            OptionsFactory.Factory.SaveSettings(false);
        }

        public void Answer(params DialogResult[] answers)
        {
            foreach (DialogResult answer in answers)
                m_answers.Enqueue(answer);
        }

        public void AskBeforeClosingTab()
        {
            OptionsFactory.Factory.Serializer.GeneralOptions.AskBeforeClosingTab = true;
        }

        public void SetOverwrite(TorbeRo.Base.Options.OverwriteAction action)
        {
            AppConfig.Current.CurrentOptions.CopyMoveOptions.OverwriteAction = action;
        }

        public void Open(bool left, string account, string path)
        {
            Area(left).Open(OptionsFactory.Factory.Instances.Find(account), null, path);
        }

        public string[] Rows(bool left)
        {
            return Area(left).Rows.Cast<ListViewItem>().Select(r => r.Text).OrderBy(t => t).ToArray();
        }

        public string Status(bool left)
        {
            return Area(left).StatusText;
        }

        public string PathText(bool left)
        {
            return Area(left).PathText;
        }

        /// <summary>
        /// A command of the menu on the named rows of a pane; returns the windows it opened.
        /// </summary>
        public string[] Command(bool left, CommandType type, string argument, params string[] names)
        {
            m_seen.Clear();
            Area(left).Select(names);
            m_form.Commander.ActiveArea = Area(left);
            using (Timer timer = AnswerDialogs())
            {
                if (argument == null)
                    m_form.Commander.RequestCommand(type, null);
                else if (type == CommandType.Rename)
                    Area(left).RequestCommand(type, null, argument);
                else
                    m_form.Commander.RequestCommand(type, argument);
            }
            return m_seen.ToArray();
        }

        /// <summary>
        /// A report tab over the left pane's folder (and the right one's, to compare); its rows once
        /// it has read them all.
        /// </summary>
        public string[] Report(string kind)
        {
            Control view;
            if (kind == "compare")
            {
                view = new CompareArea(m_form.Commander.LeftArea.CurrentFolder, m_form.Commander.RightArea.CurrentFolder);
                m_form.Commander.Tabs.AddCompareTab((CompareArea)view);
            }
            else if (kind == "capacity")
            {
                var report = new TorbeRo.Explorer.Console.Capacity.CapacityReport(m_form.Commander.LeftArea.CurrentFolder);
                m_form.Commander.Tabs.AddCapacityReportTab(report);
                Pump(() => !report.IsBusy, 20);
                view = report;
            }
            else
            {
                var report = new SecurityAccessment(m_form.Commander.LeftArea.CurrentFolder);
                m_form.Commander.Tabs.AddSecurityAssessmentTab(report);
                Pump(() => !report.IsBusy, 20);
                view = report;
            }
            var list = view.Controls.OfType<ListView>().Single();
            return list.Items.Cast<ListViewItem>().Select(r => string.Join("|", r.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text))).ToArray();
        }

        public void NewTab()
        {
            m_form.Commander.Tabs.AddNewTab();
            Pump(() => false, 1);
        }

        /// <summary>
        /// Closes the selected tab; the question asked first gets the next planned answer.
        /// </summary>
        public string[] CloseTab()
        {
            m_seen.Clear();
            using (AnswerDialogs())
                m_form.Commander.Tabs.CloseCurrentTab();
            return m_seen.ToArray();
        }

        /// <summary>
        /// The selected tab's label, or null when the strip no longer holds the selected tab.
        /// </summary>
        public string SelectedTab()
        {
            var strip = m_form.Commander.Tabs.Controls.OfType<TabStrip>().Single();
            var selected = strip.GetSelectedTab() as TabButton;
            return strip.Items.Contains(selected) ? selected.LeftText + ">" + selected.RightText : null;
        }

        /// <summary>
        /// Takes public access off an object of the pane's folder, as the security report's state does.
        /// </summary>
        public void RevokePublicAccess(bool left, string name)
        {
            new PublicAccessState(Area(left).CurrentFolder.CreateItem(name)).RevokePublicAccess();
        }

        /// <summary>
        /// The tabs' labels, left to right, the add button left out.
        /// </summary>
        public string[] Tabs()
        {
            var strip = m_form.Commander.Tabs.Controls.OfType<ToolStrip>().Single();
            return strip.Items.OfType<TabButton>().Where(t => !t.IsAddButton && !(t is ReportTabButton)).Select(t => t.LeftText + ">" + t.RightText).ToArray();
        }

        /// <summary>
        /// Waits until the update check started with the window is done; the new-version item's
        /// visibility and the windows it opened.
        /// </summary>
        public string UpdateCheck()
        {
            using (AnswerDialogs())
                Pump(() => m_seen.Any(seen => seen.StartsWith("AdvancedMessageBox|")), 10);
            return m_form.qU.Available + ";" + string.Join(";", m_seen);
        }

        /// <summary>
        /// Help, Check for updates: the new-version item's visibility and the windows it opened. A
        /// checking window still open ten seconds after it showed is noted and closed.
        /// </summary>
        public string CheckForUpdates()
        {
            m_seen.Clear();
            string text = TorbeRo.Explorer.Console.Properties.Resources.strCheckForUpdates;
            ToolStripItem item = m_form.MenuItems.OfType<ToolStripMenuItem>().SelectMany(m => m.DropDownItems.OfType<ToolStripItem>()).Single(i => i.Text == text);
            DateTime? shown = null;
            using (AnswerDialogs())
            using (var watchdog = new Timer { Interval = 100 })
            {
                watchdog.Tick += (sender, e) =>
                {
                    var checking = Application.OpenForms.OfType<TorbeRo.Shared.Dialogs.ErrorForm>().FirstOrDefault(f => f.Visible && f.ShowProgressBar);
                    shown = checking == null ? null : shown ?? DateTime.Now;
                    if (checking != null && DateTime.Now > shown.Value.AddSeconds(10))
                    {
                        m_seen.Add("ErrorForm|still open");
                        checking.DialogResult = DialogResult.Cancel;
                    }
                };
                watchdog.Start();
                item.PerformClick();
                // The new-version box may open after the checking window has closed.
                Pump(() => m_seen.Count > 0, 10);
            }
            return m_form.qU.Available + ";" + string.Join(";", m_seen);
        }

        public void Close()
        {
            m_form.Close();
            m_form.Dispose();
            Pump(() => false, 1);
        }

        protected PluginArea Area(bool left)
        {
            return left ? m_form.Commander.LeftArea : m_form.Commander.RightArea;
        }

        protected static void Pump(Func<bool> done, int seconds)
        {
            DateTime until = DateTime.Now.AddSeconds(seconds);
            while (DateTime.Now < until && !done())
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        /// <summary>
        /// A test's own handling of a dialog that opens; true when it handled the form.
        /// </summary>
        protected virtual bool Drive(Form form)
        {
            return false;
        }

        /// <summary>
        /// Answers each dialog that opens: Yes on the progress window's question, the next planned
        /// answer on any other.
        /// </summary>
        protected Timer AnswerDialogs()
        {
            var timer = new Timer { Interval = 100 };
            timer.Tick += (sender, e) =>
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
                {
                    if (form == m_form || !form.Visible || form.Tag != null || Drive(form))
                        continue;
                    var progress = form as ProgressForm;
                    if (progress != null)
                    {
                        // Yes while it asks; Close once it shows that a command failed.
                        Button yes = progress.Controls.OfType<Button>().Single(b => b.Name == "closeButton");
                        Button close = progress.Controls.OfType<Button>().Single(b => b.Name == "yesButton");
                        string text = progress.Controls.OfType<Label>().First().Text;
                        if (yes.Visible && !m_seen.Contains("ProgressForm|" + text))
                        {
                            m_seen.Add("ProgressForm|" + text);
                            yes.PerformClick();
                        }
                        else if (!yes.Visible && close.Text == "Close")
                        {
                            m_seen.Add("ProgressForm|" + text);
                            close.PerformClick();
                        }
                        continue;
                    }
                    var task = form as TorbeRo.Shared.Dialogs.ErrorForm;
                    if (task != null && task.ShowProgressBar)
                        continue;
                    form.Tag = "answered";
                    m_seen.Add(form.GetType().Name + "|" + string.Join(" ", form.Controls.OfType<Control>().Select(c => c.Text)));
                    form.DialogResult = m_answers.Count > 0 ? m_answers.Dequeue() : DialogResult.Cancel;
                }
            };
            timer.Start();
            return timer;
        }
    }
}

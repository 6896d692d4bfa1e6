using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Amazon.S3.Model;
using TorbeRo.Client.Command;
using TorbeRo.Client.Options;
using TorbeRo.Explorer.Console;
using TorbeRo.Explorer.Console.CloudFront;
using PluginArea = TorbeRo.Explorer.Console.Controls.PluginArea;
using CloudFrontAccessLog = TorbeRo.Explorer.Console.Controls.CloudFrontAccessLog;
using TorbeRo.Explorer.Console.Controls.LogViewer;
using TorbeRo.Explorer.Console.Controls.Options;
using TorbeRo.Explorer.Console.Dialogs;
using TorbeRo.Explorer.Console.Options;
using TorbeRo.Explorer.Console.Wizard.Base;
using TorbeRo.Explorer.Console.Wizard.Distribution;
using Timer = System.Windows.Forms.Timer;

namespace Tests.Explorer.CloudFront
{
    /// <summary>
    /// Runs in an application domain whose .config points S3 and CloudFront at moto, as
    /// TorbeRo.exe.config does: opens the screens as their hosts do and answers their questions Yes.
    /// </summary>
    public class CloudFrontProgram : MarshalByRefObject
    {
        private CloudSession m_session;
        private ConsoleForm m_window;

        public void UseDataHome(string dataHome)
        {
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", dataHome);
            AccountFilterSettings.ProductIcon = TorbeRo.Explorer.Console.Options.OptionsFactory.ProductIcon;
            m_session = new CloudSession(new S3Settings { Name = "cf", AWSKey = "key", AWSSecret = Settings.Encrypt("secret") });
            // The settings folder, as adding the account leaves it (logs.db is kept there).
            System.IO.Directory.CreateDirectory(OptionsFactory.ConfigFolder.Replace('\\', System.IO.Path.DirectorySeparatorChar));
        }

        /// <summary>
        /// Closes the window the tests kept open, so that unloading the domain leaves no form to
        /// the finalizer.
        /// </summary>
        public void Close()
        {
            if (m_window != null)
            {
                m_window.Close();
                m_window.Dispose();
            }
        }

        private static T Field<T>(object owner, string name)
        {
            for (Type type = owner.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo field = type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (field != null)
                    return (T)field.GetValue(owner);
            }
            throw new MissingFieldException(name);
        }

        private static void Until(Func<bool> done)
        {
            for (int i = 0; i < 600 && !done(); i++)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(50);
            }
            if (!done())
                throw new TimeoutException();
        }

        /// <summary>
        /// A web distribution of a bucket, as the wizard makes it; its id.
        /// </summary>
        public string CreateWebDistribution(string bucket)
        {
            m_session.Client.PutBucket(bucket);
            var request = new DistributionUpdateRequest { Context = m_session, Origin = bucket + ".s3.amazonaws.com", DistributionCname = new string[0], DistributionEnabled = true };
            return new DistributionFactory(m_session).Create(request, false).GetId();
        }

        /// <summary>
        /// Opens a distribution's properties (a new one's when id is null) as a bucket's CloudFront
        /// item does, lets edit change the pages once they are read, presses OK, answers Yes and
        /// waits for the command.
        /// </summary>
        public void EditInProperties<T>(string bucket, string id, Action<T> edit) where T : BaseProperties, IRemoteNode, new()
        {
            var dialog = new T();
            dialog.LoadItem(new BucketItem2(m_session, (S3Folder)m_session.ConnectedBucket, bucket));
            dialog.SetName(id);
            dialog.Show();
            Until(() => Field<TabControl>(dialog, "tabOptions").TabPages.Cast<TabPage>().All(t => ((IBackgroundPage)t.Controls[0]).IsInit));
            edit(dialog);
            var yes = new Timer { Interval = 100 };
            yes.Tick += delegate
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f != dialog && f.Modal).ToList())
                    form.DialogResult = DialogResult.Yes;
            };
            yes.Start();
            Field<Button>(dialog, "btnOK").PerformClick();
            yes.Dispose();
            Until(() => CommandDispatcher.GetInstance().GetCommandQueues().Count == 0);
            dialog.Dispose();
        }

        /// <summary>
        /// Changes CNAMEs, enabled, default root and TTL on the basic page, and turns logging on.
        /// </summary>
        public string EditWebDistribution(string bucket, string id, string cnames, string logBucket)
        {
            m_session.Client.PutBucket(logBucket);
            EditInProperties<DistributionProperties>(bucket, id, dialog =>
            {
                DistributionOptions basic = Field<DistributionOptions>(dialog, "distributionOptions");
                Field<TextBox>(basic, "cnamesTextBox").Text = cnames;
                Field<CheckBox>(basic, "enabledCheckBox").Checked = false;
                Field<TextBox>(basic, "defaultRootTextBox").Text = "index.html";
                Field<TTLOptions>(basic, "ttlOptions").SetTotalSeconds(3600);
                basic.MarkDirty(null);
                CloudFrontLoggingOptions logging = Field<CloudFrontLoggingOptions>(dialog, "cloudFrontLoggingOptions");
                DistributionLogging control = Field<DistributionLogging>(logging, "loggingControl");
                control.Apply(new LoggingSettings(null));
                Field<CheckBox>(control, "m_enabled").Checked = true;
                Field<ComboBox>(control, "m_bucket").Text = logBucket;
                Field<TextBox>(control, "m_prefix").Text = "cf/";
                logging.MarkChanged(true);
            });
            return Describe(id);
        }

        /// <summary>
        /// Clicks the basic page's disable link (which deletes the distribution) and presses OK.
        /// </summary>
        public void DeleteWebDistribution(string bucket, string id)
        {
            EditInProperties<DistributionProperties>(bucket, id, dialog => Click(Field<DistributionOptions>(dialog, "distributionOptions"), "OnDisableClicked"));
        }

        private static void Click(DistributionOptions page, string link)
        {
            page.GetType().GetMethod(link, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(page, new object[] { null, null });
        }

        /// <summary>
        /// Makes a streaming distribution of the bucket through its properties (enable, origin,
        /// CNAMEs), changes its CNAMEs and disables it, then deletes it with the disable link; what
        /// the service held after each step.
        /// </summary>
        public string[] StreamingDistributionLifetime(string bucket)
        {
            m_session.Client.PutBucket(bucket);
            var item = new BucketItem2(m_session, (S3Folder)m_session.ConnectedBucket, bucket);
            Func<string> state = () => string.Join(";", item.GetStreamingDistributions().Select(d =>
                string.Join(",", d.GetConfig().GetCnames()) + "|" + d.GetConfig().IsEnabled() + "|" + d.GetBucketName()));
            Action<StreamingDistributionProperties, string, bool> basic = (dialog, cnames, enabled) =>
            {
                StreamingDistributionOptions page = Field<StreamingDistributionOptions>(dialog, "streamingDistributionOptions");
                Field<TextBox>(page, "originTextBox").Text = bucket + ".s3.amazonaws.com";
                Field<TextBox>(page, "cnamesTextBox").Text = cnames;
                Field<CheckBox>(page, "enabledCheckBox").Checked = enabled;
                page.MarkDirty(null);
            };
            EditInProperties<StreamingDistributionProperties>(bucket, null, dialog =>
            {
                Click(Field<StreamingDistributionOptions>(dialog, "streamingDistributionOptions"), "OnEnableClicked");
                basic(dialog, "s.example.com", true);
            });
            string created = state();
            EditInProperties<StreamingDistributionProperties>(bucket, item.GetStreamingDistributions()[0].GetId(), dialog => basic(dialog, "t.example.com" + Environment.NewLine + "u.example.com", false));
            string edited = state();
            EditInProperties<StreamingDistributionProperties>(bucket, item.GetStreamingDistributions()[0].GetId(),
                dialog => Click(Field<StreamingDistributionOptions>(dialog, "streamingDistributionOptions"), "OnDisableClicked"));
            return new[] { created, edited, state() };
        }

        /// <summary>
        /// Clicks an entry of the CloudFront item of the explorer's pane menu (the window as Main
        /// makes it after the licence check) on the bucket's row; while it runs, act tells what to do
        /// on each window on top (null: answer Yes); then waits for the commands it sent.
        /// </summary>
        private void CloudFrontMenu(string bucket, int entry, Func<Form, Action> act)
        {
            if (m_window == null)
            {
                OptionsFactory.Factory.Serializer.GeneralOptions.CheckForNewVersion = false;
                m_window = new ConsoleForm();
                m_window.Show();
            }
            PluginArea pane = m_window.Commander.LeftArea;
            pane.Open(m_session, null, string.Empty);
            pane.Select(bucket);
            bool pending = false;
            using (var timer = new Timer { Interval = 100 })
            {
                timer.Tick += delegate
                {
                    Form top = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible);
                    if (pending || top == null)
                        return;
                    Action action = act(top) ?? (() => top.DialogResult = DialogResult.Yes);
                    pending = true;
                    top.BeginInvoke((MethodInvoker)delegate { pending = false; action(); });
                };
                timer.Start();
                pane.ListMenu.Items.OfType<DistributionMenu>().Single().DropDownItems[entry].PerformClick();
            }
            Until(() => CommandDispatcher.GetInstance().GetCommandQueues().Count == 0);
        }

        /// <summary>
        /// Makes a web distribution of the bucket through the wizard (the bucket as origin, CNAMEs,
        /// private content through the origin access identity it makes for the bucket):
        /// "CNAMEs|the identity is the bucket's|the review names the bucket and the identity".
        /// </summary>
        public string CreateThroughWizard(string bucket, string cnames)
        {
            m_session.Client.PutBucket(bucket);
            string review = null;
            CloudFrontMenu(bucket, 0, form =>
            {
                var wizard = form as DistributionWizard;
                if (wizard == null)
                    return null;
                WizardStep step = wizard.CurrentStep;
                return () =>
                {
                    if (step is Origin)
                        Field<TextBox>(step, "txtCname").Text = cnames;
                    else if (step is TorbeRo.Explorer.Console.Wizard.Distribution.PrivateContent)
                        ((TorbeRo.Explorer.Console.Wizard.Distribution.PrivateContent)step).PrivateContentEnabled = true;
                    else
                        review = step.Controls[0].Text;
                    wizard.ButtonNext.PerformClick();
                };
            });
            DistributionDetails config = new BucketItem2(m_session, null, bucket).GetDistributions().Single().GetConfig();
            KeyPair identity = m_session.GetOriginAccessIdentities().Values.Single();
            return string.Join(",", config.GetCnames()) + "|" + identity.GetComment().EndsWith(bucket) + "|" + (review.Contains(bucket) && review.Contains(identity.GetId()));
        }

        /// <summary>
        /// Opens the bucket's distribution from the CloudFront item (edit wizard, properties) and adds
        /// a path pattern through its dialog, which refuses OK while the pattern is empty:
        /// "refused|pattern>target origin's domain" as the service holds it.
        /// </summary>
        public string AddPathPattern(string bucket, string pattern)
        {
            bool added = false, refused = false;
            CloudFrontMenu(bucket, 2, form =>
            {
                if (form is DistributionWizard)
                    return () => ((DistributionWizard)form).ButtonNext.PerformClick();
                if (form is PathPatternDialog)
                    return () =>
                    {
                        TextBox text = Field<TextBox>(Field<PathPatternControl>(form, "pathPatternControl"), "txtPathPattern");
                        text.Text = pattern;
                        text.Text = string.Empty;
                        refused = !Field<Button>(form, "btnOK").Enabled;
                        text.Text = pattern;
                        Field<Button>(form, "btnOK").PerformClick();
                    };
                if (form is DistributionProperties)
                    return () =>
                    {
                        if (!Field<TabControl>(form, "tabOptions").TabPages.Cast<TabPage>().All(t => ((IBackgroundPage)t.Controls[0]).IsInit))
                            return;
                        if (added)
                        {
                            Field<Button>(form, "btnOK").PerformClick();
                            return;
                        }
                        added = true;
                        PathPatternOptions page = Field<PathPatternOptions>(form, "pathPatternOptions");
                        Field<TabControl>(form, "tabOptions").SelectedTab = (TabPage)page.Parent;
                        Field<Button>(page, "m_add").PerformClick();
                    };
                return null;
            });
            DistributionDetails config = new BucketItem2(m_session, null, bucket).GetDistributions().Single().GetConfig();
            return refused + "|" + string.Join(",", config.GetCacheBehaviors().Select(b =>
                b.GetPathPattern() + ">" + config.GetOrigins().Single(o => o.GetId() == b.GetTargetOriginId()).GetDomainName()));
        }

        /// <summary>
        /// The wizard's origin step with a custom origin and no name for it (can it go on?), and an
        /// Enter typed after ten CNAMEs (is it kept out?).
        /// </summary>
        public bool[] WizardRefusals(string bucket)
        {
            m_session.Client.PutBucket(bucket);
            using (var wizard = new DistributionWizard(new BucketItem2(m_session, (S3Folder)m_session.ConnectedBucket, bucket), false))
            {
                wizard.Show();
                var origin = (Origin)wizard.CurrentStep;
                Field<RadioButton>(origin, "rbNonS3Origin").Checked = true;
                bool nextWithoutOrigin = wizard.ButtonNext.Enabled;
                TextBox cnames = Field<TextBox>(origin, "txtCname");
                cnames.Text = string.Join(Environment.NewLine, Enumerable.Range(1, 10).Select(i => "c" + i + ".example.com"));
                var enter = new KeyEventArgs(Keys.Enter);
                typeof(Origin).GetMethod("HandlerKeyDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(origin, new object[] { cnames, enter });
                return new[] { nextWithoutOrigin, !enter.SuppressKeyPress };
            }
        }

        /// <summary>
        /// Puts two days of server access logs of the bucket into its log bucket, opens the
        /// bucket's access log from its CloudFront item and reads the chart once the view has read
        /// them: requests and bytes of the day before yesterday, then of yesterday.
        /// </summary>
        public double[] BucketAccessLog(string bucket, string logBucket)
        {
            m_session.Client.PutBucket(bucket);
            m_session.Client.PutBucket(new PutBucketRequest { BucketName = logBucket, CannedACL = Amazon.S3.S3CannedACL.LogDeliveryWrite });
            m_session.Client.PutBucketLogging(new PutBucketLoggingRequest { BucketName = bucket, LoggingConfig = new S3BucketLoggingConfig { TargetBucketName = logBucket, TargetPrefix = bucket + "/" } });
            DateTime[] days = { DateTime.Today.AddDays(-2), DateTime.Today.AddDays(-1) };
            Func<DateTime, int, string> line = (day, bytes) => "owner " + bucket + " [" + day.AddHours(12).ToString("dd/MMM/yyyy:HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture) +
                " +0000] 10.0.0.1 - REQ REST.GET.OBJECT a.txt \"GET /a.txt HTTP/1.1\" 200 - " + bytes + " " + bytes + " 5 4 \"-\" \"agent\" -";
            m_session.Client.PutObject(new PutObjectRequest { BucketName = logBucket, Key = bucket + "/1", ContentBody = line(days[0], 100) + "\n" + line(days[0], 200) + "\n" });
            m_session.Client.PutObject(new PutObjectRequest { BucketName = logBucket, Key = bucket + "/2", ContentBody = line(days[1], 50) + "\n" });
            CloudFrontMenu(bucket, 4, form => null);
            Func<Control, System.Collections.Generic.IEnumerable<Control>> all = null;
            all = c => new[] { c }.Concat(c.Controls.Cast<Control>().SelectMany(all));
            var view = all(m_window.Commander).OfType<CloudFrontAccessLog>().Single();
            Until(() => Field<TorbeRo.Client.Log.LogProgress>(view, "_lastProgress")?.CurrentStatus == TorbeRo.Client.Log.LogState.DownloadCompleted);
            var chart = Field<LogViewerChartControl>(view, "_chartLogViever");
            var counts = new System.Collections.Generic.List<double>();
            foreach (LogViewerChartMode mode in new[] { LogViewerChartMode.Request, LogViewerChartMode.Traffic })
            {
                chart.SetChartMode(mode);
                System.Data.DataTable table = chart.ChartData.Table();
                counts.AddRange(days.Select(d => (double)table.Rows[0][BrowserLauncher.FormatDay(d)]));
            }
            return counts.ToArray();
        }

        /// <summary>
        /// The distribution as the service gives it: "cnames|enabled|root|ttl|log bucket/prefix".
        /// </summary>
        public string Describe(string id)
        {
            DistributionDetails config = new DistributionFactory(m_session).GetDistribution(id).GetConfig();
            LoggingSettings logging = config.GetLoggingSettings();
            return string.Join(",", config.GetCnames()) + "|" + config.IsEnabled() + "|" + config.GetDefaultRoot() + "|" + config.GetTtl() + "|" +
                (logging.IsEnabled() ? logging.GetBucket() + "/" + logging.GetPrefix() : "off");
        }
    }
}

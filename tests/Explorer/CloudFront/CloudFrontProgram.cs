using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Amazon.S3.Model;
using TorbeRo.Client.Command;
using TorbeRo.Client.Options;
using TorbeRo.Explorer.Console.Controls.Options;
using TorbeRo.Explorer.Console.Dialogs;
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

        public void UseDataHome(string dataHome)
        {
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", dataHome);
            AccountFilterSettings.ProductIcon = TorbeRo.Explorer.Console.Options.OptionsFactory.ProductIcon;
            m_session = new CloudSession(new S3Settings { Name = "cf", AWSKey = "key", AWSSecret = Settings.Encrypt("secret") });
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

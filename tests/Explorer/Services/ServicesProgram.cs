using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using TorbeRo.Base;
using TorbeRo.Client;
using TorbeRo.Client.Options;
using TorbeRo.Explorer.Console.Controls;
using TorbeRo.Explorer.Console.Controls.Options;
using TorbeRo.Explorer.Console.Dialogs;
using TorbeRo.Explorer.Console.Options;
using TorbeRo.Explorer.Console.Wizard.Base;
using TorbeRo.Explorer.Console.Wizard.Steps;
using TorbeRo.Open.Nirvanix;
using TorbeRo.S3Client.Glacier.Jobs.Retrieving;
using TorbeRo.S3Client.WebService;
using Timer = System.Windows.Forms.Timer;

namespace Tests.Explorer.Services
{
    /// <summary>
    /// Runs in the servers' application domain: opens the service screens as the main window does,
    /// works them as a user would, and answers the windows they open modally (the answer given
    /// for a window, or OK), keeping what each said.
    /// </summary>
    public class ServicesProgram : MarshalByRefObject
    {
        private readonly List<string> m_said = new List<string>();
        private Func<Form, bool> m_answer = form => false;
        private string m_swift;

        public void UseDataHome(string dataHome, string swift)
        {
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", dataHome);
            AccountFilterSettings.ProductIcon = OptionsFactory.ProductIcon;
            // Read before the first SOAP client: under Mono one hides the settings read after it.
            System.Configuration.ConfigurationManager.AppSettings.Get("S3ServiceUrl");
            m_swift = swift;
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible && f.DialogResult == DialogResult.None).ToList())
                {
                    if (m_answer(form))
                        continue;
                    FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                    m_said.Add(text != null ? (string)text.GetValue(form) : form.GetType().Name);
                    form.DialogResult = DialogResult.OK;
                }
            };
            timer.Start();
            OptionsFactory.Factory.Instances.ToString();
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

        private static void Call(object owner, string method)
        {
            owner.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(owner, new object[] { null, EventArgs.Empty });
        }

        private void Until(Func<bool> done)
        {
            for (int i = 0; i < 600 && !done(); i++)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(50);
            }
            if (!done())
                throw new TimeoutException(string.Join("|", m_said));
        }

        private static T Named<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true)[0];
        }

        private static CloudAccount Account(Settings settings)
        {
            CloudAccount account = OptionsFactory.Factory.Instances.FirstOrDefault(a => a.GetSettings().Name == settings.Name);
            if (account != null)
                return account;
            OptionsFactory.Factory.AddSettings(settings);
            return OptionsFactory.Factory.Instances.First(a => a.GetSettings().Name == settings.Name);
        }

        /// <summary>
        /// Sets the region's policy in the Glacier retrieval policies dialog and presses OK; the
        /// policy as the service then gives it ("Strategy bytes"), or the error the dialog met.
        /// </summary>
        public string SetRetrievalPolicy(string region, string strategy, double mbPerHour)
        {
            var provider = (GlacierProvider)Account(new AmazonGlacierSettings { Name = "glacier", AWSKey = "key", AWSSecret = "secret" });
            int stage = 0;
            string refused = null;
            m_answer = form =>
            {
                var dialog = form as GlacierRetrievalPolicies;
                if (dialog == null)
                    return false;
                var regions = Field<ComboBox>(dialog, "comboBoxRegions");
                var panel = Field<Panel>(dialog, "panel1");
                if (stage == 0)
                {
                    regions.SelectedItem = regions.Items.Cast<object>().First(item => ((RetrievalPolicy)item.GetType().GetProperty("Policy").GetValue(item)).Region.SystemName == region);
                    stage = 1;
                }
                else if (stage == 1 && panel.Enabled && panel.Controls.Count == 1)
                {
                    var restore = (GlacierSmartRestore)panel.Controls[0];
                    restore.SetRateLimit((GlacierRetrievalRateLimits)Enum.Parse(typeof(GlacierRetrievalRateLimits), strategy));
                    restore.SetMbPerHour(mbPerHour);
                    stage = 2;
                    Field<Button>(dialog, "btnOK").PerformClick();
                }
                else if (stage == 2 && Field<Button>(dialog, "btnOK").Enabled)
                {
                    // The save failed: the dialog stays open, unlocked (Mono drops the error it rethrows).
                    refused = "refused; ";
                    dialog.DialogResult = DialogResult.Cancel;
                }
                return true;
            };
            using (var policies = new GlacierRetrievalPolicies())
                policies.ShowDialog();
            m_answer = form => false;
            RestoreRequest rule = provider.GetPolicyService().GetPolicy(provider.GetRegions().Keys.First(p => p.Region.SystemName == region), null).GetRequests()[0];
            return refused + rule.GetStrategy() + " " + rule.GetBytesPerHour();
        }

        private CloudSession S3Account(string key, string bucket)
        {
            var account = (CloudSession)Account(new S3Settings { Name = "s3-" + key, AWSKey = key, AWSSecret = "secret", RequestStyle = TorbeRo.Base.HttpUtil.RequestStyle.Path });
            account.Client.PutBucket(bucket);
            return account;
        }

        /// <summary>
        /// Goes through the Import/Export wizard for a new import job of the account into the
        /// bucket, returned to the address (company, name, street, city, state, postal code, phone,
        /// country, e-mail); the new job's id, or what the windows it opened said. With preview, the
        /// address first names a draft company and is previewed and accepted, then gets its own
        /// company; the manifest the step then gives is returned, and no job is made.
        /// </summary>
        public string CreateImportJob(string key, string bucket, string[] address, bool preview = false)
        {
            CloudSession account = S3Account(key, bucket);
            m_said.Clear();
            var wizard = new ImportExportWizard(false, null, null);
            WizardSheet sheet = wizard.Dialog;
            sheet.Show();
            Until(() => sheet.CurrentStep is NewWelcome);
            sheet.ButtonNext.PerformClick();
            var manifest = (NewManifest)sheet.CurrentStep;
            Field<AccountComboBox>(manifest, "accountComboBox").SelectedProfile = account;
            Field<SelectBucketAndPath>(manifest, "bucketPathSelector").SetPath(bucket);
            if (!sheet.ButtonNext.Enabled)
            {
                sheet.Dispose();
                return string.Join("|", m_said);
            }
            sheet.ButtonNext.PerformClick();
            Named<TextBox>(sheet.CurrentStep, "deviceIdTextBox").Text = "DEVICE-1";
            sheet.ButtonNext.PerformClick();
            var step = (Address)sheet.CurrentStep;
            step.SetCompanyName(preview ? "Draft" : address[0]);
            step.SetContactName(address[1]);
            step.SetStreet(address[2]);
            step.SetCity(address[3]);
            step.SetState(address[4]);
            step.SetZip(address[5]);
            step.SetPhone(address[6]);
            step.SetCountry(address[7]);
            step.SetEmail(address[8]);
            if (preview)
            {
                typeof(Address).GetMethod("previewLink_LinkClicked", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(step, new object[] { null, null });
                step.SetCompanyName(address[0]);
                string previewed = step.GetManifest();
                sheet.Dispose();
                return previewed;
            }
            sheet.ButtonNext.PerformClick();
            string jobId = ((NewFinish)sheet.CurrentStep).Response.JobId;
            sheet.Dispose();
            return jobId;
        }

        /// <summary>
        /// The account's jobs as the job list shows them ("id type"), and the status the list
        /// opens for the first ("field=value" lines of the job status dialog).
        /// </summary>
        public string ListJobs(string key, string bucket)
        {
            CloudSession account = S3Account(key, bucket);
            var list = new JobList();
            list.Show();
            Field<AccountComboBox>(list, "m_cboAccount").SelectedProfile = account;
            var grid = Field<DataGridView>(list, "m_dataGrid");
            Until(() => grid.Rows.Count > 0 && grid.Rows[0].Cells["dataGridViewTextBoxColumn7"].Value is TorbeRo.S3Client.ImportExport.Data.JobMember);
            string jobs = string.Join(",", grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value + " " + r.Cells[1].Value));
            grid.Rows[0].Selected = true;
            string status = null;
            m_answer = form =>
            {
                var statusGrid = Field<DataGridView>(form, "m_grid");
                status = string.Join("\n", ((DataTable)statusGrid.DataSource).Rows.Cast<DataRow>().Select(r => r[0] + "=" + r[1]));
                return false;
            };
            Call(list, "M_btnJobStatus_Click");
            m_answer = form => false;
            list.Dispose();
            return jobs + "\n" + status;
        }

        /// <summary>
        /// Adds a child account with its password through the child accounts dialog of the
        /// Nirvanix account; the master's child accounts as the service then lists them.
        /// </summary>
        public string AddChildAccount(string master, string child, string childPassword)
        {
            var settings = new NirvanixSettings { Name = master, ApplicationKey = "app", UserName = master, Password = "master-pass" };
            var dialog = new ChildAccounts { Settings = settings };
            dialog.Show();
            Until(() => Field<Button>(dialog, "btnAdd").Enabled);
            m_answer = form =>
            {
                Named<TextBox>(form, "nameTextBox").Text = child;
                Named<TextBox>(form, "passwordTextBox").Text = childPassword;
                Named<TextBox>(form, "confirmTextBox").Text = childPassword;
                return false;
            };
            Call(dialog, "btnAdd_Click");
            m_answer = form => false;
            Until(() => !Field<BackgroundWorker>(dialog, "allbw").IsBusy);
            dialog.Dispose();
            return string.Join(",", StorageObjectFactory.Create(settings).GetChildAccounts());
        }

        /// <summary>
        /// Opens the child accounts dialog signed in as the account; what it says.
        /// </summary>
        public string OpenChildAccounts(string user, string password)
        {
            m_said.Clear();
            var dialog = new ChildAccounts { Settings = new NirvanixSettings { Name = user, ApplicationKey = "app", UserName = user, Password = password } };
            dialog.Show();
            Until(() => m_said.Count > 0);
            dialog.Dispose();
            return m_said[0];
        }

        /// <summary>
        /// Adds a user through the SG account's users dialog, then gives it write on a bucket it
        /// may read through its permissions dialog; whether Permissions and Remove are enabled once
        /// the users are listed and after the Add ("False False; " for both off), then the users
        /// and the user's buckets as the service gives them ("email|bucket permission").
        /// </summary>
        public string AddSgUserAndAllowWrite(string email, string bucket)
        {
            var settings = new SGSettings { Name = "sg", AccountID = "account-1", Login = "owner@example.com", Password = "owner-pass" };
            var users = new ManageUsers { Url = new StorageUrl(settings) };
            users.Show();
            Until(() => Field<Button>(users, "_addButton").Enabled);
            Func<string> buttons = () => Field<Button>(users, "_permissionsButton").Enabled + " " + Field<Button>(users, "_removeButton").Enabled + "; ";
            string states = buttons();
            m_answer = form =>
            {
                Named<TextBox>(form, "emailTextBox").Text = email;
                Named<TextBox>(form, "passwordTextBox").Text = "user-pass";
                return false;
            };
            Call(users, "_addButton_Click");
            m_answer = form => false;
            states += buttons();
            users.Dispose();
            var sg = new SGM();
            SGUser user = sg.GetUsers(settings.Login, settings.Password, settings.AccountID).Single();
            sg.AddUserBucket(settings.Login, settings.Password, settings.AccountID, user.UserID, bucket, 7);
            var permissions = new UserPermissions { Url = new StorageUrl(settings), User = user };
            permissions.Show();
            var view = Field<DataGridView>(permissions, "_permissionsView");
            Until(() => view.DataSource != null);
            ((DataTable)view.DataSource).Rows[0][TorbeRo.Explorer.Console.Properties.Resources.strWrite] = true;
            Call(permissions, "_saveButton_Click");
            permissions.Dispose();
            S3Object rights = sg.GetUserBuckets(settings.Login, settings.Password, settings.AccountID, user.UserID).Single();
            return states + user.Email + "|" + rights.BucketName + " " + rights.Permission;
        }

        /// <summary>
        /// Loads the Azure account's logging and metrics pages as a properties dialog does, turns
        /// logging of writes and deletes on and of reads off (kept 7 days) and the metrics with their APIs on (kept
        /// 30 days), and runs each page's request; the account's blob service properties as the
        /// service then gives them.
        /// </summary>
        public string SetAzureLoggingAndMetrics()
        {
            var account = new AccountEntry(new AzureSettings { Name = "azure", Account = "devstoreaccount1",
                SharedKey = "Eby8vdM02xNOcqFlqUwJPLlmEtlCDXJ1OUzFT50uSRZ6IFsuFq2UVErCz4I6tq/K1SZFPTOtr/KBHBeksoGMGw==" });
            var logging = new AzureLoggingOptions();
            logging.SetSelectedItem(account);
            var metrics = new AzureMetricsOptions { SelectedAccount = account };
            foreach (BaseOptions page in new BaseOptions[] { logging, metrics })
            {
                var worker = new BackgroundWorker();
                worker.DoWork += page.WorkerDoWork;
                worker.RunWorkerCompleted += page.WorkerCompleted;
                worker.RunWorkerAsync();
                Until(() => page.IsInit);
            }
            Field<CheckBox>(logging, "cbLogRead").Checked = false;
            Field<CheckBox>(logging, "cbLogWrite").Checked = true;
            Field<CheckBox>(logging, "cbLogDelete").Checked = true;
            Field<CheckBox>(logging, "cbDeleteLogsAfterDays").Checked = true;
            Field<NumericUpDown>(logging, "nudDelelteLogAfterDays").Value = 7;
            Field<CheckBox>(metrics, "metricsEnabledCheckBox").Checked = true;
            Field<CheckBox>(metrics, "includeApisCheckBox").Checked = true;
            Field<CheckBox>(metrics, "retentionEnabledCheckBox").Checked = true;
            Field<NumericUpDown>(metrics, "retentionDaysNumericUpDown").Value = 30;
            foreach (BaseOptions page in new BaseOptions[] { logging, metrics })
            {
                CommandRequest request = page.CurrentWorker();
                foreach (TorbeRo.Client.Command.ICloudCommand command in OptionsFactory.Factory.GetCommandFactory(request.GetCommandType(), request.GetSourceFolder(), request.GetDestination()).Create(request))
                    command.Run();
            }
            AzureMetricsSettings read = account.GetProperties();
            return string.Format("read {0} write {1} delete {2} kept {3}; metrics {4} apis {5} kept {6}", read.LogProperties.Read, read.LogProperties.Write, read.LogProperties.Delete,
                read.LogProperties.RetentionProperties.Days, read.Metrics.Enabled, read.Metrics.IncludeApis, read.Metrics.RetentionProperties.Days);
        }

        /// <summary>
        /// Makes a container through the OpenStack pane's "new container in region" item, choosing
        /// the region, then opens it from the pane; the containers of each region as the service
        /// then lists them, and the pane's rows and its status in the container.
        /// </summary>
        public string CreateContainerInRegion(string name, string region)
        {
            var settings = new OpenStackSettings { Name = "openstack", UserName = "swift-user", ApiKey = "swift-key", AuthEndpoint = m_swift + "/v2.0", AuthType = OpenStackSettings.AuthTypes.Keystone_v_2_0 };
            var provider = (ContainerRegionProvider)ConnectionFactory.Create(settings);
            // No update check: its SOAP client would hide the settings the later tests read.
            OptionsFactory.Factory.Serializer.GeneralOptions.CheckForNewVersion = false;
            var window = new TorbeRo.Explorer.Console.ConsoleForm();
            window.Show();
            CommanderControl commander = window.Commander;
            commander.LeftArea.Open(provider, provider.ConnectedBucket, string.Empty);
            m_answer = form =>
            {
                ComboBox regions = Field<ComboBox>(form, "_regions");
                regions.SelectedItem = regions.Items.Cast<object>().First(item => item.ToString() == region);
                Field<TextBox>(form, "nameTextBox").Text = name;
                return false;
            };
            commander.LeftArea.ListMenu.Items.Cast<ToolStripItem>().First(item => item.Text == TorbeRo.Explorer.Console.Properties.Resources.strCreateNewContainerInRegion).PerformClick();
            m_answer = form => false;
            string shown = string.Join(",", commander.LeftArea.Rows.Cast<ListViewItem>().Select(row => row.Text));
            commander.LeftArea.Open((Bucket)commander.LeftArea.Rows.Cast<ListViewItem>().Single(row => row.Text == name).Tag);
            shown += " (" + commander.LeftArea.StatusText + ")";
            window.Dispose();
            var access = (Dictionary<string, object>)RestRequest.Json("POST", m_swift + "/v2.0/tokens", null, new Dictionary<string, object>
            {
                { "auth", new Dictionary<string, object> { { "passwordCredentials", new Dictionary<string, object> { { "username", "swift-user" }, { "password", "swift-key" } } } } }
            })["access"];
            var token = new Dictionary<string, string> { { "X-Auth-Token", (string)((Dictionary<string, object>)access["token"])["id"] } };
            var lines = new List<string>();
            foreach (Dictionary<string, object> endpoint in ((object[])((Dictionary<string, object>)((object[])access["serviceCatalog"])[0])["endpoints"]))
            {
                var containers = (object[])RestRequest.ReadJsonValue(RestRequest.Send("GET", endpoint["publicURL"] + "?format=json", token, null, null));
                lines.Add(endpoint["region"] + ":" + string.Join(",", containers.Cast<Dictionary<string, object>>().Select(c => c["name"])));
            }
            return string.Join(" ", lines) + "; pane: " + shown;
        }
    }
}

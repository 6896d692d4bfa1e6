using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Amazon.Runtime;
using Amazon.S3.Model;
using TorbeRo.Client.Options;
using TorbeRo.Explorer.Console.Dialogs;
using TorbeRo.Explorer.Console.Options;
using Tests.Explorer.MainWindow;
using Timer = System.Windows.Forms.Timer;

namespace Tests.Explorer.Properties
{
    /// <summary>
    /// The main window whose pane menu opens the properties dialog: its pages are changed once they
    /// have read their values, then OK is pressed. Prompts get the typed texts, every dialog OK; a
    /// dialog still open after its OK is cancelled ("type|stayed open").
    /// </summary>
    public class PropertiesProgram : MainWindowProgram
    {
        private readonly Queue<string> m_typed = new Queue<string>();
        private readonly List<string> m_sent = new List<string>();

        public void Type(params string[] texts)
        {
            foreach (string text in texts)
                m_typed.Enqueue(text);
        }

        public void SetMfaSerial(string account, string serial)
        {
            ((S3Settings)OptionsFactory.Factory.Instances.Find(account).GetSettings()).MFASerialNumber = serial;
        }

        /// <summary>
        /// What the pane's account sends that moto does not keep: requester pays, MFA delete and
        /// an object's access list.
        /// </summary>
        public void Record(bool left)
        {
            ((CloudSession)Area(left).Account).Client.BeforeRequestEvent += (sender, e) =>
            {
                var payment = ((WebServiceRequestEventArgs)e).Request as PutBucketRequestPaymentRequest;
                var versioning = ((WebServiceRequestEventArgs)e).Request as PutBucketVersioningRequest;
                var acl = ((WebServiceRequestEventArgs)e).Request as PutACLRequest;
                if (acl != null && acl.Key != null)
                    m_sent.Add("Acl " + acl.Key + " " + string.Join(",", acl.AccessControlList.Grants.Select(g => (g.Grantee.URI ?? "owner").Split('/').Last() + " " + g.Permission)));
                if (payment != null)
                    m_sent.Add("Payer " + payment.RequestPaymentConfiguration.Payer);
                if (versioning != null && versioning.MfaCodes != null)
                    m_sent.Add("MfaDelete " + versioning.VersioningConfig.EnableMfaDelete + " " + versioning.MfaCodes.SerialNumber + " " + versioning.MfaCodes.AuthenticationValue);
            };
        }

        public string[] Sent()
        {
            return m_sent.ToArray();
        }

        public string[] Properties(bool left, Action<Form> edit, params string[] names)
        {
            m_seen.Clear();
            Area(left).Select(names);
            ToolStripItem item = Area(left).ListMenu.Items.Cast<ToolStripItem>().Single(i => i.Text == "Properties");
            int ticks = 0;
            var timer = new Timer { Interval = 100 };
            // Each answer is posted, not run in the tick: Mono fires no tick while a tick's handler
            // waits on a dialog it opened.
            timer.Tick += (sender, e) =>
            {
                ticks++;
                foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f != m_form && f.Visible).ToArray())
                {
                    var dialog = form as S3Properties;
                    if (form.Tag == null && (dialog == null || Pages(dialog).All(p => p.IsInit)))
                    {
                        form.Tag = ticks;
                        if (dialog != null)
                        {
                            dialog.BeginInvoke(new Action(() =>
                            {
                                edit(dialog);
                                ((Button)dialog.AcceptButton).PerformClick();
                            }));
                            continue;
                        }
                        m_seen.Add(form.GetType().Name + "|" + (form.GetType().Name == "MessageBoxForm" ? At<string>(form, "msgbox_text") : string.Join(" ", form.Controls.OfType<Control>().Select(c => c.Text))));
                        foreach (Control input in form.Controls.OfType<Control>().Where(c => (c is TextBox || c is ComboBox) && m_typed.Count > 0))
                            input.Text = m_typed.Dequeue();
                        form.BeginInvoke(new Action(() => form.DialogResult = DialogResult.OK));
                    }
                    else if (form.Tag is int && ticks - (int)form.Tag > 10 && Application.OpenForms.Cast<Form>().Last() == form)
                    {
                        form.Tag = "stayed open";
                        m_seen.Add(form.GetType().Name + "|stayed open");
                        form.BeginInvoke(new Action(() => form.DialogResult = DialogResult.Cancel));
                    }
                }
            };
            timer.Start();
            item.PerformClick();
            timer.Dispose();
            return m_seen.ToArray();
        }

        private static IEnumerable<IBackgroundPage> Pages(Form dialog)
        {
            return At<TabControl>(dialog, "pages").TabPages.Cast<TabPage>().Select(t => (IBackgroundPage)t.Controls[0]);
        }

        /// <summary>
        /// The field at the end of a path of field names.
        /// </summary>
        public static T At<T>(object owner, params string[] path)
        {
            foreach (string name in path)
            {
                Type type = owner.GetType();
                while (type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public) == null)
                    type = type.BaseType;
                owner = type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);
            }
            return (T)owner;
        }

        /// <summary>
        /// Shows the page's tab and clicks its button.
        /// </summary>
        public static void Click(Form dialog, string page, string button)
        {
            var options = At<Control>(dialog, page);
            At<TabControl>(dialog, "pages").SelectedTab = (TabPage)options.Parent;
            At<Button>(options, button).PerformClick();
        }

        /// <summary>
        /// Grants the principal the right of the ACL page's row (0 full control, 1 read, 2 write,
        /// 3 read ACL, 4 write ACL) as a click on its check box does.
        /// </summary>
        public static void Grant(Form dialog, string principal, int row)
        {
            var options = At<Control>(dialog, "aclOptions");
            At<TabControl>(dialog, "pages").SelectedTab = (TabPage)options.Parent;
            var principals = At<ListBox>(options, "_aclUsers", "m_principals");
            principals.SelectedItem = principals.Items.Cast<object>().First(p => p.ToString() == principal);
            options.GetType().GetMethod("dgvACL_CellClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(options, new object[] { null, new DataGridViewCellEventArgs(2, row) });
        }

        /// <summary>
        /// Changes a value of the general page's grid as the grid does.
        /// </summary>
        public static void SetProperty(Form dialog, string name, object value)
        {
            object wrapper = At<PropertyGrid>(dialog, "generalTab", "_pgProps").SelectedObject;
            TypeDescriptor.GetProperties(wrapper)[name].SetValue(wrapper, value);
        }
    }
}

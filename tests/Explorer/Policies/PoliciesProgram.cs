using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using TorbeRo.Base;
using TorbeRo.Client.Options;
using TorbeRo.Explorer.Console;
using TorbeRo.Explorer.Console.IAM;
using TorbeRo.Explorer.Console.Options;
using TorbeRo.Explorer.Console.PolicyEditor;
using TorbeRo.Explorer.Console.Wizard.Base;
using Timer = System.Windows.Forms.Timer;

namespace Tests.Explorer.Policies
{
    /// <summary>
    /// The main window as Main creates it after the licence check, with an S3 account open in its
    /// left pane; the policy screens are opened from its menus and worked step by step, each step
    /// run once what it waits for is there.
    /// </summary>
    public class PoliciesProgram : MarshalByRefObject
    {
        private ConsoleForm m_form;

        public void Start(string dataHome)
        {
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", dataHome);
            AccountFilterSettings.ProductIcon = OptionsFactory.ProductIcon;
            OptionsFactory.Factory.Serializer.GeneralOptions.CheckForNewVersion = false;
            m_form = new ConsoleForm();
            m_form.Show();
            OptionsFactory.Factory.AddSettings(new S3Settings { Name = "s3", AWSKey = "AKIAEXAMPLE", AWSSecret = "secret", RequestStyle = TorbeRo.Base.HttpUtil.RequestStyle.Path });
            m_form.Commander.LeftArea.Open(OptionsFactory.Factory.Instances.Find("s3"), null, string.Empty);
            m_form.Commander.ActiveArea = m_form.Commander.LeftArea;
        }

        public void CreateUser(string name)
        {
            Iam().CreateUser(name, "/");
        }

        /// <summary>
        /// The user's inline policies as moto keeps them ("name=document").
        /// </summary>
        public string[] UserPolicies(string user)
        {
            IamUser iamUser = Iam().GetUser(user);
            return iamUser.ListPolicies().Select(p => p.Name + "=" + iamUser.GetPolicyDocument(p.Name)).ToArray();
        }

        public bool HasLoginProfile(string user)
        {
            return Iam().GetUser(user).GetLoginProfile() != null;
        }

        private static IamService Iam()
        {
            var session = (CloudSession)OptionsFactory.Factory.Instances.Find("s3");
            return IamService.Create(session.GetCredentials(), (Amazon.Runtime.ClientConfig)session.GetConfig());
        }

        /// <summary>
        /// The bucket's policy from the pane's menu: written and saved with OK; or, when text is
        /// null, OK on the policy as loaded, whose deletion is confirmed.
        /// </summary>
        public void EditBucketPolicy(string bucket, string text)
        {
            m_form.Commander.LeftArea.Select(bucket);
            ToolStripItem item = m_form.Commander.LeftArea.ListMenu.Items.Cast<ToolStripItem>().Single(i => i.Text == "Bucket policy");
            Run(item.PerformClick,
                Step(() => Loaded<EditPolicyDialog>(), () =>
                {
                    var dialog = Open<EditPolicyDialog>();
                    if (text != null)
                        dialog.PolicyText = text;
                    Find<Button>(dialog, "btnOK").PerformClick();
                }),
                Step(() => text != null || Question() != null, () => { if (text == null) Question().DialogResult = DialogResult.Yes; }));
        }

        /// <summary>
        /// The bucket's policy from the pane's menu: text that is not JSON typed in its Text tab, OK.
        /// Returns the error shown, then the editor's text once the error is closed and the editor
        /// is ready again; then Cancel.
        /// </summary>
        public string[] RefuseBucketPolicy(string bucket, string text)
        {
            var seen = new List<string>();
            m_form.Commander.LeftArea.Select(bucket);
            ToolStripItem item = m_form.Commander.LeftArea.ListMenu.Items.Cast<ToolStripItem>().Single(i => i.Text == "Bucket policy");
            Run(item.PerformClick,
                Step(() => Loaded<EditPolicyDialog>(), () =>
                {
                    Find<TabControl>(Open<EditPolicyDialog>(), null).SelectedIndex = 1;
                    Find<PolicyDocumentControl>(Open<EditPolicyDialog>(), null).Text = text;
                    Find<Button>(Open<EditPolicyDialog>(), "btnOK").PerformClick();
                }),
                Step(() => Question() != null, () =>
                {
                    seen.Add((string)Question().GetType().GetField("msgbox_text", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(Question()));
                    Question().DialogResult = DialogResult.OK;
                }),
                Step(() => Loaded<EditPolicyDialog>(), () =>
                {
                    seen.Add(Open<EditPolicyDialog>().PolicyText);
                    Find<Button>(Open<EditPolicyDialog>(), "btnCancel").PerformClick();
                }));
            return seen.ToArray();
        }

        /// <summary>
        /// IAM users and groups from the menu: a new inline policy of the user, then the same
        /// policy edited, then deleted.
        /// </summary>
        public void CreatePolicy(string user, string name, string text)
        {
            Manage(user, manager => manager.CreatePolicy((UserNode)manager.Tree.SelectedNode),
                Step(() => Open<EditPolicy>() != null, () =>
                {
                    EditPolicy dialog = Open<EditPolicy>();
                    dialog.PolicyName = name;
                    dialog.PolicyText = text;
                    Find<Button>(dialog, "btnOK").PerformClick();
                }));
        }

        public void EditPolicy(string user, string text)
        {
            Manage(user, manager => { manager.PolicyList.SelectedIndex = 0; manager.EditSelectedPolicy(); },
                Step(() => Loaded<EditPolicy>(), () =>
                {
                    EditPolicy dialog = Open<EditPolicy>();
                    if (text != null)
                    {
                        dialog.PolicyText = text;
                    }
                    else
                    {
                        Find<Button>(dialog, "deleteButton").PerformClick();
                    }
                    Find<Button>(dialog, "btnOK").PerformClick();
                }),
                Step(() => text != null || Question() != null, () => { if (text == null) Question().DialogResult = DialogResult.Yes; }));
        }

        /// <summary>
        /// The policy wizard from the menu: new users with read-only access to the bucket and
        /// sign-in credentials; the report of its run.
        /// </summary>
        public string Wizard(string users, string bucket)
        {
            string report = null;
            WizardSheet sheet = null;
            ToolStripMenuItem item = Menu("Policy wizard");
            Run(item.PerformClick,
                Step(() => (sheet = Open<WizardSheet>()) != null && sheet.ButtonNext.Enabled, () => sheet.MoveNext()),
                Step(() => true, () =>
                {
                    Find<TextBox>(sheet.CurrentStep, null).Text = users;
                    sheet.MoveNext();
                }),
                Step(() => true, () =>
                {
                    ((TorbeRo.Explorer.Console.Wizard.Policy.SelectPermissions)sheet.CurrentStep).CreateAccessKey = true;
                    sheet.MoveNext();
                }),
                Step(() => Find<ListView>(sheet.CurrentStep, null).CheckBoxes, () =>
                {
                    Find<ListView>(sheet.CurrentStep, null).Items.Cast<ListViewItem>().Single(i => i.Text == bucket).Checked = true;
                    sheet.MoveNext();
                }),
                Step(() => true, () => sheet.MoveNext()),
                Step(() => true, () => sheet.MoveNext()),
                Step(() => sheet.CurrentStep is TorbeRo.Wizard.Summary, () =>
                {
                    report = ((TorbeRo.Wizard.Summary)sheet.CurrentStep).Report;
                    sheet.MoveNext();
                }));
            return report;
        }

        public void Close()
        {
            m_form.Close();
            m_form.Dispose();
        }

        private void Manage(string user, Action<AccessManager> act, params Tuple<Func<bool>, Action>[] steps)
        {
            AccessManager manager = null;
            var all = new List<Tuple<Func<bool>, Action>>
            {
                Step(() => (manager = Open<AccessManager>()) != null, () =>
                {
                    TreeNode users = manager.Tree.Nodes[0];
                    users.Expand();
                    manager.Tree.SelectedNode = users.Nodes.Cast<TreeNode>().Single(n => n.Text == user);
                    act(manager);
                    manager.Close();
                })
            };
            all.AddRange(steps);
            Run(Menu("IAM users and groups").PerformClick, all.ToArray());
        }

        private ToolStripMenuItem Menu(string text)
        {
            MenuStrip menu = m_form.Controls.OfType<MenuStrip>().Single();
            return menu.Items.OfType<ToolStripMenuItem>().SelectMany(i => i.DropDownItems.OfType<ToolStripMenuItem>()).Single(i => i.Text == text);
        }

        private static Tuple<Func<bool>, Action> Step(Func<bool> ready, Action act)
        {
            return Tuple.Create(ready, act);
        }

        /// <summary>
        /// Opens a screen; while it is open, each step in turn acts once it is ready. A step that
        /// opens a modal window leaves the next step to act in it.
        /// </summary>
        private static void Run(Action open, params Tuple<Func<bool>, Action>[] steps)
        {
            int next = 0;
            Exception error = null;
            DateTime deadline = DateTime.Now.AddSeconds(60);
            using (var timer = new Timer { Interval = 100 })
            {
                timer.Tick += (sender, e) =>
                {
                    if (next < steps.Length && DateTime.Now > deadline)
                    {
                        error = error ?? new TimeoutException("step " + next + " of " + steps.Length + " never ready: " +
                            string.Join(", ", Application.OpenForms.Cast<Form>().Select(f => f.GetType().Name + " " + f.Text)));
                        foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => !(f is ConsoleForm)).ToArray())
                            form.Close();
                    }
                    if (next >= steps.Length || !steps[next].Item1())
                        return;
                    Action act = steps[next++].Item2;
                    // Posted, so that a modal window it opens does not hold up the next tick.
                    Application.OpenForms[0].BeginInvoke(new MethodInvoker(() =>
                    {
                        try
                        {
                            act();
                        }
                        catch (Exception ex)
                        {
                            error = error ?? ex;
                            foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => !(f is ConsoleForm)).ToArray())
                                form.Close();
                        }
                    }));
                };
                timer.Start();
                open();
                DateTime until = DateTime.Now.AddSeconds(10);
                while (next < steps.Length && error == null && DateTime.Now < until)
                {
                    Application.DoEvents();
                    Thread.Sleep(20);
                }
            }
            if (error != null)
                throw new InvalidOperationException(error.ToString());
            if (next < steps.Length)
                throw new TimeoutException("step " + next + " of " + steps.Length + " never ready");
        }

        private static T Open<T>() where T : Form
        {
            return Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
        }

        /// <summary>
        /// The dialog is open and its policy loaded (OK enabled again).
        /// </summary>
        private static bool Loaded<T>() where T : Form
        {
            T dialog = Open<T>();
            return dialog != null && Find<Button>(dialog, "btnOK").Enabled;
        }

        private static Form Question()
        {
            return Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.GetType().Name.Contains("MessageBox"));
        }

        private static T Find<T>(Control parent, string name) where T : Control
        {
            foreach (Control child in parent.Controls)
            {
                if (child is T && (name == null || child.Name == name))
                    return (T)child;
                T found = Find<T>(child, name);
                if (found != null)
                    return found;
            }
            return null;
        }
    }
}

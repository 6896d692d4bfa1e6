using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Tests.Explorer.MainWindow;
using TorbeRo.Base.HttpUtil;
using TorbeRo.Explorer.Console.Controls;
using TorbeRo.Explorer.Console.Dialogs;
using TorbeRo.Explorer.Console.Dialogs.GenerateWebUrlDlg;

namespace Tests.Explorer.ObjectDialogs
{
    /// <summary>
    /// The main window with the object dialogs opened from a pane's menu, each filled in as a
    /// user would: every step acts on the dialog of its kind once it is ready, in order.
    /// </summary>
    public class ObjectDialogsProgram : MainWindowProgram
    {
        private readonly List<KeyValuePair<string, Func<Form, bool>>> m_steps = new List<KeyValuePair<string, Func<Form, bool>>>();
        private readonly List<string> m_notes = new List<string>();

        public ObjectDialogsProgram()
        {
            Application.ThreadException += (sender, e) => m_notes.Add("exception|" + e.Exception.Message);
        }

        /// <summary>
        /// The ACL editor on the named rows: the status it shows once it has read the list, and,
        /// when publicRead, everyone granted read and saved.
        /// </summary>
        public string Acl(bool left, string name, bool publicRead)
        {
            string status = null;
            Step("AclHorisontal", form =>
            {
                status = Find<Label>(form, "lblAclObjectType").Text;
                if (status.Length == 0)
                    return false;
                if (publicRead)
                    Click(Find<Button>(form, "btnDefaultE"));
                Click(Find<Button>(form, publicRead ? "btnOK" : "btnCancel"));
                return true;
            });
            Menu(left, "ACL...", name);
            return status;
        }

        /// <summary>
        /// The HTTP headers dialog on the named rows: a header added and written as keep says.
        /// </summary>
        public void Headers(bool left, KeepHeadersType keep, string header, string value, params string[] names)
        {
            Step("HttpHeaders", form =>
            {
                Find<KeepHeadersOptions>(form, "keepHeadersOptions").SetKeepHeadersType(keep);
                Click(Find<Button>(form, "addBtn"));
                return true;
            });
            Step("EditHeader", form =>
            {
                Find<ComboBox>(form, "nameComboBox").Text = header;
                Find<TextBox>(form, "valueTextBox").Text = value;
                Click(Find<Button>(form, "btnOK"));
                return true;
            });
            Step("HttpHeaders", form =>
            {
                Click(Find<Button>(form, "btnOK"));
                return true;
            });
            Menu(left, "HTTP headers...", names);
        }

        /// <summary>
        /// The web address the dialog makes for the named row, signed to be valid until expires.
        /// </summary>
        public string WebUrl(bool left, string name, DateTime expires)
        {
            string url = null;
            Step("GenerateWebUrl", form =>
            {
                Find<CheckBox>(form, "signedCheckBox").Checked = true;
                Find<DateTimePicker>(form, "expiresPicker").Value = expires;
                form.Controls.OfType<TopControl>().Single().GetStatusButton.PerformClick();
                url = Find<TextBox>(form, "urlsTextBox").Text;
                Click(Find<Button>(form, "btnCancel"));
                return true;
            });
            Menu(left, "Web URL...", name);
            return url;
        }

        /// <summary>
        /// The versions pane on the named row (with no name, the pane's Refresh button): its rows
        /// (name|version) once listed.
        /// </summary>
        public string[] Versions(bool left, string name)
        {
            if (name == null)
                Find<ToolStrip>(VersionPane(left), "mnuFile").Items[0].PerformClick();
            else
                Menu(left, "Versions", name);
            ToolStripItem refresh = Find<ToolStrip>(VersionPane(left), "mnuFile").Items[0];
            ListView list = Find<ListView>(VersionPane(left), "lv");
            Pump(() => refresh.Enabled && list.VirtualListSize > 0 && list.Items[0].Tag != null, 10);
            return Enumerable.Range(0, list.VirtualListSize).Select(i => list.Items[i].Text + "|" + list.Items[i].SubItems[1].Text).ToArray();
        }

        /// <summary>
        /// The pane's button (2 Restore, 5 Delete) on the version of the number shown.
        /// </summary>
        public void VersionCommand(bool left, string number, int button)
        {
            VersionArea versions = VersionPane(left);
            ListView list = Find<ListView>(versions, "lv");
            int index = Enumerable.Range(0, list.VirtualListSize).Single(i => list.Items[i].SubItems[1].Text == number);
            list.Items[index].Selected = true;
            Pump(() => false, 1);
            using (AnswerDialogs())
                Find<ToolStrip>(versions, "mnuFile").Items[button].PerformClick();
        }

        /// <summary>
        /// The lifecycle rules dialog on the named row's bucket: the rows it lists, and with a
        /// prefix a rule added that deletes after days, first asked to archive on the same day,
        /// which it refuses.
        /// </summary>
        public string[] Lifecycle(bool left, string name, string prefix, int days)
        {
            string[] rows = null;
            Step("ObjectExpiration", form =>
            {
                if (Find<TorbeRo.Shared.Controls.NoteControl>(form, "noteControl").NoteText.Length == 0)
                    return false;
                rows = Find<ListView>(form, "listView").Items.Cast<ListViewItem>().Select(r => string.Join("|", r.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text))).ToArray();
                Click(Find<Button>(form, prefix == null ? "btnCancel" : "btnAdd"));
                return true;
            });
            if (prefix != null)
            {
                Step("ObjectExpirationRule", form =>
                {
                    Find<TextBox>(form, "txtPath").Text = prefix;
                    Find<CheckBox>(form, "chkExpiration").Checked = true;
                    Find<DayDateControl>(form, "expirationDayDate").DayCount = days;
                    Find<CheckBox>(form, "chkArchiveToGlacier").Checked = true;
                    Find<DayDateControl>(form, "archiveToGlacierDayDate").DayCount = days;
                    Click(Find<Button>(form, "btnOK"));
                    return true;
                });
                Step("ObjectExpirationRule", form =>
                {
                    if (!m_seen.Any(s => s.StartsWith("MessageBoxForm|")))
                        return false;
                    Find<DayDateControl>(form, "archiveToGlacierDayDate").DayCount = days / 2;
                    Click(Find<Button>(form, "btnOK"));
                    return true;
                });
                Step("ObjectExpiration", form =>
                {
                    Click(Find<Button>(form, "btnOK"));
                    return true;
                });
            }
            Menu(left, "Lifecycle rules...", name);
            return rows;
        }

        /// <summary>
        /// The MIME types dialog with a content type added and saved: the file it is saved in.
        /// </summary>
        public string MimeTypes(bool left, string name, string extensions)
        {
            Step("MimeTypesWithSelect", form =>
            {
                Click((Button)form.AcceptButton);
                return true;
            });
            Step("EditMimeType", form =>
            {
                Find<TextBox>(form, "nameTextBox").Text = name;
                Find<TextBox>(form, "extensionTextBox").Text = extensions;
                Click(Find<Button>(form, "btnOK"));
                return true;
            });
            Step("MimeTypesWithSelect", form =>
            {
                Click(Find<Button>(form, "btnOK"));
                return true;
            });
            Menu(left, "MIME types...");
            return System.IO.File.ReadAllText(TorbeRo.Explorer.Console.MimeTypeStore.FilePath);
        }

        /// <summary>
        /// What the dialogs showed besides: message boxes and errors.
        /// </summary>
        public string[] Notes()
        {
            return m_seen.Concat(m_notes).ToArray();
        }

        protected override bool Drive(Form form)
        {
            int index = m_steps.FindIndex(s => s.Key == form.GetType().Name);
            if (index < 0)
                return false;
            if (index == 0 && m_steps[0].Value(form))
                m_steps.RemoveAt(0);
            return true;
        }

        private void Step(string dialog, Func<Form, bool> act)
        {
            m_steps.Add(new KeyValuePair<string, Func<Form, bool>>(dialog, act));
        }

        /// <summary>
        /// The pane's menu item on the named rows; the dialogs it opens are driven by the steps and
        /// answered until they are all done.
        /// </summary>
        private void Menu(bool left, string item, params string[] names)
        {
            m_seen.Clear();
            Area(left).Select(names);
            using (AnswerDialogs())
            {
                Area(left).ListMenu.Items.OfType<ToolStripMenuItem>().Single(i => i.Text == item).PerformClick();
                Pump(() => m_steps.Count == 0 && Application.OpenForms.Count == 1, 10);
            }
            m_steps.Clear();
        }

        private VersionArea VersionPane(bool left)
        {
            return Area(left).Controls.OfType<VersionArea>().Single();
        }

        /// <summary>
        /// Clicks from the message loop, so a dialog the click opens does not hold up the step.
        /// </summary>
        private static void Click(Button button)
        {
            button.BeginInvoke((Action)(() => button.PerformClick()));
        }

        private static T Find<T>(Control parent, string name) where T : Control
        {
            return parent.Controls.Find(name, true).OfType<T>().First();
        }
    }
}

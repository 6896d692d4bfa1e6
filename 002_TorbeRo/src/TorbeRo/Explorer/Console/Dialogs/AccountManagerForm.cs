using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using TorbeRo.Base;
using TorbeRo.Explorer.Console.Controls;
using TorbeRo.Explorer.Console.Options;
using TorbeRo.Explorer.Console.Properties;

namespace TorbeRo.Explorer.Console.Dialogs
{
    /// <summary>
    /// The account manager: the cloud types of the catalogue on the left, and on the right the
    /// accounts page of the type chosen (its SettingsTab, with the type's edit form), which adds,
    /// edits and deletes that type's accounts and saves them in the settings file.
    /// </summary>
    public class AccountManagerForm : Form
    {
        private readonly ListView m_types = new ListView();
        private readonly Panel m_page = new Panel();
        private SettingsTab m_tab;

        public AccountManagerForm()
        {
            Text = string.Format(Resources.strAccounts, string.Empty).Trim();
            Icon = AccountFilterSettings.GetDefaultIcon();
            ClientSize = new Size(720, 480);
            StartPosition = FormStartPosition.CenterParent;
            m_types.Dock = DockStyle.Left;
            m_types.Width = 220;
            m_types.View = View.List;
            m_types.MultiSelect = false;
            m_types.HideSelection = false;
            m_types.SmallImageList = CloudImageCatalog.GetSmallImageList();
            m_page.Dock = DockStyle.Fill;
            Controls.Add(m_page);
            Controls.Add(m_types);
            // The types that have an edit form; the local file system has none.
            foreach (KeyValuePair<CloudType, UiResources2> entry in CloudImageCatalog.GetProviderEntries())
            {
                if (entry.Value.LastTabType != null)
                    m_types.Items.Add(new ListViewItem(entry.Value.AccountName, entry.Key.ToString()) { Tag = entry.Key });
            }
            // SettingsTab adds to the live account list, which is built on its first read.
            AccountList accounts = OptionsFactory.Factory.Instances;
            m_types.SelectedIndexChanged += (sender, e) =>
            {
                if (m_types.SelectedItems.Count > 0)
                    ShowType((CloudType)m_types.SelectedItems[0].Tag);
            };
        }

        /// <summary>
        /// The accounts page of the chosen type.
        /// </summary>
        public SettingsTab Page
        {
            get { return m_tab; }
        }

        /// <summary>
        /// Shows the page of the cloud type with its edit form and its accounts.
        /// </summary>
        public void ShowType(CloudType type)
        {
            UiResources2 entry = CloudImageCatalog.GetProviderEntries()[type];
            var tab = (SettingsTab)Activator.CreateInstance(entry.SettingsTabType);
            var form = (BaseEditForm)Activator.CreateInstance(entry.LastTabType);
            form.CloudType = type;
            tab.EditForm.Dispose();
            tab.EditForm = form;
            tab.Logo = entry.LargeIcon;
            tab.Description = entry.RegisteredAccountsTitle;
            tab.NewTitle = entry.AddAccountTitle;
            tab.NewDescription = entry.AccountHint;
            tab.EditTitle = entry.EditAccountTitle;
            tab.EditDescription = entry.EditAccountDescription;
            tab.PopulateList(OptionsFactory.Factory.Serializer.SettingsCollection, type);
            tab.Dock = DockStyle.Fill;
            if (m_tab != null)
            {
                m_tab.Dispose();
            }
            m_page.Controls.Add(tab);
            m_tab = tab;
        }
    }
}

/*
 * Shows configured account settings of chosen cloud types as a checkable list and reports user
 * edits through Changed. SetElements fills the list with every item checked, and SelectedSettings
 * reads back the settings of checked items. Checkbox changes raise Changed only after Load sets
 * m_init. The select-all and clear-all links then raise Changed once more themselves.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
namespace TorbeRo.Explorer.Console.Controls
{
    [Obfuscation(Exclude = true)]
    public partial class CheckAccountsControl : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Stays false until Load, so checks applied before then, such as by an earlier SetElements
        /// call, raise no Changed event.
        /// </summary>
        private bool m_init;

        public event EventHandler Changed;

        public Client.Options.SettingsCollection SelectedSettings
        {
            get
            {
                var selectedProviders = new Client.Options.SettingsCollection();
                foreach (ListViewItem item in lvAccounts.Items)
                {
                    if (item.Checked)
                        selectedProviders.Add(item.Tag as Client.Options.Settings);
                }
                return selectedProviders;
            }
        }

        public CheckAccountsControl()
        {
            InitializeComponent();
            lvAccounts.SmallImageList = CloudImageCatalog.GetSmallImageList();
        }

        public void SetElements(Base.CloudType[] cloudTypes)
        {
            // A set gives quick lookups per setting; duplicate cloud types collapse.
            var types = new HashSet<Base.CloudType>(cloudTypes);

            foreach (var settings in Console.Options.OptionsFactory.Factory.Serializer.SettingsCollection)
            {
                if (types.Contains(settings.CloudType))
                {
                    // Items are appended, never cleared, so a second call adds the same settings
                    // again; the icon is looked up by the cloud type's name, and a missing key
                    // yields index -1, meaning no icon.
                    var item = lvAccounts.Items.Add(settings.Name, CloudImageCatalog.GetSmallImageList().Images.IndexOfKey(settings.CloudType.ToString()));
                    item.Checked = true;
                    item.Tag = settings;
                }
            }
        }

        private void OnChanged()
        {
            if (Changed != null)
                Changed(this, EventArgs.Empty);
        }

        private void lvAccounts_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            if (!m_init)
                return;
            OnChanged();
        }

        private void CheckAccountsControl_Load(object sender, EventArgs e)
        {
            m_init = true;
        }

        private void llSelectAll_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            foreach (ListViewItem item in this.lvAccounts.Items)
            {
                item.Checked = true;
            }
            // Raised even if no item changed state, for example on an empty list.
            OnChanged();
        }

        private void llClearAll_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            foreach (ListViewItem item in this.lvAccounts.Items)
            {
                item.Checked = false;
            }
            OnChanged();
        }
    }
}

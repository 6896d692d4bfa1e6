/*
 * Lets the user choose one provider from a CloudSession and set one check box. SetCatalog has to
 * run first: it stores the session and fills the drop-down with one ComboItem per provider.
 * SelectProfile then selects the item whose provider name matches, falling back to the session's
 * default provider. GetSelectedName reads the chosen item back, and GetUseDefault and
 * SetUseDefault go straight to the check box.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace TorbeRo.Explorer.Console.Dialogs.EditForm {
    public partial class S3EditFormAdvanced : TorbeRo.Shared.Dialogs.BaseDialog {
        /// <summary>
        /// Stays null until SetCatalog runs, and SelectProfile's fallback reads it.
        /// </summary>
        private CloudSession _catalog;
        private IContainer components = null;
        private Label labelContentTypesLabel;
        private ComboBox comboBoxContentTypes;
        private CheckBox checkBoxExtend;

        public S3EditFormAdvanced() {
            InitializeComponent();
        }

        public CloudSession GetCatalog() {
            return _catalog;
        }

        public void SetCatalog(CloudSession catalog) {
            _catalog = catalog;
            // The list is cleared first, so calling SetCatalog again replaces the items instead of
            // adding a second copy.
            comboBoxContentTypes.Items.Clear();
            foreach (KeyValuePair<ProviderKey, ProviderInfo> ct in GetCatalog().GetProviders()) {
                comboBoxContentTypes.Items.Add(new ComboItem(ct.Value));
            }
        }

        public string GetSelectedName() {
            // An item must be selected; with none, the cast yields null and the call throws.
            return ((ComboItem) (comboBoxContentTypes.SelectedItem)).GetProvider().GetName();
        }

        public void SelectProfile(string name) {
            // Names are compared exactly, so a difference in case counts as no match.
            var ci = comboBoxContentTypes.Items.Cast<ComboItem>().FirstOrDefault(t => t.GetProvider().GetName() == name);
            if (ci == null) {
                var defaultProvider = GetCatalog().GetDefaultProvider();
                // If the default provider is not in the list either, ci stays null and the
                // selection is cleared.
                ci = comboBoxContentTypes.Items.Cast<ComboItem>().FirstOrDefault(t => t.GetProvider().GetName() == defaultProvider.GetName());
            }

            comboBoxContentTypes.SelectedItem = ci;
        }

        public bool GetUseDefault() {
            return checkBoxExtend.Checked;
        }

        public void SetUseDefault(bool value) {
            checkBoxExtend.Checked = value;
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Wraps a ProviderInfo so that the combo box shows its ShortName while the full provider
        /// stays available through GetProvider.
        /// </summary>
        private class ComboItem {
            private ProviderInfo _provider;

            public ComboItem(ProviderInfo provider) {
                SetProvider(provider);
            }

            public ProviderInfo GetProvider() {
                return _provider;
            }

            private void SetProvider(ProviderInfo value) {
                _provider = value;
            }

            public override string ToString() {
                return GetProvider().ShortName();
            }
        }
    }
}

using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using TorbeRo.Explorer.Console.Properties;
using TorbeRo.Shared.Dialogs;

namespace TorbeRo.Explorer.UI.Dialogs
{
    /// <summary>
    /// Shows and changes the key that signs temporary URLs of a Swift account, region by region.
    /// </summary>
    public class EditTemporaryURLKey : BaseDialog
    {
        private ContainerRegionProvider m_connector;
        private readonly ComboBox regionComboBox;
        private readonly TextBox keyTextBox;

        public EditTemporaryURLKey()
        {
            regionComboBox = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(128, 12), Size = new Size(200, 21) };
            keyTextBox = new TextBox { Location = new Point(128, 40), Size = new Size(200, 20) };
            Controls.Add(new Label { Text = Resources.strRegion, Location = new Point(12, 15), Size = new Size(112, 16) });
            Controls.Add(new Label { Text = Resources.strTempUrlKey, Location = new Point(12, 43), Size = new Size(112, 16) });
            Controls.Add(regionComboBox);
            Controls.Add(keyTextBox);
            ButtonsPanel.Dock = DockStyle.Bottom;
            btnOK.Anchor = btnCancel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            ClientSize = new Size(340, 72 + ButtonsPanel.Height);
            regionComboBox.SelectedIndexChanged += (sender, e) => keyTextBox.Text = m_connector.GetTempUrlKey((string)regionComboBox.SelectedItem);
            btnOK.Click += (sender, e) => m_connector.SetTempUrlKey((string)regionComboBox.SelectedItem, keyTextBox.Text.Trim());
        }

        /// <summary>
        /// The account whose regions the dialog lists; the first region is shown.
        /// </summary>
        public void InitConnector(ContainerRegionProvider connector)
        {
            m_connector = connector;
            regionComboBox.Items.AddRange(connector.GetRegions().Cast<object>().ToArray());
            regionComboBox.SelectedIndex = 0;
        }
    }
}

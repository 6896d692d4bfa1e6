using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Amazon;
using TorbeRo.Base.HttpUtil;
using TorbeRo.Client.Options;
using TorbeRo.Explorer.Console.Properties;

namespace TorbeRo.Explorer.Console.Dialogs.EditForm
{
    /// <summary>
    /// The Amazon S3 account form: name, access keys, the region and the connection options. The
    /// regional forms give their own settings type and title.
    /// </summary>
    public class S3EditForm : BaseEditForm
    {
        protected TextBox nameTextBox;
        protected TextBox accessKeyTextBox;
        protected TextBox secretKeyTextBox;
        protected Label regionLabel;
        protected ComboBox regionComboBox;
        protected Label optionsLabel;
        protected GroupBox optionsGroupBox;
        protected CheckBox useSslCheckBox;
        protected CheckBox pathStyleCheckBox;

        public S3EditForm()
        {
            nameTextBox = AddTextBox(Resources.strName);
            accessKeyTextBox = AddTextBox(Resources.strAccessKey);
            secretKeyTextBox = AddTextBox(Resources.strSecretKey, true);
            regionLabel = new Label { Text = Resources.strRegion, Location = new Point(12, 162), Size = new Size(112, 16) };
            regionComboBox = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(128, 159), Size = new Size(208, 21) };
            regionComboBox.Items.AddRange(RegionEndpoint.EnumerableAllRegions.Select(r => (object)r.SystemName).ToArray());
            optionsLabel = new Label { Text = Resources.strOptions, Location = new Point(12, 190), Size = new Size(112, 16) };
            optionsGroupBox = new GroupBox { Location = new Point(12, 208), Size = new Size(325, 68) };
            useSslCheckBox = new CheckBox { Text = Resources.strUseSsl, Location = new Point(10, 16), Size = new Size(300, 20) };
            pathStyleCheckBox = new CheckBox { Text = Resources.strUsePathStyle, Location = new Point(10, 40), Size = new Size(300, 20) };
            optionsGroupBox.Controls.AddRange(new Control[] { useSslCheckBox, pathStyleCheckBox });
            Controls.AddRange(new Control[] { regionLabel, regionComboBox, optionsLabel, optionsGroupBox });
            ClientSize = new Size(349, 350);
            foreach (TextBox box in new[] { nameTextBox, accessKeyTextBox, secretKeyTextBox })
                box.TextChanged += (sender, e) => CheckEnableOk();
            CheckEnableOk();
        }

        /// <summary>
        /// The settings object the form fills in.
        /// </summary>
        protected virtual S3Settings CreateSettings()
        {
            return new S3Settings();
        }

        protected virtual string GetTitle()
        {
            return Resources.strAddNewAmazon;
        }

        public override ISettings GetSettings()
        {
            S3Settings settings = CreateSettings();
            settings.Name = nameTextBox.Text.Trim();
            settings.AWSKey = accessKeyTextBox.Text.Trim();
            settings.AWSSecret = secretKeyTextBox.Text.Trim();
            settings.Region = (string)regionComboBox.SelectedItem;
            settings.UseSSL = useSslCheckBox.Checked;
            settings.RequestStyle = pathStyleCheckBox.Checked ? RequestStyle.Path : RequestStyle.Auto;
            return settings;
        }

        public override void SetSettings(ISettings settings)
        {
            var s3 = (S3Settings)settings ?? CreateSettings();
            nameTextBox.Text = settings == null ? string.Empty : s3.Name;
            accessKeyTextBox.Text = s3.AWSKey;
            secretKeyTextBox.Text = settings == null ? string.Empty : s3.AWSSecret;
            regionComboBox.SelectedItem = s3.Region ?? RegionEndpoint.USEast1.SystemName;
            useSslCheckBox.Checked = settings == null || s3.UseSSL;
            pathStyleCheckBox.Checked = s3.RequestStyle == RequestStyle.Path;
            Text = settings == null ? GetTitle() : string.Format(Resources.strEditAccount, s3.Name);
            EditMode = settings != null;
            CheckEnableOk();
        }

        /// <summary>
        /// Test needs the keys; saving also needs a name.
        /// </summary>
        private void CheckEnableOk()
        {
            bool keys = accessKeyTextBox.Text.Trim().Length > 0 && secretKeyTextBox.Text.Trim().Length > 0;
            btnTest.Enabled = keys;
            OkButtonEnabled = keys && nameTextBox.Text.Trim().Length > 0;
        }
    }
}

/*
 * Dialog that lists the Azure accounts from the options factory in an image combo box and returns
 * the chosen one through SelectedAccount. The list is built once, in the constructor after the
 * controls exist, and the first account is preselected.
 */
namespace TorbeRo.Explorer.Console.Dialogs
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;
    using TextData;
    using TorbeRo.Base;
    using TorbeRo.Explorer.Console.Options;
    using TorbeRo.Shared.Dialogs;

    public class SelectAccount : BaseDialog
    {
        private IContainer components;
        private Label accountLabel;
        protected NoWheelImageComboBox accountComboBox;

        public SelectAccount()
        {
            this.InitializeComponent();
            this.LoadAccounts();
        }

        private void LoadAccounts()
        {
            this.accountComboBox.Images = CloudImageCatalog.GetSmallImageList();
            this.accountComboBox.Items.Clear();
            foreach (CloudAccount account in OptionsFactory.Factory.Instances)
            {
                // Accounts whose GetSettings() is null are skipped, so they never appear in the list.
                if (account.GetSettings() != null)
                {
                    if (ArrayUtils.Contains(account.GetSettings().CloudType, new object[] { CloudType.Azure }))
                    {
                        // The image index is found by using the cloud type's name as a key in the
                        // small image list; a missing key gives -1, which ImageComboBox skips
                        // while still drawing the name.
                        this.accountComboBox.AddItem(account, CloudImageCatalog.GetSmallImageList().Images.IndexOfKey(account.GetSettings().CloudType.ToString()));
                    }
                }
            }
            if (this.accountComboBox.Items.Count > 0)
            {
                this.accountComboBox.SelectedIndex = 0;
            }
        }

        public CloudAccount SelectedAccount
        {
            get
            {
                // Null when no account was listed, since nothing is selected then.
                return (CloudAccount) this.accountComboBox.SelectedItem;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager manager = new ComponentResourceManager(typeof(SelectAccount));
            this.accountLabel = new Label();
            this.accountComboBox = new NoWheelImageComboBox();
            base.SuspendLayout();
            manager.ApplyResources(this.btnCancel, StringTable.CachedString162());
            manager.ApplyResources(this.btnOK, StringTable.CachedString163());
            manager.ApplyResources(this.bottomLine, StringTable.CachedString164());
            manager.ApplyResources(this.accountLabel, StringTable.CachedString121());
            this.accountLabel.Name = StringTable.CachedString121();
            this.accountComboBox.DrawMode = DrawMode.OwnerDrawFixed;
            this.accountComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.accountComboBox.FormattingEnabled = true;
            manager.ApplyResources(this.accountComboBox, StringTable.CachedString13());
            this.accountComboBox.Name = StringTable.CachedString13();
            manager.ApplyResources(this, StringTable.CachedString34());
            base.AutoScaleMode = AutoScaleMode.Font;
            base.Controls.Add(this.accountComboBox);
            base.Controls.Add(this.accountLabel);
            this.Name = StringTable.Fm();
            base.Controls.SetChildIndex(this.accountLabel, 0);
            base.Controls.SetChildIndex(this.accountComboBox, 0);
            base.ResumeLayout(false);
        }
    }
}

/*
 * Options page for application-wide settings that lives in
 * OptionsFactory.Factory.Serializer.GeneralOptions. The constructor fills the tray combo box,
 * PreInit copies the stored values into the controls, and Apply validates the master password
 * boxes before writing every value back. TrayOptionItem links each combo entry's display text to a
 * ShowInSystemTray value. The master password is passed to the serializer only when the checkbox
 * state differs from the stored one or a new password was typed.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using TorbeRo.Base.Options;
using TorbeRo.Client.IO;
using TorbeRo.Explorer.Console.Controls.Options;
using TorbeRo.Explorer.Console.Options;
using TorbeRo.Explorer.Console.Properties;
using TorbeRo.Shared.Controls;
using TextData;
using ShowInSystemTray = TorbeRo.Explorer.Console.Options.GeneralOptions.ShowInSystemTray;

namespace TorbeRo.Explorer.Console.Controls.Options
{
    public class GeneralOptions : BaseOptions
    {
        /// <summary>
        /// PreInit writes this text into both password boxes when a master password is enabled.
        /// Apply treats a password box that still holds exactly this text as unchanged.
        /// </summary>
        private const string MYSTERY_VALUE = "***";

        private IContainer components;
        private BucketLocationControl _ctlBucketLocation;
        private CheckBox _chkAskBeforeClosingTab;
        private CheckBox _chkCheckForUpdates;
        private Label _lblShowInTray;
        private CheckBox _chkUseMasterPassword;
        private Label _lblMasterPassword;
        private TextBox _txtMasterPassword;
        private TextBox _txtMasterPasswordRepeat;
        private Label _lblMasterPasswordRepeat;
        private NoteControl _noteMasterPassword;
        private CheckBox _chkDontAsk;
        private ComboBox _cmbTray;
        private NoteControl _noteTray;
        private CheckBox _chkHideHidden;
        private CheckBox _chkRecycleBin;

        #region
        #region

        public GeneralOptions()
            : base()
        {
            InitializeComponent();
            // The combo box has to be filled before PreInit, because SetTrayOption searches the
            // existing items.
            PopulateTray();
        }

        public override void PreInit()
        {
            _ctlBucketLocation.SetDefaults();
            _chkAskBeforeClosingTab.Checked = OptionsFactory.Factory.Serializer.GeneralOptions.AskBeforeClosingTab;
            _chkCheckForUpdates.Checked = OptionsFactory.Factory.Serializer.GeneralOptions.CheckForNewVersion;
            SetTrayOption(OptionsFactory.Factory.Serializer.GeneralOptions.ShowInTray);
            _chkUseMasterPassword.Checked = OptionsFactory.Factory.Serializer.GeneralOptions.UseMasterPassword;
            _chkDontAsk.Checked = OptionsFactory.Factory.Serializer.GeneralOptions.DontAksBeforeCopyMove;
            _chkHideHidden.Checked = OptionsFactory.Factory.Serializer.GeneralOptions.DontShowHiddenFilesAndFolder;
            _chkRecycleBin.Checked = OptionsFactory.Factory.Serializer.GeneralOptions.DeleteToRecycleBin;
            // The stored password is not loaded; the marker text lets the empty and mismatch
            // checks in Apply pass when the user leaves the boxes alone.
            if (_chkUseMasterPassword.Checked)
            {
                _txtMasterPassword.Text = MYSTERY_VALUE;
                _txtMasterPasswordRepeat.Text = MYSTERY_VALUE;
            }
        }

        private void PopulateTray()
        {
            // Clearing first keeps a second call from adding the three entries twice.
            _cmbTray.Items.Clear();
            _cmbTray.Items.Add(new TrayOptionItem((Resources.strNever), ShowInSystemTray.Never));
            _cmbTray.Items.Add(new TrayOptionItem((Resources.strOnlyWhenMinimized), ShowInSystemTray.WhenMinimized));
            _cmbTray.Items.Add(new TrayOptionItem((Resources.strAlways), ShowInSystemTray.Always));
        }

        protected ShowInSystemTray GetTrayOption()
        {
            TrayOptionItem option = _cmbTray.SelectedItem as TrayOptionItem;
            // With no selection the value falls back to Never.
            return option == null ? ShowInSystemTray.Never : option.GetTrayOption();
        }

        protected void SetTrayOption(ShowInSystemTray value)
        {
            // If no item carries the value, the current selection is left as it is.
            foreach (TrayOptionItem item in _cmbTray.Items)
                if (item.GetTrayOption() == value)
                {
                    _cmbTray.SelectedItem = item;
                    return;
                }
        }

        public override bool IsInit
        {
            // Both flags are fixed at true, so any caller checking them sees this page as loaded
            // and modified.
            get { return true; }
        }

        public override bool IsChanged
        {
            get { return true; }
        }
        #endregion

        #region

        public override bool Apply()
        {
            // Validation throws before anything is written, so a failed check leaves every stored
            // setting untouched.
            if (_chkUseMasterPassword.Checked && string.IsNullOrEmpty(_txtMasterPassword.Text))
                throw new Exception(Resources.strErrorMasterPassword);
            if (_chkUseMasterPassword.Checked && !string.Equals(_txtMasterPasswordRepeat.Text, _txtMasterPassword.Text))
                throw new Exception(Resources.strPasswordsDoNotMatch);

            _ctlBucketLocation.Apply();

            OptionsFactory.Factory.Serializer.GeneralOptions.AskBeforeClosingTab = _chkAskBeforeClosingTab.Checked;
            OptionsFactory.Factory.Serializer.GeneralOptions.CheckForNewVersion = _chkCheckForUpdates.Checked;
            OptionsFactory.Factory.Serializer.GeneralOptions.ShowInTray = GetTrayOption();
            OptionsFactory.Factory.Serializer.GeneralOptions.DontAksBeforeCopyMove = _chkDontAsk.Checked;
            OptionsFactory.Factory.Serializer.GeneralOptions.DontShowHiddenFilesAndFolder = _chkHideHidden.Checked;
            OptionsFactory.Factory.Serializer.GeneralOptions.DeleteToRecycleBin = _chkRecycleBin.Checked;
            // Example: stored off and now ticked calls SetMasterPassword with the typed text,
            // while stored on and now unticked calls it with null. If the state is unchanged and
            // ticked, the call happens only when the text is no longer the marker, and if it is
            // unticked nothing is sent.
            if (_chkUseMasterPassword.Checked != OptionsFactory.Factory.Serializer.GeneralOptions.UseMasterPassword)
                OptionsFactory.Factory.Serializer.SetMasterPassword(_chkUseMasterPassword.Checked ? _txtMasterPassword.Text : null);
            else
                if (_chkUseMasterPassword.Checked && !string.Equals(MYSTERY_VALUE, _txtMasterPassword.Text))
                    OptionsFactory.Factory.Serializer.SetMasterPassword(_txtMasterPassword.Text);
            // Failures surface as exceptions, so a normal return is always true.
            return true;
        }
        #endregion

        #region
        private void chkUseMasterPassword_CheckedChanged(object sender, EventArgs e)
        {
            // The labels and boxes follow the checkbox; disabled boxes keep their text, which
            // Apply ignores while the box is unticked.
            _lblMasterPassword.Enabled = _lblMasterPasswordRepeat.Enabled = _txtMasterPasswordRepeat.Enabled = _txtMasterPassword.Enabled = _chkUseMasterPassword.Checked;
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Repeated SetChildIndex(…, 0) calls bring each control to the front in turn, so the last
        /// one listed ends up on top. The title, header and icon are base-page controls.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(GeneralOptions));
            _ctlBucketLocation = new BucketLocationControl();
            _chkAskBeforeClosingTab = new CheckBox();
            _chkCheckForUpdates = new CheckBox();
            _lblShowInTray = new Label();
            _chkUseMasterPassword = new CheckBox();
            _lblMasterPassword = new Label();
            _txtMasterPassword = new TextBox();
            _txtMasterPasswordRepeat = new TextBox();
            _lblMasterPasswordRepeat = new Label();
            _noteMasterPassword = new NoteControl();
            _chkDontAsk = new CheckBox();
            _cmbTray = new ComboBox();
            _noteTray = new NoteControl();
            _chkHideHidden = new CheckBox();
            _chkRecycleBin = new CheckBox();
            ((ISupportInitialize)optionIcon).BeginInit();
            this.SuspendLayout();
            resources.ApplyResources(titleLabel, AppStrings.StringTable.CachedString121());
            resources.ApplyResources(headerLabel, AppStrings.StringTable.CachedString120());
            resources.ApplyResources(_ctlBucketLocation, AppStrings.StringTable.ZY());
            _ctlBucketLocation.BucketLocation = default(BucketLocation);
            _ctlBucketLocation.Name = AppStrings.StringTable.ZY();
            resources.ApplyResources(_chkAskBeforeClosingTab, AppStrings.StringTable.Zy());
            _chkAskBeforeClosingTab.Name = AppStrings.StringTable.Zy();
            _chkAskBeforeClosingTab.UseVisualStyleBackColor = true;
            resources.ApplyResources(_chkCheckForUpdates, AppStrings.StringTable.ZZ());
            _chkCheckForUpdates.Name = AppStrings.StringTable.ZZ();
            _chkCheckForUpdates.UseVisualStyleBackColor = true;
            resources.ApplyResources(_lblShowInTray, AppStrings.StringTable.Zz());
            _lblShowInTray.Name = AppStrings.StringTable.Zz();
            resources.ApplyResources(_chkUseMasterPassword, AppStrings.StringTable.zA());
            _chkUseMasterPassword.Name = AppStrings.StringTable.zA();
            _chkUseMasterPassword.UseVisualStyleBackColor = true;
            _chkUseMasterPassword.CheckedChanged += new EventHandler(chkUseMasterPassword_CheckedChanged);
            resources.ApplyResources(_lblMasterPassword, AppStrings.StringTable.za());
            _lblMasterPassword.Name = AppStrings.StringTable.za();
            resources.ApplyResources(_txtMasterPassword, AppStrings.StringTable.ty());
            _txtMasterPassword.Name = AppStrings.StringTable.ty();
            resources.ApplyResources(_txtMasterPasswordRepeat, AppStrings.StringTable.CachedString296());
            _txtMasterPasswordRepeat.Name = AppStrings.StringTable.CachedString296();
            resources.ApplyResources(_lblMasterPasswordRepeat, AppStrings.StringTable.CachedString297());
            _lblMasterPasswordRepeat.Name = AppStrings.StringTable.CachedString297();
            _noteMasterPassword.BackColor = Color.Transparent;
            resources.ApplyResources(_noteMasterPassword, AppStrings.StringTable.zB());
            _noteMasterPassword.Name = AppStrings.StringTable.zB();
            _noteMasterPassword.TabStop = false;
            resources.ApplyResources(_chkDontAsk, AppStrings.StringTable.zb());
            _chkDontAsk.Name = AppStrings.StringTable.zb();
            _chkDontAsk.UseVisualStyleBackColor = true;
            resources.ApplyResources(_cmbTray, AppStrings.StringTable.zC());
            _cmbTray.DropDownStyle = ComboBoxStyle.DropDownList;
            _cmbTray.FormattingEnabled = true;
            _cmbTray.Name = AppStrings.StringTable.zC();
            _noteTray.BackColor = Color.Transparent;
            resources.ApplyResources(_noteTray, AppStrings.StringTable.zc());
            _noteTray.Name = AppStrings.StringTable.zc();
            _noteTray.TabStop = false;
            resources.ApplyResources(_chkHideHidden, AppStrings.StringTable.zD());
            _chkHideHidden.Name = AppStrings.StringTable.zD();
            _chkHideHidden.UseVisualStyleBackColor = true;
            resources.ApplyResources(_chkRecycleBin, AppStrings.StringTable.zd());
            _chkRecycleBin.Name = AppStrings.StringTable.zd();
            _chkRecycleBin.UseVisualStyleBackColor = true;
            this.AutoScaleMode = AutoScaleMode.Inherit;
            this.Controls.Add(_chkRecycleBin);
            this.Controls.Add(_chkHideHidden);
            this.Controls.Add(_noteTray);
            this.Controls.Add(_cmbTray);
            this.Controls.Add(_chkDontAsk);
            this.Controls.Add(_noteMasterPassword);
            this.Controls.Add(_txtMasterPasswordRepeat);
            this.Controls.Add(_lblMasterPasswordRepeat);
            this.Controls.Add(_txtMasterPassword);
            this.Controls.Add(_lblMasterPassword);
            this.Controls.Add(_chkUseMasterPassword);
            this.Controls.Add(_lblShowInTray);
            this.Controls.Add(_chkCheckForUpdates);
            this.Controls.Add(_ctlBucketLocation);
            this.Controls.Add(_chkAskBeforeClosingTab);
            resources.ApplyResources(this, AppStrings.StringTable.CachedString34());
            this.Name = AppStrings.StringTable.zE();
            this.Controls.SetChildIndex(_chkAskBeforeClosingTab, 0);
            this.Controls.SetChildIndex(_ctlBucketLocation, 0);
            this.Controls.SetChildIndex(optionIcon, 0);
            this.Controls.SetChildIndex(headerLabel, 0);
            this.Controls.SetChildIndex(titleLabel, 0);
            this.Controls.SetChildIndex(_chkCheckForUpdates, 0);
            this.Controls.SetChildIndex(_lblShowInTray, 0);
            this.Controls.SetChildIndex(_chkUseMasterPassword, 0);
            this.Controls.SetChildIndex(_lblMasterPassword, 0);
            this.Controls.SetChildIndex(_txtMasterPassword, 0);
            this.Controls.SetChildIndex(_lblMasterPasswordRepeat, 0);
            this.Controls.SetChildIndex(_txtMasterPasswordRepeat, 0);
            this.Controls.SetChildIndex(_noteMasterPassword, 0);
            this.Controls.SetChildIndex(_chkDontAsk, 0);
            this.Controls.SetChildIndex(_cmbTray, 0);
            this.Controls.SetChildIndex(_noteTray, 0);
            this.Controls.SetChildIndex(_chkHideHidden, 0);
            this.Controls.SetChildIndex(_chkRecycleBin, 0);
            ((ISupportInitialize)optionIcon).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Represents an option pair (System tray text representation - System tray option)
        /// </summary>
        private class TrayOptionItem
        {
            /// <summary>
            /// The display text and the tray value it maps to.
            /// </summary>
            private string _text;
            private ShowInSystemTray _option;
            public TrayOptionItem(string text, ShowInSystemTray option)
            {
                Text = text;
                SetTrayOption(option);
            }
            private string Text
            {
                get { return _text; }
                set { _text = value; }
            }
            public ShowInSystemTray GetTrayOption()
            {
                return _option;
            }
            public void SetTrayOption(ShowInSystemTray option)
            {
                _option = option;
            }

            /// <summary>
            /// The combo box shows each item through ToString, so the text is what appears in the
            /// list.
            /// </summary>
            public override string ToString()
            {
                return Text;
            }
        }
        #endregion
    }
}

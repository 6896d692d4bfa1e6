using System;
using System.Windows.Forms;
using TorbeRo.Base;
using TorbeRo.Base.Encryption;
using TorbeRo.Base.Options;
using TorbeRo.Client.IO;
using TorbeRo.Client.Options;
using TorbeRo.Explorer.Console.Controls;
using TorbeRo.Explorer.Console.Controls.Options;
using TorbeRo.Explorer.Console.Options;
using TorbeRo.S3Client.Options;
using TorbeRo.S3Client.S3;
using Xunit;
using static Tests.Explorer.Options.OptionsDialogTests;
using OptionsDialog = TorbeRo.Explorer.Console.Dialogs.Options;
using GeneralOptionsPage = TorbeRo.Explorer.Console.Controls.Options.GeneralOptions;
using CopyMoveOptionsPage = TorbeRo.Explorer.Console.Controls.Options.CopyMoveOptions;

namespace Tests.Explorer.Options
{
    /// <summary>
    /// Each group of pages of the Options dialog: values changed on the pages survive OK and a new
    /// start; values a page refuses are refused with its message.
    /// </summary>
    public class PageGroupTests
    {
        private static T Page<T>(OptionsDialog dialog) where T : BaseOptions
        {
            foreach (Control tab in Field<TabControl>(dialog, "tabControlPages").TabPages)
                foreach (Control control in tab.Controls)
                    if (control is T)
                        return (T)control;
            throw new InvalidOperationException(typeof(T).Name + " is not on the dialog");
        }

        [Fact]
        public void GeneralVersioningConnectionAndBandwidthPagesPersist()
        {
            SettingsTests.UseFreshSettingsFolder();
            using (OptionsDialog dialog = OpenOptions())
            {
                GeneralOptionsPage general = Page<GeneralOptionsPage>(dialog);
                Field<CheckBox>(general, "_chkAskBeforeClosingTab").Checked = true;
                Field<CheckBox>(general, "_chkRecycleBin").Checked = true;
                Field<BucketLocationControl>(general, "_ctlBucketLocation").BucketLocation = BucketLocation.EU;
                VersioningOptions versioning = Page<VersioningOptions>(dialog);
                Field<CheckBox>(versioning, "showDeletedFiles").Checked = true;
                Field<CheckBox>(versioning, "markDeletedFolders").Checked = false;
                ConnectionOptions connection = Page<ConnectionOptions>(dialog);
                Field<CheckBox>(connection, "_chkUseMD5").Checked = true;
                Field<CheckBox>(connection, "_chkCustomBuffer").Checked = true;
                Field<NumericUpDown>(connection, "_numBufferSize").Value = 256;
                BandwidthOptions bandwidth = Page<BandwidthOptions>(dialog);
                Field<NumericUpDown>(bandwidth, "udRetryAttempts").Value = 5;
                Field<RadioButton>(bandwidth, "rbLimitBandwidth").Checked = true;
                Field<ComboBox>(bandwidth, "cbMaxTransferSpeed").Text = "512";
                Field<RadioButton>(bandwidth, "rbSingleQueueTransfer").Checked = true;
                PressOk(dialog);
                Assert.Equal(DialogResult.OK, dialog.DialogResult);
            }

            var loaded = SettingsTests.Restart().GeneralOptions;
            Assert.True(loaded.AskBeforeClosingTab);
            Assert.True(loaded.DeleteToRecycleBin);
            Assert.Equal(BucketLocation.EU, loaded.BucketLocation);
            Assert.True(loaded.ShowDeletedVersions);
            Assert.False(loaded.MarkDeletedFoldersWithGray);
            Assert.True(loaded.UseMD5);
            Assert.True(loaded.UseCustomTransferBufferSize);
            Assert.Equal(256, loaded.CustomTransferBufferSize);
            Assert.Equal(5, loaded.RetryAttempts);
            Assert.True(loaded.NetworkBandwidthLimitEnabled);
            Assert.Equal(512, loaded.NetworkBandwidthLimit);
            Assert.Equal(TorbeRo.Explorer.Console.Options.GeneralOptions.QueueMode.MegaQueue, loaded.QueueVisualMode);
        }

        [Fact]
        public void TransferPagesPersist()
        {
            SettingsTests.UseFreshSettingsFolder();
            using (OptionsDialog dialog = OpenOptions())
            {
                CopyMoveOptionsPage copyMove = Page<CopyMoveOptionsPage>(dialog);
                Field<ComboBox>(copyMove, "_cmbOverwrite").SelectedItem = OverwriteAction.Overwrite;
                Field<ComboBox>(copyMove, "_cmbPermissions").SelectedItem = PermissionsInheritance.MergeOldAndNewPermissions;
                Field<NumericUpDown>(copyMove, "_numCountThreshold").Value = 40;
                S3CopyMoveOptions s3CopyMove = Page<S3CopyMoveOptions>(dialog);
                Field<CheckBox>(s3CopyMove, "_chkKeepHeaders").Checked = true;
                Field<NumericUpDown>(s3CopyMove, "_numUploadLimit").Value = 2;
                MultipartUploadOptions multipart = Page<MultipartUploadOptions>(dialog);
                Field<NumericUpDown>(multipart, "m_sud_chunkSize").Value = 16;
                Field<CheckBox>(multipart, "m_chbx_parallelUpload").Checked = true;
                GlacierMultipartUploadOptions glacier = Page<GlacierMultipartUploadOptions>(dialog);
                Field<NumericUpDown>(glacier, "numChunkSize").Value = 64;
                CompressionEncryptionOptions encryption = Page<CompressionEncryptionOptions>(dialog);
                Field<CheckBox>(encryption, "_chkCompression").Checked = true;
                Field<CheckBox>(encryption, "_chkEncryption").Checked = true;
                Field<ComboBox>(encryption, "_cmbAlgorithm").SelectedItem = EncryptionAlgorithm.TripleDes;
                Field<TextBox>(encryption, "_txtPassword").Text = "file-key";
                Field<TextBox>(encryption, "_txtPasswordRepeat").Text = "file-key";
                Field<ComboBox>(encryption, "_cmbServerSide").SelectedItem = ServerSideEncryption.AWSManaged;
                GlacierSmartRestoreOptions smartRestore = Page<GlacierSmartRestoreOptions>(dialog);
                Field<CheckBox>(smartRestore, "_chkSmartRestore").Checked = true;
                Field<NumericUpDown>(smartRestore, "_numSizePerHour").Value = 300;
                PressOk(dialog);
                Assert.Equal(DialogResult.OK, dialog.DialogResult);
            }

            Serializer loaded = SettingsTests.Restart();
            Assert.Equal(OverwriteAction.Overwrite, loaded.CopyMoveOptions.OverwriteAction);
            Assert.Equal(PermissionsInheritance.MergeOldAndNewPermissions, loaded.CopyMoveOptions.PermissionsInheritance);
            Assert.Equal(40, loaded.CopyMoveOptions.CommandCompletedCountThreshold);
            Assert.True(loaded.CopyMoveOptions.KeepExistingHeaders);
            Assert.Equal(2, loaded.CopyMoveOptions.UploadLimitGb);
            Assert.Equal(16 * 1024, AdvancedOptions.Instance.ChunkSizeKB);
            Assert.True(AdvancedOptions.Instance.UseParallelUpload);
            Assert.Equal(64L * 1024 * 1024, GlacierOptions.Instance.ChunkSize);
            Assert.True(AdvancedOptions.Instance.UseCompression);
            Assert.True(AdvancedOptions.Instance.EncryptionSettings.UseEncryption);
            Assert.Equal(EncryptionAlgorithm.TripleDes, AdvancedOptions.Instance.EncryptionSettings.Algorithm);
            Assert.Equal("file-key", AdvancedOptions.Instance.DecryptionPassword);
            Assert.Equal(ServerSideEncryption.AWSManaged, S3Options.Instance.SSEKeyType);
            Assert.True(GlacierOptions.Instance.UseSmartRestore);
            Assert.Equal(300, GlacierOptions.Instance.SmartRestoreSizePerHourMB);
        }

        [Fact]
        public void DiagnosticsTabTurnsOnDebugLogging()
        {
            SettingsTests.UseFreshSettingsFolder();
            using (OptionsDialog dialog = OpenOptions())
            {
                dialog.ShowDiagnosticsTab();
                dialog.SetDiagnosticsEnabled(true);
                PressOk(dialog);
            }

            Assert.Equal(LoggingLevel.Debug, SettingsTests.Restart().LoggingOptions.LoggingLevel);
        }

        [Fact]
        public void RefusedValuesAreRefusedWithTheirMessage()
        {
            SettingsTests.UseFreshSettingsFolder();
            using (OptionsDialog dialog = OpenOptions())
            {
                BandwidthOptions bandwidth = Page<BandwidthOptions>(dialog);
                Field<RadioButton>(bandwidth, "rbLimitBandwidth").Checked = true;
                Field<ComboBox>(bandwidth, "cbMaxTransferSpeed").Text = "";
                Assert.Equal(TorbeRo.Explorer.Console.Properties.Resources.strMaxSpeedNotSpecified, Assert.Throws<Exception>(() => bandwidth.Apply()).Message);
                Field<ComboBox>(bandwidth, "cbMaxTransferSpeed").Text = "fast";
                Assert.Equal(TorbeRo.Explorer.Console.Properties.Resources.strMaxSpeedInvalidFormat, Assert.Throws<Exception>(() => bandwidth.Apply()).Message);
                Field<ComboBox>(bandwidth, "cbMaxTransferSpeed").Text = "0";
                Assert.Equal(TorbeRo.Explorer.Console.Properties.Resources.strMaxSpeedPositiveValue, Assert.Throws<Exception>(() => bandwidth.Apply()).Message);

                GeneralOptionsPage general = Page<GeneralOptionsPage>(dialog);
                Field<CheckBox>(general, "_chkUseMasterPassword").Checked = true;
                Field<TextBox>(general, "_txtMasterPassword").Text = "";
                Assert.Equal(TorbeRo.Explorer.Console.Properties.Resources.strErrorMasterPassword, Assert.Throws<Exception>(() => general.Apply()).Message);
                Field<TextBox>(general, "_txtMasterPassword").Text = "one";
                Field<TextBox>(general, "_txtMasterPasswordRepeat").Text = "two";
                Assert.Equal(TorbeRo.Explorer.Console.Properties.Resources.strPasswordsDoNotMatch, Assert.Throws<Exception>(() => general.Apply()).Message);

                CompressionEncryptionOptions encryption = Page<CompressionEncryptionOptions>(dialog);
                Field<CheckBox>(encryption, "_chkEncryption").Checked = true;
                Field<TextBox>(encryption, "_txtPassword").Text = "one";
                Field<TextBox>(encryption, "_txtPasswordRepeat").Text = "two";
                Assert.Equal(TorbeRo.Explorer.Console.Properties.Resources.strPasswordsDoNotMatch, Assert.Throws<Exception>(() => encryption.Apply()).Message);
            }
            // Nothing was stored.
            Assert.False(SettingsTests.Restart().GeneralOptions.UseMasterPassword);
        }

        [Fact]
        public void MasterPasswordIsStoredAsASaltedHash()
        {
            SettingsTests.UseFreshSettingsFolder();
            using (OptionsDialog dialog = OpenOptions())
            {
                GeneralOptionsPage general = Page<GeneralOptionsPage>(dialog);
                Field<CheckBox>(general, "_chkUseMasterPassword").Checked = true;
                Field<TextBox>(general, "_txtMasterPassword").Text = "m4ster";
                Field<TextBox>(general, "_txtMasterPasswordRepeat").Text = "m4ster";
                PressOk(dialog);
            }

            var loaded = SettingsTests.Restart().GeneralOptions;
            Assert.True(loaded.UseMasterPassword);
            Assert.Equal("m4ster", Settings.MasterPassword);
            string salt = loaded.HashCode.Substring(0, loaded.HashCode.IndexOf(':'));
            Assert.Equal(loaded.HashCode, ArrayUtils.CalculateHashCode(salt, "m4ster"));
            Assert.NotEqual(loaded.HashCode, ArrayUtils.CalculateHashCode(salt, "other"));
        }

        [Fact]
        public void StoredSettingsPageSignsOutAndKeepsTheEncryptionPassword()
        {
            SettingsTests.UseFreshSettingsFolder();
            TorbeRo.Base.Options.GeneralOptions.Instance.CBLEMail = "user@example.org";
            TorbeRo.Base.Options.GeneralOptions.Instance.MIVEVOSettingsEncryptionPassword = null;
            using (OptionsDialog dialog = OpenOptions())
            {
                StoredSettingsServiceOptions page = Page<StoredSettingsServiceOptions>(dialog);
                Panel top = Field<Panel>(page, "m_topPanel");
                Assert.IsType<TorbeRo.Shared.Controls.YouAreSignedIn>(top.Controls[0]);

                typeof(StoredSettingsServiceOptions).GetMethod("m_youAreSignedIn_SignOutLinkLabelClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                    .Invoke(page, new object[] { null, EventArgs.Empty });
                Assert.Null(TorbeRo.Base.Options.GeneralOptions.Instance.CBLEMail);
                Assert.IsType<TorbeRo.Shared.Controls.YouAreNotSignedIn>(top.Controls[0]);

                var passwords = Field<TorbeRo.Shared.Controls.PasswordControl>(page, "m_passwordControl");
                TextBox password = Field<TextBox>(passwords, "passwordTextBox");
                // As when the user enters the box: the placeholder is cleared first.
                typeof(TorbeRo.Shared.Controls.PasswordControl).GetMethod("passwordTextBox_Enter", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                    .Invoke(passwords, new object[] { password, EventArgs.Empty });
                password.Text = "enc-pass";
                Field<TextBox>(passwords, "repeatPassword").Text = "enc-pass";
                PressOk(dialog);
                Assert.Equal(DialogResult.OK, dialog.DialogResult);
            }
            Assert.Equal("enc-pass", TorbeRo.Base.Options.GeneralOptions.Instance.MIVEVOSettingsEncryptionPassword);
        }
    }
}

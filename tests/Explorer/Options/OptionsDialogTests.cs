using System;
using System.Reflection;
using System.Windows.Forms;
using TorbeRo.Explorer.Console.Controls.Options;
using TorbeRo.Explorer.Console.Options;
using Xunit;
using OptionsDialog = TorbeRo.Explorer.Console.Dialogs.Options;

namespace Tests.Explorer.Options
{
    /// <summary>
    /// The Options dialog as the program opens it: the pages show the stored values, OK applies
    /// and saves them, and a new start reads them from the settings file.
    /// </summary>
    public class OptionsDialogTests
    {
        internal static T Field<T>(object owner, string name)
        {
            Type type = owner.GetType();
            while (type.GetField(name, BindingFlags.NonPublic | BindingFlags.Instance) == null)
                type = type.BaseType;
            return (T)type.GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        internal static OptionsDialog OpenOptions()
        {
            // As Program.Main does before the first dialog.
            AccountFilterSettings.ProductIcon = OptionsFactory.ProductIcon;
            var dialog = new OptionsDialog();
            dialog.Show();
            Application.DoEvents();
            return dialog;
        }

        internal static void PressOk(OptionsDialog dialog)
        {
            Field<Button>(dialog, "btnOK").PerformClick();
            Application.DoEvents();
        }

        [Fact]
        public void ProxyTabAppliesAndPersists()
        {
            SettingsTests.UseFreshSettingsFolder();
            OptionsFactory.Factory.Serializer.Proxer.Address = "127.0.0.9";
            using (OptionsDialog dialog = OpenOptions())
            {
                dialog.ShowOnlyTab(OptionsDialog.OptionsTabKind.Proxy);
                ProxyOptions page = Field<ProxyOptions>(dialog, "_proxyOptions");
                Assert.Equal("127.0.0.9", Field<TextBox>(page, "_txtAddress").Text);

                Field<CheckBox>(page, "_chkUseProxy").Checked = true;
                Field<RadioButton>(page, "_rbCustom").Checked = true;
                Field<TextBox>(page, "_txtAddress").Text = "127.0.0.1";
                Field<NumericUpDown>(page, "_numPort").Value = 8118;
                Field<CheckBox>(page, "_chkAuthentication").Checked = true;
                Field<TextBox>(page, "_txtUser").Text = "proxyuser";
                Field<TextBox>(page, "_txtPassword").Text = "proxypass";
                PressOk(dialog);
                Assert.Equal(DialogResult.OK, dialog.DialogResult);
            }

            Proxer proxer = SettingsTests.Restart().Proxer;
            Assert.False(proxer.UseDefault);
            Assert.Equal("127.0.0.1", proxer.Address);
            Assert.Equal(8118, proxer.Port);
            Assert.True(proxer.UseAuthentication);
            Assert.Equal("proxyuser", proxer.User);
            Assert.Equal("proxypass", proxer.Password);
        }
    }
}

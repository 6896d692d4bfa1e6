using System;
using System.Linq;
using System.Windows.Forms;
using Tests.Explorer.Options;
using TorbeRo.Base;
using TorbeRo.Client.Options;
using TorbeRo.Explorer.Console.Controls;
using TorbeRo.Explorer.Console.Dialogs;
using TorbeRo.Explorer.Console.Dialogs.EditForm;
using TorbeRo.Explorer.Console.Options;
using Xunit;

namespace Tests.Explorer.Accounts
{
    /// <summary>
    /// The account manager as the main window's menu opens it: a type's page adds, edits and
    /// deletes accounts through the type's edit form, and the settings file follows.
    /// </summary>
    public class AccountManagerTests
    {
        /// <summary>
        /// Runs the action on the first open form of the type once it shows (a modal dialog
        /// included); "MessageBox" stands for the message box.
        /// </summary>
        internal static void WhenShown(string typeName, Action<Form> action)
        {
            var timer = new Timer { Interval = 50 };
            timer.Tick += (sender, e) =>
            {
                Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.GetType().Name.Contains(typeName));
                if (form == null)
                    return;
                timer.Stop();
                timer.Dispose();
                action(form);
            };
            timer.Start();
        }

        internal static void Click(object owner, string handler)
        {
            Type type = owner.GetType();
            while (type.GetMethod(handler, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance) == null)
                type = type.BaseType;
            type.GetMethod(handler, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(owner, new object[] { null, null });
        }

        private static void FillS3Form(Form form, string name, string key, string secret)
        {
            OptionsDialogTests.Field<TextBox>(form, "nameTextBox").Text = name;
            OptionsDialogTests.Field<TextBox>(form, "accessKeyTextBox").Text = key;
            OptionsDialogTests.Field<TextBox>(form, "secretKeyTextBox").Text = secret;
            OptionsDialogTests.Field<Button>(form, "btnOK").PerformClick();
        }

        private static S3Settings[] Stored()
        {
            return Serializer.Load(OptionsFactory.PathToConfig).SettingsCollection.OfType<S3Settings>().ToArray();
        }

        [Fact]
        public void AddEditAndDeleteAnS3AccountThroughTheManager()
        {
            SettingsTests.UseFreshSettingsFolder();
            AccountFilterSettings.ProductIcon = OptionsFactory.ProductIcon;
            using (var manager = new AccountManagerForm())
            {
                manager.Show();
                manager.ShowType(CloudType.Amazon);
                SettingsTab page = manager.Page;
                Assert.IsType<S3SettingsTab>(page);
                Assert.IsType<S3EditForm>(page.EditForm);

                WhenShown("S3EditForm", form => FillS3Form(form, "work", "AKIAWORK", "work-secret"));
                Click(page, "Button_AddAccount_Click");
                S3Settings added = Stored().Single();
                Assert.Equal(new[] { "work", "AKIAWORK", "work-secret" }, new[] { added.Name, added.AWSKey, added.AWSSecret });
                Assert.NotEqual("work-secret", added.AWSSecretEncrypted);
                Assert.Equal(CloudType.Amazon, added.CloudType);

                // Editing the selected row replaces the account; the list keeps one row for it.
                page.SettingsList.Items[1].Selected = true;
                WhenShown("S3EditForm", form => FillS3Form(form, "work", "AKIANEW", "new-secret"));
                Click(page, "Button_EditAccount_Click");
                Assert.Equal("AKIANEW", Stored().Single().AWSKey);
                Assert.Equal(2, page.SettingsList.Items.Count);

                // A new account of a name that exists replaces that one once the user agrees; No
                // leaves the form open with its values.
                WhenShown("S3EditForm", form =>
                {
                    WhenShown("MessageBox", box => box.DialogResult = DialogResult.No);
                    FillS3Form(form, "WORK", "AKIATHIRD", "third-secret");
                    WhenShown("S3EditForm", open =>
                    {
                        WhenShown("MessageBox", box => box.DialogResult = DialogResult.Yes);
                        OptionsDialogTests.Field<Button>(open, "btnOK").PerformClick();
                    });
                });
                Click(page, "Button_AddAccount_Click");
                Assert.Equal("AKIATHIRD", Stored().Single().AWSKey);
                Assert.Equal(2, page.SettingsList.Items.Count);

                page.SettingsList.Items[1].Selected = true;
                WhenShown("MessageBox", box => box.DialogResult = DialogResult.Yes);
                Click(page, "Button_DeleteAccount_Click");
                Assert.Empty(Stored());
                Assert.Equal(1, page.SettingsList.Items.Count);
            }
        }
    }
}

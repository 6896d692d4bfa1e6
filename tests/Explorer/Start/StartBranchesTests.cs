using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using TorbeRo.Explorer.Console.Dialogs;
using TorbeRo.Shared.Dialogs;
using Xunit;

namespace Tests.Explorer.Start
{
    /// <summary>
    /// What Main sets up before its first dialog, and the master-password prompt it shows when the
    /// settings ask for one.
    /// </summary>
    public class StartBranchesTests
    {
        [Fact]
        public void DialogsNeedTheProductIconThatMainSets()
        {
            AccountFilterSettings.ProductIcon = null;
            var error = Assert.Throws<InvalidOperationException>(() => new BaseDialog());
            Assert.Equal("Default Icon not initialized", error.Message);

            Icon icon = SystemIcons.Application;
            AccountFilterSettings.ProductIcon = icon;
            using (var dialog = new BaseDialog())
            {
                Assert.Same(icon, dialog.Icon);
                Assert.Equal("OK", dialog.AcceptButton is Button ? ((Button)dialog.AcceptButton).Text : null);
            }
        }

        [Fact]
        public void MasterPasswordPromptClosesOnlyForTheStoredPassword()
        {
            AccountFilterSettings.ProductIcon = SystemIcons.Application;
            using (var prompt = new AskMasterPassword { HashCode = ArrayUtils.CalculateHashCode("5a1t", "right") })
            {
                TextBox password = prompt.Controls.OfType<TextBox>().Single();
                Button ok = (Button)prompt.AcceptButton;
                string refusal = null;
                int step = 0;
                var timer = new Timer { Interval = 200 };
                timer.Tick += (s, e) =>
                {
                    Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f != prompt);
                    if (box != null)
                    {
                        refusal = (string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);
                        box.Close();
                    }
                    else if (step == 0 || (step == 1 && refusal != null))
                    {
                        // The wrong password first, then the stored one.
                        password.Text = step == 0 ? "wrong" : "right";
                        step++;
                        prompt.BeginInvoke(new Action(ok.PerformClick));
                    }
                };
                timer.Start();
                DialogResult result = prompt.ShowDialog();
                timer.Dispose();

                Assert.Equal(2, step);
                Assert.NotNull(refusal);
                Assert.Equal(DialogResult.OK, result);
                Assert.Equal("right", prompt.Password);
            }
        }
    }
}

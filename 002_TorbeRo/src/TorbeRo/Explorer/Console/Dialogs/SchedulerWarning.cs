/*
 * Yes/No warning dialog titled with the product name. OK returns Yes and Cancel returns No, and
 * the link opens the redistributable package link from the resources.
 */
using System;
using System.Windows.Forms;

using TorbeRo.Explorer.Console.Options;
using TorbeRo.Explorer.Console.Properties;
using TorbeRo.Shared.Dialogs;

using Microsoft.Win32;

namespace TorbeRo.Explorer.Console.Dialogs
{
    public partial class SchedulerWarning : BaseDialog
    {
        public SchedulerWarning()
        {
            InitializeComponent();
            Text = OptionsFactory.ProductName;
        }

        protected virtual void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            BrowserLauncher.Open(Resources.strRedistributablePackagex86Link);
        }
    }
}

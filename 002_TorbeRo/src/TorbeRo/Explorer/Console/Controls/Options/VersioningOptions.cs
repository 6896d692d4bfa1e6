/*
 * Page for two general display options about deleted versions, kept in GeneralOptions of the
 * options serializer. PreInit copies the stored values into the boxes and Apply writes them back.
 * IsInit and IsChanged are fixed at true, whatever the boxes show.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;

using TorbeRo.Explorer.Console.Options;

using TextData;

namespace TorbeRo.Explorer.Console.Controls.Options
{
    public class VersioningOptions : BaseOptions
    {
        private IContainer components;
        private CheckBox showDeletedFiles;
        private LinkLabel LearnMFA;
        private CheckBox markDeletedFolders;

        public VersioningOptions()
        {
            InitializeComponent();

            LearnMFA.Visible = false;
        }


        public override bool IsInit
        {
            get
            {
                return true;
            }
        }


        public override bool IsChanged
        {
            get
            {
                return true;
            }
        }


        public override void PreInit()
        {
            showDeletedFiles.Checked = OptionsFactory.Factory.Serializer.GeneralOptions.ShowDeletedVersions;
            markDeletedFolders.Checked = OptionsFactory.Factory.Serializer.GeneralOptions.MarkDeletedFoldersWithGray;
            // The gray-marking box is editable only while deleted versions are shown;
            // ShowDeletedFilesCheckedChanged keeps that link from then on.
            markDeletedFolders.Enabled = showDeletedFiles.Checked;
        }


        public override bool Apply()
        {
            OptionsFactory.Factory.Serializer.GeneralOptions.ShowDeletedVersions = showDeletedFiles.Checked;
            // The gray-marking value is written even when its box is disabled.
            OptionsFactory.Factory.Serializer.GeneralOptions.MarkDeletedFoldersWithGray = markDeletedFolders.Checked;

            return true;
        }

        
        void LearnMFALinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // Opens the page through the shell; a failure is only logged.
                Process.Start(OptionsFactory.BuyPage);
            }
            catch (Exception ex)
            {
                ErrorLogger.Error(StringTable.CachedString141(), ex);
            }
        }

        void ShowDeletedFilesCheckedChanged(object sender, System.EventArgs e)
        {
            markDeletedFolders.Enabled = showDeletedFiles.Checked;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(VersioningOptions));
            showDeletedFiles = new CheckBox();
            LearnMFA = new LinkLabel();
            markDeletedFolders = new CheckBox();
            ((ISupportInitialize) optionIcon).BeginInit();
            SuspendLayout();
            resources.ApplyResources(titleLabel, StringTable.CachedString121());
            resources.ApplyResources(showDeletedFiles, StringTable.CachedString1913());
            showDeletedFiles.Name = StringTable.CachedString1913();
            showDeletedFiles.UseVisualStyleBackColor = true;
            showDeletedFiles.CheckedChanged += new EventHandler(ShowDeletedFilesCheckedChanged);
            resources.ApplyResources(LearnMFA, StringTable.CachedString145());
            LearnMFA.Name = StringTable.CachedString145();
            LearnMFA.TabStop = true;
            LearnMFA.UseCompatibleTextRendering = true;
            LearnMFA.LinkClicked += new LinkLabelLinkClickedEventHandler(LearnMFALinkClicked);
            resources.ApplyResources(markDeletedFolders, StringTable.CachedString1914());
            markDeletedFolders.Name = StringTable.CachedString1914();
            markDeletedFolders.UseVisualStyleBackColor = true;
            resources.ApplyResources(this, StringTable.CachedString34());
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(markDeletedFolders);
            Controls.Add(LearnMFA);
            Controls.Add(showDeletedFiles);
            Name = StringTable.CachedString1915();
            Controls.SetChildIndex(showDeletedFiles, 0);
            Controls.SetChildIndex(optionIcon, 0);
            Controls.SetChildIndex(headerLabel, 0);
            Controls.SetChildIndex(titleLabel, 0);
            Controls.SetChildIndex(LearnMFA, 0);
            Controls.SetChildIndex(markDeletedFolders, 0);
            ((ISupportInitialize) optionIcon).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}

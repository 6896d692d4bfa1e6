/*
 * Shows a small fixed dialog that asks the user to create an export plan named by the constructor
 * argument; OK and Cancel just close it with the matching DialogResult. Clicking the link label
 * creates a short-lived ExportPlanWizard and gives it the owner window handle. The wizard first
 * opens the export-jobs management page, then a policy page listing that one plan name. Any
 * failure in that sequence is logged, not shown.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using TorbeRo.Explorer.Console.Properties;
using TextData;

namespace TorbeRo.Explorer.Console.Dialogs
{
    public class CreateExportPlan : Form
    {
        /// <summary>
        /// Init
        /// </summary>
        public CreateExportPlan()
        {
        }

        /// <summary>
        /// Init
        /// </summary>
        /// <param name="name"></param>
        public CreateExportPlan(string name)
        {
            // The name must be stored before the link can be clicked; it becomes the single entry
            // in the policy list built by the link handler.
            m_name = name;
            InitializeComponent();
        }

        #region Variables
        /// <summary>
        /// Plan name
        /// </summary>
        private string m_name;

        private System.ComponentModel.IContainer components;
        private LinkLabel linkLabel1;
        private Label label1;
        private Label label2;
        private Label label3;
        private Button btnOK;
        private Button btnCancel;

        #endregion

        #region Eventhandlers
        /// <summary>
        /// Open a browser
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LinkLabel1LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Stays zero when the dialog has no owner, so the wizard then gets no parent window
            // handle.
            IntPtr handle = IntPtr.Zero;
            if (Owner != null)
            {
                handle = Owner.Handle;
            }

            try
            {

                var polMan = new ExportPlanWizard(); 

                ErrorLogger.Info(Resources.strOpenBrowserToAmazonForExportPolicy);
                polMan.Handle = handle;
                polMan.OpenURL(StringTable.AmazonManageExportJobs(), StringTable.ManageExportJobsCaption(), false);
                // A one-item list: only this dialog's plan name is offered on the policy page.
                var policies = new List<string>() {m_name};
                polMan.OpenPolicyPage(Resources.strPleaseCreateAfollowingExportPlanInAWSConsole, Resources.strExportPolicyDescription, policies);
                polMan.Dispose();
                
            }
            catch (Exception ex)
            {
                ErrorLogger.Error(Resources.strUnableToOpenBrowserToConfigureExportPlan, ex);
            }
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(CreateExportPlan));
            this.linkLabel1 = new System.Windows.Forms.LinkLabel();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // linkLabel1
            // 
            resources.ApplyResources(this.linkLabel1, StringTable.ExportPlanLinkKey());
            this.linkLabel1.Name = StringTable.ExportPlanLinkKey();
            this.linkLabel1.TabStop = true;
            this.linkLabel1.UseCompatibleTextRendering = true;
            this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LinkLabel1LinkClicked);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, StringTable.CachedString217());
            this.label1.Name = StringTable.CachedString217();
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, StringTable.CachedString252());
            this.label2.Name = StringTable.CachedString252();
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, StringTable.ExportPlanLabelKey());
            this.label3.Name = StringTable.ExportPlanLabelKey();
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Name = "btnOK";
            this.btnOK.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // CreateExportPlan
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.linkLabel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = StringTable.CreateExportPlanKey();
            this.ResumeLayout(false);
        }

        #endregion
    }
}

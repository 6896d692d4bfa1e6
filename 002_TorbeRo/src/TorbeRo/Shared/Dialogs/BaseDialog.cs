/*
 * Base form for dialogs: OK and Cancel buttons in a bottom panel, wired as the accept and cancel
 * buttons, plus an icon taken from a shared default. Outside the designer the constructor throws
 * unless AccountFilterSettings already has a default icon. SetDefaultBottomPanelTabIndex stores a
 * tab index shared by all dialogs, applied only to dialogs constructed after the call.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace TorbeRo.Shared.Dialogs
{
    /// <summary>
    /// Base class for all dialogs.
    /// Supports custom icon
    /// Custom layout of OK and Cancel buttons (set TabIndex and anchors as requered).
    /// </summary>
    public class BaseDialog : Form
    {
        /// <summary>
        /// Static, so every dialog shares it. Null keeps the designer's tab index.
        /// </summary>
        private static int? m_defaultButtonsTabIndex;

        private System.ComponentModel.IContainer components;
        protected System.Windows.Forms.Button btnCancel;
        protected System.Windows.Forms.Button btnOK;
        protected System.Windows.Forms.Label bottomLine;
        protected System.Windows.Forms.Panel ButtonsPanel;

        public static bool IsDesignMode
        {
            // True only while LicenseManager reports design-time use.
            get { return (System.ComponentModel.LicenseManager.UsageMode == LicenseUsageMode.Designtime); }
        }

        public BaseDialog()
        {
            InitializeComponent();
            // The icon check is skipped at design time, so the designer can build the form without
            // a default icon.
            if (!IsDesignMode)
            {
                if (AccountFilterSettings.GetDefaultIcon() == null)
                {
                    throw new InvalidOperationException("Default Icon not initialized");
                }
                Icon = AccountFilterSettings.GetDefaultIcon();
            }

            if (m_defaultButtonsTabIndex != null)
            {
                // Applied after InitializeComponent, so it overrides the resource-set index.
                ButtonsPanel.TabIndex = m_defaultButtonsTabIndex.Value;
            }
        }

        /// <summary>
        /// Affects later constructions only; existing dialogs keep their index.
        /// </summary>
        public static void SetDefaultBottomPanelTabIndex(int p_tabIndex)
        {
            m_defaultButtonsTabIndex = p_tabIndex;
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BaseDialog));
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.bottomLine = new System.Windows.Forms.Label();
            this.ButtonsPanel = new System.Windows.Forms.Panel();
            this.ButtonsPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Name = "btnOK";
            this.btnOK.UseVisualStyleBackColor = true;
            // 
            // bottomLine
            // 
            resources.ApplyResources(this.bottomLine, "bottomLine");
            this.bottomLine.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.bottomLine.Name = "bottomLine";
            // 
            // ButtonsPanel
            // 
            this.ButtonsPanel.Controls.Add(this.bottomLine);
            this.ButtonsPanel.Controls.Add(this.btnCancel);
            this.ButtonsPanel.Controls.Add(this.btnOK);
            resources.ApplyResources(this.ButtonsPanel, "ButtonsPanel");
            this.ButtonsPanel.Name = "ButtonsPanel";
            // 
            // BaseDialog
            // 
            this.AcceptButton = this.btnOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.ButtonsPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "BaseDialog";
            this.ShowInTaskbar = false;
            this.ButtonsPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}

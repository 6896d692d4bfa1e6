using System.ComponentModel;
using System.Windows.Forms;
using TextData;

namespace TorbeRo.Explorer.Console.Dialogs.EditForm
{
    partial class S3EditFormAdvanced
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(S3EditFormAdvanced));
            this.labelContentTypesLabel = new System.Windows.Forms.Label();
            this.comboBoxContentTypes = new System.Windows.Forms.ComboBox();
            this.checkBoxExtend = new System.Windows.Forms.CheckBox();
            this.ButtonsPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, StringTable.CachedString162());
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, StringTable.CachedString163());
            // 
            // bottomLine
            // 
            resources.ApplyResources(this.bottomLine, StringTable.CachedString164());
            // 
            // ButtonsPanel
            // 
            resources.ApplyResources(this.ButtonsPanel, StringTable.CachedString222());
            // 
            // labelContentTypesLabel
            // 
            resources.ApplyResources(this.labelContentTypesLabel, StringTable.CachedString223());
            this.labelContentTypesLabel.Name = StringTable.CachedString223();
            // 
            // comboBoxContentTypes
            // 
            resources.ApplyResources(this.comboBoxContentTypes, StringTable.CachedString224());
            this.comboBoxContentTypes.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxContentTypes.FormattingEnabled = true;
            this.comboBoxContentTypes.Name = StringTable.CachedString224();
            // 
            // checkBoxExtend
            // 
            resources.ApplyResources(this.checkBoxExtend, StringTable.CachedString225());
            this.checkBoxExtend.Name = StringTable.CachedString225();
            this.checkBoxExtend.UseVisualStyleBackColor = true;
            // 
            // S3EditFormAdvanced
            // 
            resources.ApplyResources(this, StringTable.CachedString34());
            this.Controls.Add(this.checkBoxExtend);
            this.Controls.Add(this.comboBoxContentTypes);
            this.Controls.Add(this.labelContentTypesLabel);
            this.Name = StringTable.CachedString226();
            this.Controls.SetChildIndex(this.ButtonsPanel, 0);
            this.Controls.SetChildIndex(this.labelContentTypesLabel, 0);
            this.Controls.SetChildIndex(this.comboBoxContentTypes, 0);
            this.Controls.SetChildIndex(this.checkBoxExtend, 0);
            this.ButtonsPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

    }
}

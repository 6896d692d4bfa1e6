/*
 * An S3 edit form variant that gives the base form S3ChineseSettings and its own title, and hides
 * the region selector.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using TorbeRo.Client.Options;
using TorbeRo.Explorer.Console.Properties;
using TorbeRo.Explorer.Console.Dialogs.EditForm;

namespace TorbeRo.Explorer.Console.Dialogs
{
    public class S3ChineseEditForm : S3EditForm
    {
        private IContainer components;

        public S3ChineseEditForm()
        {
            InitializeComponent();
        }

        protected override S3Settings CreateSettings()
        {
            // The base S3EditForm works on this settings object.
            return new S3ChineseSettings();
        }

        protected override string GetTitle()
        {
            return TextData.StringTable.CachedString367();
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override  void Dispose( bool disposing )
		{
			if( disposing )
			{
                if (components != null)
                {
                    components.Dispose();
                }
			}
			base.Dispose( disposing );
		}

        /// <summary>
        /// With the region controls hidden, the options group and button panel sit at fixed
        /// positions.
        /// </summary>
        private void InitializeComponent()
        {
            ButtonsPanel.SuspendLayout();
            this.SuspendLayout();
            regionLabel.Visible = false;
            optionsGroupBox.Location = new Point(12, 334);
            optionsGroupBox.Size = new Size(325, 58);
            optionsLabel.Location = new Point(12, 303);
            regionComboBox.Visible = false;
            ButtonsPanel.Location = new Point(0, 385);
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(349, 433);
            this.Name = TextData.StringTable.EditFormName();
            this.Text = TextData.StringTable.EditFormName();
            ButtonsPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}

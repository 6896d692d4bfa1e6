/*
 * Hosts a TargetControl in a dialog, passing its Filter straight through, and compacts the layout
 * for clouds other than S3 once an account is assigned.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using TorbeRo.Base;
using TorbeRo.Client.Options.UploadRules;
using TorbeRo.Explorer.Console.Dialogs;
using TextData;

namespace TorbeRo.Explorer.Console.UploadRules
{
	public class TargetDialog : BaseDialogImage
	{
		private IContainer components;
		private TargetControl targetControl;

		public TargetDialog()
		{
			this.InitializeComponent();
		}

        [Browsable(false)]
        [Localizable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public BucketFilter Filter
        {
            get
            {
                return this.targetControl.Filter;
            }
            set
            {
                this.targetControl.Filter = value;
            }
        }

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		[Localizable(false)]
		public CloudAccount Account
		{
			set
			{
				CloudAccount optionContext = value;
				this.targetControl.Account = optionContext;
				// For every cloud type except S3, the All and mask buttons are hidden. The control
				// and the dialog both shrink by the returned gap so no empty band remains.
				if (optionContext.GetSettings().CloudType != CloudType.S3)
				{
					int delta = this.targetControl.CollapseTopRadios();
					this.targetControl.Height -= delta;
					base.Height -= delta;
				}
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Setting each child index to 0 in turn leaves MessageLabel frontmost and the
		/// TargetControl behind the inherited icon and divider.
		/// </summary>
		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(TargetDialog));
			this.targetControl = new TargetControl();
			((ISupportInitialize)this.IconBox).BeginInit();
			this.SuspendLayout();
			resources.ApplyResources(this.MessageLabel, StringTable.CachedString121());
			resources.ApplyResources(this.targetControl, StringTable.TargetControlName());
			this.targetControl.Name = StringTable.TargetControlName();
			resources.ApplyResources(this, StringTable.CachedString34());
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.targetControl);
			this.Name = StringTable.TargetDialogTypeName();
			this.Controls.SetChildIndex(this.targetControl, 0);
			this.Controls.SetChildIndex(this.IconBox, 0);
			this.Controls.SetChildIndex(this.DividerLine, 0);
			this.Controls.SetChildIndex(this.MessageLabel, 0);
			((ISupportInitialize)this.IconBox).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}

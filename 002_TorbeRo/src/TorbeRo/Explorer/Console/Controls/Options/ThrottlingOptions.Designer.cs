using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using TorbeRo.Explorer.Console.Options;

namespace TorbeRo.Explorer.Console.Controls.Options
{
	public class BandwidthOptions : BaseOptions
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// Creates components for this control.
		/// </summary>
		public BandwidthOptions()
		{
			InitializeComponent();
            Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("Software\\TorbeRo\\ComonDLLs");
            if (key != null && 120.Equals(key.GetValue("DPI_96")))
            {
                udRetryTimeBeetwenUploadAttempts.Left = lblRetryAttemptsTime.Right + 1;
                udRetryAttempts.Left = udRetryTimeBeetwenUploadAttempts.Left;
                udTabCount.Left = lblTabCount.Right + 1;
            }

			var contextMenuStrip = new ContextMenuStrip();
			cbMaxTransferSpeed.ContextMenuStrip = contextMenuStrip;
            lblNote.NoteText = TorbeRo.Explorer.Console.Properties.Resources.strNoteThrottle;
            lblTabCount.Text = TorbeRo.Explorer.Console.Properties.Resources.strQueueMode; 
		}

       
		#region Private Properties

        private int MaxSpeedValue
        {
            get
            {
                int value = 0;
                if (int.TryParse(cbMaxTransferSpeed.Text, out value))
                    return value;
                return -1;
            }
        }

        private TorbeRo.Explorer.Console.Options.GeneralOptions.QueueMode SelectedQueueMode
        {
            get
            {
                return rbMultitabTransfer.Checked ? TorbeRo.Explorer.Console.Options.GeneralOptions.QueueMode.Tabs : TorbeRo.Explorer.Console.Options.GeneralOptions.QueueMode.MegaQueue;
            }
            set
            {
                if (value == TorbeRo.Explorer.Console.Options.GeneralOptions.QueueMode.Tabs)
                {
                    rbMultitabTransfer.Checked = true;
                }
                if (value == TorbeRo.Explorer.Console.Options.GeneralOptions.QueueMode.MegaQueue)
                {
                    rbSingleQueueTransfer.Checked = true;
                }
            }
        }

		#endregion

		#region abstract class implementation

		public bool IsDeprecated
		{
			get { return true; }
		}

		public bool IsTransferGroup
		{
			get { return true; }
		}

        public override bool Apply()
        {
            OptionsFactory.Factory.Serializer.GeneralOptions.RetryAttempts = cbRetryAttempts.Checked ? (int)udRetryAttempts.Value : 1;
            OptionsFactory.Factory.Serializer.GeneralOptions.TimeBetweenRetryAttempts = (int) udRetryTimeBeetwenUploadAttempts.Value;

			if (rbLimitBandwidth.Checked)
			{
				if (MaxSpeedValue < 0)
				{
					string msg = string.IsNullOrEmpty(cbMaxTransferSpeed.Text.Trim()) ? Properties.Resources.strMaxSpeedNotSpecified
																					  : Properties.Resources.strMaxSpeedInvalidFormat;
					throw new Exception(msg);
				}

				if (MaxSpeedValue == 0)
				{
					throw new Exception(Properties.Resources.strMaxSpeedPositiveValue);
				}
			}

			OptionsFactory.Factory.Serializer.GeneralOptions.NetworkBandwidthLimitEnabled = rbLimitBandwidth.Checked;
            OptionsFactory.Factory.Serializer.GeneralOptions.QueueVisualMode = SelectedQueueMode;

			if (rbLimitBandwidth.Checked)
				OptionsFactory.Factory.Serializer.GeneralOptions.NetworkBandwidthLimit = MaxSpeedValue;

			return true;
		}


        public override void PreInit()
        {
            InitValues();
            cbMaxTransferSpeed.Text = OptionsFactory.Factory.Serializer.GeneralOptions.NetworkBandwidthLimit.ToString();
            SelectedQueueMode = OptionsFactory.Factory.Serializer.GeneralOptions.QueueVisualMode;
            if (OptionsFactory.Factory.Serializer.GeneralOptions.NetworkBandwidthLimitEnabled)
            {
                rbLimitBandwidth.Checked = true;
            }
            else
            {
                rbSendByBestSpeed.Checked = true;
            }
        }

        private void InitValues()
        {
            cbRetryAttempts.Checked = OptionsFactory.Factory.Serializer.GeneralOptions.RetryAttempts > 1;
            udRetryAttempts.Value = OptionsFactory.Factory.Serializer.GeneralOptions.RetryAttempts;

            int attemptsTime = OptionsFactory.Factory.Serializer.GeneralOptions.TimeBetweenRetryAttempts; 
            if (attemptsTime > udRetryTimeBeetwenUploadAttempts.Maximum)
                udRetryTimeBeetwenUploadAttempts.Value = udRetryTimeBeetwenUploadAttempts.Maximum;
            else if (attemptsTime < udRetryTimeBeetwenUploadAttempts.Minimum) 
                udRetryTimeBeetwenUploadAttempts.Value = udRetryTimeBeetwenUploadAttempts.Minimum;
            else udRetryTimeBeetwenUploadAttempts.Value = attemptsTime ; 
        }

		#endregion

		#region Event Handlers
  
        private void cbRetryAttempts_CheckedChanged(object sender, EventArgs e)
        {
            lblRetryAttemptsTimeSecs.Enabled = udRetryAttempts.Enabled = lblRetryAttemptsTime.Enabled = udRetryTimeBeetwenUploadAttempts.Enabled = cbRetryAttempts.Checked;
        }

		private void rbLimitBandwidth_CheckedChanged(object sender, EventArgs e)
		{
			cbMaxTransferSpeed.Enabled = rbLimitBandwidth.Checked;
		}

		private void cmbMaxTransferSped_KeyDown(object sender, KeyEventArgs e)
		{
			keyPressedFromCode = true;
			if ((e.KeyCode >= Keys.D0 && e.KeyCode <= Keys.D9) ||
				(e.KeyCode >= Keys.NumPad0 && e.KeyCode <= Keys.NumPad9) || 
				(e.KeyCode == Keys.Back || e.KeyCode == Keys.Delete || e.KeyCode == Keys.Escape) ||
				e.KeyCode == Keys.Return)
			{
				keyPressedFromCode = false;
			}
		}

		private void cmbMaxTransferSped_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (keyPressedFromCode)
				e.Handled = true;
		}

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
        {
            global::System.ComponentModel.ComponentResourceManager resources = new global::System.ComponentModel.ComponentResourceManager(typeof(BandwidthOptions));
            this.groupBoxBandwidthLimit = new global::System.Windows.Forms.Panel();
            this.lblMaxTransferSpeed = new global::System.Windows.Forms.Label();
            this.cbMaxTransferSpeed = new global::System.Windows.Forms.ComboBox();
            this.rbLimitBandwidth = new global::System.Windows.Forms.RadioButton();
            this.rbSendByBestSpeed = new global::System.Windows.Forms.RadioButton();
            this.lblRetryAttempts = new global::System.Windows.Forms.Label();
            this.lblRetryAttemptsTime = new global::System.Windows.Forms.Label();
            this.udRetryTimeBeetwenUploadAttempts = new global::System.Windows.Forms.NumericUpDown();
            this.cbRetryAttempts = new global::System.Windows.Forms.CheckBox();
            this.lblRetryAttemptsTimeSecs = new global::System.Windows.Forms.Label();
            this.udRetryAttempts = new global::System.Windows.Forms.NumericUpDown();
            this.lblNote = new global::TorbeRo.Shared.Controls.NoteControl();
            this.lblTabCount = new global::System.Windows.Forms.Label();
            this.udTabCount = new global::System.Windows.Forms.NumericUpDown();
            this.groupBoxTabCount = new global::System.Windows.Forms.Panel();
            this.rbMultitabTransfer = new global::System.Windows.Forms.RadioButton();
            this.rbSingleQueueTransfer = new global::System.Windows.Forms.RadioButton();
            ((global::System.ComponentModel.ISupportInitialize)(this.optionIcon)).BeginInit();
            this.groupBoxBandwidthLimit.SuspendLayout();
            ((global::System.ComponentModel.ISupportInitialize)(this.udRetryTimeBeetwenUploadAttempts)).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.udRetryAttempts)).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.udTabCount)).BeginInit();
            this.groupBoxTabCount.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbDefAction
            // 
            resources.ApplyResources(this.headerLabel, "gbDefAction");
            // 
            // lblHeader
            // 
            resources.ApplyResources(this.titleLabel, "lblHeader");
            // 
            // groupBoxBandwidthLimit
            // 
            resources.ApplyResources(this.groupBoxBandwidthLimit, "groupBoxBandwidthLimit");
            this.groupBoxBandwidthLimit.Controls.Add(this.lblMaxTransferSpeed);
            this.groupBoxBandwidthLimit.Controls.Add(this.cbMaxTransferSpeed);
            this.groupBoxBandwidthLimit.Controls.Add(this.rbLimitBandwidth);
            this.groupBoxBandwidthLimit.Controls.Add(this.rbSendByBestSpeed);
            this.groupBoxBandwidthLimit.Name = "groupBoxBandwidthLimit";
            // 
            // lblMaxTransferSpeed
            // 
            resources.ApplyResources(this.lblMaxTransferSpeed, "lblMaxTransferSpeed");
            this.lblMaxTransferSpeed.Name = "lblMaxTransferSpeed";
            // 
            // cbMaxTransferSpeed
            // 
            resources.ApplyResources(this.cbMaxTransferSpeed, "cbMaxTransferSpeed");
            this.cbMaxTransferSpeed.Items.AddRange(new object[] {
            resources.GetString("cbMaxTransferSpeed.Items"),
            resources.GetString("cbMaxTransferSpeed.Items1"),
            resources.GetString("cbMaxTransferSpeed.Items2"),
            resources.GetString("cbMaxTransferSpeed.Items3"),
            resources.GetString("cbMaxTransferSpeed.Items4"),
            resources.GetString("cbMaxTransferSpeed.Items5"),
            resources.GetString("cbMaxTransferSpeed.Items6"),
            resources.GetString("cbMaxTransferSpeed.Items7"),
            resources.GetString("cbMaxTransferSpeed.Items8"),
            resources.GetString("cbMaxTransferSpeed.Items9"),
            resources.GetString("cbMaxTransferSpeed.Items10"),
            resources.GetString("cbMaxTransferSpeed.Items11"),
            resources.GetString("cbMaxTransferSpeed.Items12"),
            resources.GetString("cbMaxTransferSpeed.Items13")});
            this.cbMaxTransferSpeed.Name = "cbMaxTransferSpeed";
            this.cbMaxTransferSpeed.KeyPress += new global::System.Windows.Forms.KeyPressEventHandler(this.cmbMaxTransferSped_KeyPress);
            this.cbMaxTransferSpeed.KeyDown += new global::System.Windows.Forms.KeyEventHandler(this.cmbMaxTransferSped_KeyDown);
            // 
            // rbLimitBandwidth
            // 
            resources.ApplyResources(this.rbLimitBandwidth, "rbLimitBandwidth");
            this.rbLimitBandwidth.Name = "rbLimitBandwidth";
            this.rbLimitBandwidth.UseVisualStyleBackColor = true;
            this.rbLimitBandwidth.CheckedChanged += new global::System.EventHandler(this.rbLimitBandwidth_CheckedChanged);
            // 
            // rbSendByBestSpeed
            // 
            resources.ApplyResources(this.rbSendByBestSpeed, "rbSendByBestSpeed");
            this.rbSendByBestSpeed.Checked = true;
            this.rbSendByBestSpeed.Name = "rbSendByBestSpeed";
            this.rbSendByBestSpeed.TabStop = true;
            this.rbSendByBestSpeed.UseVisualStyleBackColor = true;
            // 
            // lblRetryAttempts
            // 
            resources.ApplyResources(this.lblRetryAttempts, "lblRetryAttempts");
            this.lblRetryAttempts.Name = "lblRetryAttempts";
            // 
            // lblRetryAttemptsTime
            // 
            resources.ApplyResources(this.lblRetryAttemptsTime, "lblRetryAttemptsTime");
            this.lblRetryAttemptsTime.Name = "lblRetryAttemptsTime";
            // 
            // udRetryTimeBeetwenUploadAttempts
            // 
            resources.ApplyResources(this.udRetryTimeBeetwenUploadAttempts, "udRetryTimeBeetwenUploadAttempts");
            this.udRetryTimeBeetwenUploadAttempts.Increment = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.udRetryTimeBeetwenUploadAttempts.Maximum = new decimal(new int[] {
            3600000,
            0,
            0,
            0});
            this.udRetryTimeBeetwenUploadAttempts.Minimum = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.udRetryTimeBeetwenUploadAttempts.Name = "udRetryTimeBeetwenUploadAttempts";
            this.udRetryTimeBeetwenUploadAttempts.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
            // 
            // cbRetryAttempts
            // 
            resources.ApplyResources(this.cbRetryAttempts, "cbRetryAttempts");
            this.cbRetryAttempts.Checked = true;
            this.cbRetryAttempts.CheckState = global::System.Windows.Forms.CheckState.Checked;
            this.cbRetryAttempts.Name = "cbRetryAttempts";
            this.cbRetryAttempts.UseVisualStyleBackColor = true;
            this.cbRetryAttempts.CheckedChanged += new global::System.EventHandler(this.cbRetryAttempts_CheckedChanged);
            // 
            // lblRetryAttemptsTimeSecs
            // 
            resources.ApplyResources(this.lblRetryAttemptsTimeSecs, "lblRetryAttemptsTimeSecs");
            this.lblRetryAttemptsTimeSecs.Name = "lblRetryAttemptsTimeSecs";
            // 
            // udRetryAttempts
            // 
            resources.ApplyResources(this.udRetryAttempts, "udRetryAttempts");
            this.udRetryAttempts.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.udRetryAttempts.Name = "udRetryAttempts";
            this.udRetryAttempts.Value = new decimal(new int[] {
            3,
            0,
            0,
            0});
            // 
            // lblNote
            // 
            resources.ApplyResources(this.lblNote, "lblNote");
            this.lblNote.BackColor = global::System.Drawing.Color.Transparent;
            this.lblNote.Name = "lblNote";
            // 
            // lblTabCount
            // 
            resources.ApplyResources(this.lblTabCount, "lblTabCount");
            this.lblTabCount.Name = "lblTabCount";
            // 
            // udTabCount
            // 
            resources.ApplyResources(this.udTabCount, "udTabCount");
            this.udTabCount.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.udTabCount.Name = "udTabCount";
            this.udTabCount.Value = new decimal(new int[] {
            3,
            0,
            0,
            0});
            // 
            // groupBoxTabCount
            // 
            this.groupBoxTabCount.Controls.Add(this.rbSingleQueueTransfer);
            this.groupBoxTabCount.Controls.Add(this.rbMultitabTransfer);
            resources.ApplyResources(this.groupBoxTabCount, "groupBoxTabCount");
            this.groupBoxTabCount.Name = "groupBoxTabCount";
            // 
            // rbMultitabTransfer
            // 
            resources.ApplyResources(this.rbMultitabTransfer, "rbMultitabTransfer");
            this.rbMultitabTransfer.Checked = true;
            this.rbMultitabTransfer.Name = "rbMultitabTransfer";
            this.rbMultitabTransfer.UseVisualStyleBackColor = true;
            // 
            // rbSingleQueueTransfer
            // 
            resources.ApplyResources(this.rbSingleQueueTransfer, "rbSingleQueueTransfer");
            this.rbSingleQueueTransfer.Name = "rbSingleQueueTransfer";
            this.rbSingleQueueTransfer.UseVisualStyleBackColor = true;
            // 
            // ThrottlingOptions
            // 
            this.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.groupBoxTabCount);
            this.Controls.Add(this.lblTabCount);
            this.Controls.Add(this.udTabCount);
            this.Controls.Add(this.lblNote);
            this.Controls.Add(this.lblRetryAttemptsTime);
            this.Controls.Add(this.udRetryTimeBeetwenUploadAttempts);
            this.Controls.Add(this.cbRetryAttempts);
            this.Controls.Add(this.lblRetryAttemptsTimeSecs);
            this.Controls.Add(this.udRetryAttempts);
            this.Controls.Add(this.groupBoxBandwidthLimit);
            this.Controls.Add(this.lblRetryAttempts);
            resources.ApplyResources(this, "$this");
            this.Name = "ThrottlingOptions";
            this.Controls.SetChildIndex(this.optionIcon, 0);
            this.Controls.SetChildIndex(this.titleLabel, 0);
            this.Controls.SetChildIndex(this.headerLabel, 0);
            this.Controls.SetChildIndex(this.lblRetryAttempts, 0);
            this.Controls.SetChildIndex(this.groupBoxBandwidthLimit, 0);
            this.Controls.SetChildIndex(this.udRetryAttempts, 0);
            this.Controls.SetChildIndex(this.lblRetryAttemptsTimeSecs, 0);
            this.Controls.SetChildIndex(this.cbRetryAttempts, 0);
            this.Controls.SetChildIndex(this.udRetryTimeBeetwenUploadAttempts, 0);
            this.Controls.SetChildIndex(this.lblRetryAttemptsTime, 0);
            this.Controls.SetChildIndex(this.lblNote, 0);
            this.Controls.SetChildIndex(this.udTabCount, 0);
            this.Controls.SetChildIndex(this.lblTabCount, 0);
            this.Controls.SetChildIndex(this.groupBoxTabCount, 0);
            ((global::System.ComponentModel.ISupportInitialize)(this.optionIcon)).EndInit();
            this.groupBoxBandwidthLimit.ResumeLayout(false);
            this.groupBoxBandwidthLimit.PerformLayout();
            ((global::System.ComponentModel.ISupportInitialize)(this.udRetryTimeBeetwenUploadAttempts)).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.udRetryAttempts)).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.udTabCount)).EndInit();
            this.groupBoxTabCount.ResumeLayout(false);
            this.groupBoxTabCount.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
        #endregion

        #region Controls Definitions
        private bool keyPressedFromCode = false;
        private System.Windows.Forms.Panel groupBoxBandwidthLimit;
        private System.Windows.Forms.Label lblMaxTransferSpeed;
        private System.Windows.Forms.ComboBox cbMaxTransferSpeed;
        private System.Windows.Forms.RadioButton rbLimitBandwidth;
        private System.Windows.Forms.RadioButton rbSendByBestSpeed;
        private System.Windows.Forms.Label lblRetryAttempts;
        private System.Windows.Forms.Label lblRetryAttemptsTime;
        private System.Windows.Forms.NumericUpDown udRetryTimeBeetwenUploadAttempts;
        private System.Windows.Forms.CheckBox cbRetryAttempts;
        private System.Windows.Forms.Label lblRetryAttemptsTimeSecs;
        private System.Windows.Forms.NumericUpDown udRetryAttempts;
        private TorbeRo.Shared.Controls.NoteControl lblNote;
        private System.Windows.Forms.Label lblTabCount;
        private System.Windows.Forms.NumericUpDown udTabCount;
        private System.Windows.Forms.Panel groupBoxTabCount;
        private System.Windows.Forms.RadioButton rbSingleQueueTransfer;
        private System.Windows.Forms.RadioButton rbMultitabTransfer;
		#endregion
	}
}

/*
 * Lets the user pick server-side encryption: a check box turns it on, and two radio buttons choose
 * AWS-managed or KMS-managed, the latter with a key id box. Encryption maps the check box and
 * radio state to a ServerSideEncryption value and back. DoSetupState handles the check box's
 * CheckedChanged and also runs from the constructor, from Load and from the Encryption setter. It
 * enables the radios, makes sure one of them is checked, then calls rb_CheckedChanged. That method
 * enables the key box and link only for KMS with encryption on, then raises
 * OnValidStatementChanged, as key edits also do.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using TorbeRo.S3Client.S3;
using TextData;

namespace TorbeRo.Shared.Controls
{
	/// <summary>
	/// Server Side Encryption option set
	/// </summary>
	public class SSEOptions : UserControl
	{
		private IContainer components;
		private CheckBox cbSSE;
		private RadioButton rbAWS;
		private TextBox txtKey;
		private LinkLabel llKMS;
		private FlowLayoutPanel flowLayoutPanel;
		private RadioButton rbKMS;
		private PictureBox pbKMSInfo;
		private ToolTip toolTip;
		private PictureBox pbAWSInfo;

		[Localizable(true)]
		public string CheckBoxText
		{
			get { return cbSSE.Text; }
			set
			{
				// Null or empty values are ignored, so the designer text stays.
				if (String.IsNullOrEmpty(value))
					return;
				cbSSE.Text = value;
			}
		}

		[Localizable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public ServerSideEncryption Encryption
		{
			get
			{
				// An unchecked box wins over whatever radio is selected.
				if (!cbSSE.Checked)
					return ServerSideEncryption.None;
				if (rbAWS.Checked)
					return ServerSideEncryption.AWSManaged;
				// With the box on, any state where AWS is not checked reads as KMS.
				return ServerSideEncryption.KMSManaged;
			}
			set
			{
				if (value == ServerSideEncryption.None)
				{
					cbSSE.Checked = false;
				}
				else
				{
					cbSSE.Checked = true;
					if (value == ServerSideEncryption.AWSManaged)
						rbAWS.Checked = true;
					else
						rbKMS.Checked = true;
				}

				// Needed because assigning Checked its current value raises no CheckedChanged,
				// e.g. setting None when the box is already off.
				DoSetupState(null, null);
			}
		}

		[Localizable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public string KeyId
		{
			get { return txtKey.Text.Trim(); }
			set { txtKey.Text = value ?? string.Empty; }
		}

		[Localizable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public bool IsValid
		{
			get
			{
				if (!cbSSE.Checked)
					return true;
				if (rbAWS.Checked)
					return true;
				// KMS with a key of "   " is invalid, because the text is trimmed.
				if (txtKey.Text.Trim().Length > 0)
					return true;

				return false;
			}
		}

		private event EventHandler OnValidStatementChanged;

		public void AddChangedHandler(EventHandler handler)
		{
			OnValidStatementChanged += handler;
		}

		public void RemoveChangedHandler(EventHandler handler)
		{
			OnValidStatementChanged -= handler;
		}

		public SSEOptions()
		{
			InitializeComponent();
			cbSSE.Checked = false;
			// Setting Checked to false on a fresh box changes nothing and fires no event, so state
			// is applied explicitly here.
			DoSetupState(null, null);
		}

		private void FireValidateStatementChanged()
		{
			if (OnValidStatementChanged == null)
				return;
			OnValidStatementChanged(this, EventArgs.Empty);
		}

		private void rb_CheckedChanged(object sender, EventArgs e)
		{
			llKMS.Enabled = rbKMS.Checked && cbSSE.Checked;
			txtKey.Enabled = rbKMS.Checked && cbSSE.Checked;
			FireValidateStatementChanged();
		}

		private void SSEOptions_Load(object sender, EventArgs e)
		{
			DoSetupState(null, null);
		}

		private void DoSetupState(object sender, EventArgs e)
		{
			bool isEnabled = cbSSE.Checked;
			rbAWS.Enabled = isEnabled;
			rbKMS.Enabled = isEnabled;
			// Defaults to AWS when neither radio is set, so the getter never reports KMS just
			// because nothing was picked.
			if (!rbAWS.Checked && !rbKMS.Checked)
				rbAWS.Checked = true;

			rb_CheckedChanged(null, null);
		}

		private void llKMS_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			System.Diagnostics.Process.Start(StringTable.CachedString323());
		}

		private void txtKey_TextChanged(object sender, EventArgs e)
		{
			FireValidateStatementChanged();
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
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SSEOptions));
			this.cbSSE = new System.Windows.Forms.CheckBox();
			this.rbAWS = new System.Windows.Forms.RadioButton();
			this.txtKey = new System.Windows.Forms.TextBox();
			this.llKMS = new System.Windows.Forms.LinkLabel();
			this.flowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
			this.pbAWSInfo = new System.Windows.Forms.PictureBox();
			this.rbKMS = new System.Windows.Forms.RadioButton();
			this.pbKMSInfo = new System.Windows.Forms.PictureBox();
			this.toolTip = new System.Windows.Forms.ToolTip(this.components);
			this.flowLayoutPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pbAWSInfo)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pbKMSInfo)).BeginInit();
			this.SuspendLayout();
			// 
			// cbSSE
			// 
			resources.ApplyResources(this.cbSSE, StringTable.CachedString324());
			this.flowLayoutPanel.SetFlowBreak(this.cbSSE, true);
			this.cbSSE.Name = StringTable.CachedString324();
			this.cbSSE.UseVisualStyleBackColor = true;
			this.cbSSE.CheckedChanged += new System.EventHandler(this.DoSetupState);
			// 
			// rbAWS
			// 
			resources.ApplyResources(this.rbAWS, StringTable.CachedString325());
			this.rbAWS.Name = StringTable.CachedString325();
			this.rbAWS.TabStop = true;
			this.rbAWS.UseVisualStyleBackColor = true;
			this.rbAWS.CheckedChanged += new System.EventHandler(this.rb_CheckedChanged);
			// 
			// txtKey
			// 
			resources.ApplyResources(this.txtKey, StringTable.CachedString326());
			this.txtKey.Name = StringTable.CachedString326();
			this.txtKey.TextChanged += new System.EventHandler(this.txtKey_TextChanged);
			// 
			// llKMS
			// 
			resources.ApplyResources(this.llKMS, StringTable.CachedString327());
			this.llKMS.Name = StringTable.CachedString327();
			this.llKMS.TabStop = true;
			this.llKMS.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llKMS_LinkClicked);
			// 
			// flowLayoutPanel
			// 
			this.flowLayoutPanel.Controls.Add(this.cbSSE);
			this.flowLayoutPanel.Controls.Add(this.rbAWS);
			this.flowLayoutPanel.Controls.Add(this.pbAWSInfo);
			this.flowLayoutPanel.Controls.Add(this.rbKMS);
			this.flowLayoutPanel.Controls.Add(this.pbKMSInfo);
			this.flowLayoutPanel.Controls.Add(this.llKMS);
			this.flowLayoutPanel.Controls.Add(this.txtKey);
			resources.ApplyResources(this.flowLayoutPanel, StringTable.CachedString134());
			this.flowLayoutPanel.Name = StringTable.CachedString134();
			// 
			// pbAWSInfo
			// 
			this.flowLayoutPanel.SetFlowBreak(this.pbAWSInfo, true);
			resources.ApplyResources(this.pbAWSInfo, StringTable.CachedString328());
			this.pbAWSInfo.Name = StringTable.CachedString328();
			this.pbAWSInfo.TabStop = false;
			this.toolTip.SetToolTip(this.pbAWSInfo, resources.GetString(StringTable.CachedString329()));
			// 
			// rbKMS
			// 
			resources.ApplyResources(this.rbKMS, StringTable.CachedString330());
			this.rbKMS.Name = StringTable.CachedString330();
			this.rbKMS.TabStop = true;
			this.rbKMS.UseVisualStyleBackColor = true;
			this.rbKMS.CheckedChanged += new System.EventHandler(this.rb_CheckedChanged);
			// 
			// pbKMSInfo
			// 
			this.flowLayoutPanel.SetFlowBreak(this.pbKMSInfo, true);
			resources.ApplyResources(this.pbKMSInfo, StringTable.CachedString331());
			this.pbKMSInfo.Name = StringTable.CachedString331();
			this.pbKMSInfo.TabStop = false;
			this.toolTip.SetToolTip(this.pbKMSInfo, resources.GetString(StringTable.CachedString332()));
			// 
			// SSEOptions
			// 
			resources.ApplyResources(this, StringTable.CachedString34());
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.flowLayoutPanel);
			this.Name = StringTable.CachedString333();
			this.Load += new System.EventHandler(this.SSEOptions_Load);
			this.flowLayoutPanel.ResumeLayout(false);
			this.flowLayoutPanel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pbAWSInfo)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pbKMSInfo)).EndInit();
			this.ResumeLayout(false);
		}
	}
}

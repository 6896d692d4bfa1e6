/*
 * Modal dialog that edits one Amazon-style account: name, access key, secret, auth type, SSL and
 * GovCloud. SetSettings loads a settings object, or defaults when given null, and switches between
 * add and edit mode. GetSettings builds a fresh settings object from the controls. Four virtual
 * members (cloud type, both descriptions and CreateSettings) let subclasses reuse the dialog for
 * other providers. Control events rerun CheckEnableOk, so OK is enabled only when a name and valid
 * credentials are present.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using TorbeRo.Base;
using TorbeRo.Client.Options;
using TorbeRo.Explorer.Console.Properties;
using TorbeRo.Shared.Controls;
using TextData;

namespace TorbeRo.Explorer.Console.Dialogs.EditForm
{
	/// <summary>
	/// Allows to pickup AmazomAuth settings
	/// </summary>
	public class GlacierEditForm : BaseEditForm
	{
		/// <summary>
		/// Localize needs the controls to exist, so it must follow InitializeComponent.
		/// </summary>
		public GlacierEditForm()
		{
			InitializeComponent();
			Localize();
		}

		private void Localize()
		{
			InitDialog();

			CheckEnableOk();
		}

		protected virtual CloudType GetCloudType()
		{
			return CloudType.Glacier;
		}

		protected virtual string GetEditDescription()
		{
			return Resources.strEditGlacierDescription;
		}

		protected virtual string GetAddDescription()
		{
			return Resources.strAddNewGlacierDescription;
		}
        
        /// <summary>
        /// The GovCloud box picks the concrete type; subclasses replace this choice entirely.
        /// </summary>
        protected virtual GlacierSettings CreateSettings()
        {
            if (useGovCloudCheckBox.Checked)
            {
                return  new AmazonGlacierGovCloudSettings();
            }

            return new AmazonGlacierSettings();
        }

		/// <summary>
		/// Each call creates a new object from the current control values. The name is trimmed, so
		/// "  prod " is stored as "prod".
		/// </summary>
		public override ISettings GetSettings()
		{
		    var amazonSettings = CreateSettings();
		    amazonSettings.AWSKey = credentials.AccessKey;
            amazonSettings.AWSSecret = credentials.SecretKey;
            amazonSettings.AuthType = credentials.AuthType;

			amazonSettings.Name = nameTextBox.Text.Trim();
			amazonSettings.UseSSL = useSslCheckBox.Checked;

			return amazonSettings;
		}

		public override void SetSettings(ISettings settingsBase)
		{
            if (settingsBase != null)
			{
                var settings = (GlacierSettings)settingsBase;
                nameTextBox.Text = settings.Name;
                credentials.AccessKey = settings.AWSKey;
                credentials.SecretKey = settings.AWSSecret;
                credentials.AuthType = settings.AuthType;
                useSslCheckBox.Checked = settings.UseSSL;
                // In edit mode the account type is fixed by the stored object, so the GovCloud box
                // only shows it and is locked.
                useGovCloudCheckBox.Checked = settings is AmazonGlacierGovCloudSettings;

                useGovCloudCheckBox.Enabled = false;
                // GovCloud accounts always use SSL, so SSL is forced on and locked for them.
                useSslCheckBox.Enabled = !useGovCloudCheckBox.Checked;
                if(useGovCloudCheckBox.Checked)
                    useSslCheckBox.Checked = true;

				Text = string.Format(Resources.strEditAccount, CloudImageCatalog.GetProviderEntries()[GetCloudType()].AccountName);
				SetDescription(GetEditDescription());
			    EditMode = true;
			}
			else
			{
				// Null means add mode: fields are cleared, long-term auth is selected, and SSL
				// starts on and editable.
				nameTextBox.Text = string.Empty;
				credentials.AccessKey = string.Empty;
				credentials.SecretKey = string.Empty;
				credentials.AuthType =  AmazonAuthTypes.LongTerm;
				useSslCheckBox.Enabled = true;
                useSslCheckBox.Checked = true;

                useGovCloudCheckBox.Enabled = true;
                useGovCloudCheckBox.Checked = false;

				Text = string.Format(Resources.strAddNewAccount, CloudImageCatalog.GetProviderEntries()[GetCloudType()].AccountName);
				SetDescription(GetAddDescription());
			    EditMode = false;
			}
		}

		#region Private controls and handlers

		/// <summary>
		/// Testing needs only valid credentials. OK also needs a non-empty name, checked before
		/// trimming.
		/// </summary>
		private void CheckEnableOk()
		{
			btnTest.Enabled = credentials.HasValidCredentials();
			var enableLabel = !String.IsNullOrEmpty(this.nameTextBox.Text) && credentials.HasValidCredentials();
			OkButtonEnabled = enableLabel;
		}

		private void NameTextBox_TextChanged(object sender, EventArgs e)
		{
			CheckEnableOk();
		}

		private void LinkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			BrowserLauncher.Open(StringTable.CachedString370());
		}

		/// <summary>
		/// Checking GovCloud forces SSL on and locks it. Unchecking unlocks SSL but leaves it
		/// checked.
		/// </summary>
		private void CheckBox_GovCloud_CheckedChanged(object sender, EventArgs e)
		{
			useSslCheckBox.Enabled = !useGovCloudCheckBox.Checked;
			if (useGovCloudCheckBox.Checked)
				useSslCheckBox.Checked = true;
		}

		private void AwsS3CredentialsFieldChanged(object sender, EventArgs e)
		{
			CheckEnableOk();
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

		private void InitializeComponent()
		{
			var resources = new ComponentResourceManager(typeof(GlacierEditForm));
			this.useSslCheckBox = new System.Windows.Forms.CheckBox();
			this.detailsPanel = new System.Windows.Forms.Panel();
			this.linksPanel = new System.Windows.Forms.FlowLayoutPanel();
			this.infoLabel1 = new System.Windows.Forms.Label();
			this.infoLabel2 = new System.Windows.Forms.Label();
			this.infoLabel3 = new System.Windows.Forms.Label();
			this.helpLinkLabel = new System.Windows.Forms.LinkLabel();
			this.nameTextBox = new System.Windows.Forms.TextBox();
			this.nameLabel = new System.Windows.Forms.Label();
			this.useGovCloudCheckBox = new System.Windows.Forms.CheckBox();
			this.credentials = new AmazonS3Credentials();
			this.detailsPanel.SuspendLayout();
			this.linksPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// logoPictureBox
			// 
			resources.ApplyResources(this.pictureLogo, StringTable.CachedString167());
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
			// useSslCheckBox
			// 
			resources.ApplyResources(this.useSslCheckBox, StringTable.CachedString215());
			this.useSslCheckBox.Name = StringTable.CachedString215();
			this.useSslCheckBox.UseVisualStyleBackColor = true;
			// 
			// detailsPanel
			// 
			resources.ApplyResources(this.detailsPanel, StringTable.CachedString240());
			this.detailsPanel.BackColor = System.Drawing.Color.FromArgb(234, 255, 204);
			this.detailsPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.detailsPanel.Controls.Add(this.linksPanel);
			this.detailsPanel.Name = StringTable.CachedString240();
			// 
			// linksPanel
			// 
			this.linksPanel.Controls.Add(this.infoLabel1);
			this.linksPanel.Controls.Add(this.infoLabel2);
			this.linksPanel.Controls.Add(this.infoLabel3);
			this.linksPanel.Controls.Add(this.helpLinkLabel);
			resources.ApplyResources(this.linksPanel, StringTable.CachedString134());
			this.linksPanel.Name = StringTable.CachedString134();
			// 
			// infoLabel1
			// 
			resources.ApplyResources(this.infoLabel1, StringTable.CachedString243());
			this.infoLabel1.Name = StringTable.CachedString243();
			// 
			// infoLabel2
			// 
			resources.ApplyResources(this.infoLabel2, StringTable.CachedString242());
			this.infoLabel2.Name = StringTable.CachedString242();
			// 
			// infoLabel3
			// 
			resources.ApplyResources(this.infoLabel3, StringTable.CachedString365());
			this.linksPanel.SetFlowBreak(this.infoLabel3, true);
			this.infoLabel3.Name = StringTable.CachedString365();
			// 
			// helpLinkLabel
			// 
			resources.ApplyResources(this.helpLinkLabel, StringTable.CachedString241());
			this.helpLinkLabel.Name = StringTable.CachedString241();
			this.helpLinkLabel.TabStop = true;
			this.helpLinkLabel.UseCompatibleTextRendering = true;
			this.helpLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LinkLabel1_LinkClicked);
			// 
			// nameTextBox
			// 
			resources.ApplyResources(this.nameTextBox, StringTable.CachedString177());
			this.nameTextBox.Name = StringTable.CachedString177();
			this.nameTextBox.TextChanged += new System.EventHandler(this.NameTextBox_TextChanged);
			// 
			// nameLabel
			// 
			resources.ApplyResources(this.nameLabel, StringTable.CachedString210());
			this.nameLabel.Name = StringTable.CachedString210();
			// 
			// useGovCloudCheckBox
			// 
			resources.ApplyResources(this.useGovCloudCheckBox, StringTable.CachedString371());
			this.useGovCloudCheckBox.Name = StringTable.CachedString371();
			this.useGovCloudCheckBox.UseVisualStyleBackColor = true;
			this.useGovCloudCheckBox.CheckedChanged += new System.EventHandler(this.CheckBox_GovCloud_CheckedChanged);
			// 
			// credentials
			// 
			resources.ApplyResources(this.credentials, StringTable.CachedString372());
			this.credentials.Name = StringTable.CachedString372();
			this.credentials.SetFieldsLeft(104);
			this.credentials.AddChangedHandler(new EventHandler<EventArgs>(this.AwsS3CredentialsFieldChanged));
			// 
			// GlacierEditForm
			// 
			resources.ApplyResources(this, StringTable.CachedString34());
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.credentials);
			this.Controls.Add(this.useGovCloudCheckBox);
			this.Controls.Add(this.useSslCheckBox);
			this.Controls.Add(this.detailsPanel);
			this.Controls.Add(this.nameTextBox);
			this.Controls.Add(this.nameLabel);
			this.Name = StringTable.CachedString373();
			this.Controls.SetChildIndex(this.pictureLogo, 0);
			this.Controls.SetChildIndex(this.titleLabel, 0);
			this.Controls.SetChildIndex(this.lblDescription, 0);
			this.Controls.SetChildIndex(this.nameLabel, 0);
			this.Controls.SetChildIndex(this.nameTextBox, 0);
			this.Controls.SetChildIndex(this.detailsPanel, 0);
			this.Controls.SetChildIndex(this.useSslCheckBox, 0);
			this.Controls.SetChildIndex(this.useGovCloudCheckBox, 0);
			this.Controls.SetChildIndex(this.credentials, 0);
			this.detailsPanel.ResumeLayout(false);
			this.linksPanel.ResumeLayout(false);
			this.linksPanel.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private IContainer components;
		protected Panel detailsPanel;
		private TextBox nameTextBox;
		private Label nameLabel;
		private Label infoLabel1;
		private Label infoLabel2;
		private Label infoLabel3;
		private LinkLabel helpLinkLabel;
		protected CheckBox useGovCloudCheckBox;
		protected CheckBox useSslCheckBox;
		protected FlowLayoutPanel linksPanel;
		/// <summary>
		/// Protected so subclasses can hide, move or restyle these controls.
		/// </summary>
		protected AmazonS3Credentials credentials;
	}
}

/*
 * A WinForms control for entering S3 credentials, either as an access key and secret key pair or
 * as instance-profile authentication with no keys. The radio buttons decide which inputs are
 * enabled. Every radio or text change raises a private event, which callers join through
 * AddChangedHandler. AuthType, AccessKey and SecretKey read and write the child controls directly,
 * and HasValidCredentials judges the current selection.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Diagnostics;

using TorbeRo.Client.Options;
using TextData;

namespace TorbeRo.Shared.Controls
{
	public partial class AmazonS3Credentials : UserControl
	{
		private event EventHandler<EventArgs> AmazonCredentialsChanged;

		public AmazonS3Credentials()
		{
			InitializeComponent();
			// Runs once so the enabled state matches the designer default of access keys checked.
			// It also raises the changed event, though no handler can be attached yet.
			checkedChanged(this, EventArgs.Empty);
		}

		public void AddChangedHandler(EventHandler<EventArgs> handler)
		{
			AmazonCredentialsChanged += handler;
		}

		public void RemoveChangedHandler(EventHandler<EventArgs> handler)
		{
			AmazonCredentialsChanged -= handler;
		}

		protected void OnChanged()
		{
			if (AmazonCredentialsChanged != null)
				AmazonCredentialsChanged(this, EventArgs.Empty);
		}

        [Localizable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
		public string SecretKey
		{
			// Reads back trimmed text, but the setter stores the value as given, so " abc " is
			// written as is and read as "abc".
			get
			{
				return secretKeyTextBox.Text.Trim();
			}
			set
			{
				secretKeyTextBox.Text = value;
			}
		}

        [Localizable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
		public string AccessKey
		{
			get
			{
				// Trimmed like SecretKey, so surrounding spaces a user types never reach callers.
				return accessKeyTextBox.Text.Trim();
			}
			set
			{
                accessKeyTextBox.Text = value;
			}
		}

        [Localizable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
		public AmazonAuthTypes AuthType
		{
			get
			{
				if (accessKeysRadioButton.Checked) return AmazonAuthTypes.PERMANENT_CREDENTIALS; else return AmazonAuthTypes.INSTANCE_PROFILE_CREDENTIALS;
			}
			set
			{
				// Checking either button fires checkedChanged, so one assignment can raise the
				// changed event twice. For a value other than the two known types, both buttons
				// end up unchecked and the getter then reports INSTANCE_PROFILE_CREDENTIALS.
				instanceProfileRadioButton.Checked = value == AmazonAuthTypes.INSTANCE_PROFILE_CREDENTIALS;
				accessKeysRadioButton.Checked = value == AmazonAuthTypes.PERMANENT_CREDENTIALS;
			}
		}

        public int GetAccessKeyLeft()
        {
            return accessKeyTextBox.Left;
        }

        /// <summary>
        /// Aligns both text boxes to one left edge, then reuses OnResize to stretch them to the
        /// control's right edge.
        /// </summary>
        public void SetFieldsLeft(int value)
        {
            secretKeyTextBox.Left = value;
            accessKeyTextBox.Left = value;
            OnResize(EventArgs.Empty);
        }

        /// <summary>
        /// Instance profile counts as valid with no keys. Otherwise both trimmed keys must be
        /// non-empty, so an access key of "  " fails.
        /// </summary>
        public bool HasValidCredentials()
		{
            if (!accessKeysRadioButton.Checked) // instance profile credentials authentication type
                return true; // instance profile is valid, no additional credentials necessary
            return !String.IsNullOrEmpty(secretKeyTextBox.Text.Trim()) && !String.IsNullOrEmpty(accessKeyTextBox.Text.Trim());
		}

		private void callAmazon(object sender, LinkLabelLinkClickedEventArgs e)
		{
			try
			{
				// A failure to open the link target is logged when a logger exists and otherwise
				// swallowed, so the click never throws.
				Process.Start(StringTable.CachedString280());
			}
			catch (Exception ex)
			{
				if (AccountFilterSettings.GetLogger() != null)
					AccountFilterSettings.GetLogger().Error(StringTable.CachedString281(), ex);
			}
		}

		private void checkedChanged(object sender, EventArgs e)
		{
			bool enableCredentials = accessKeysRadioButton.Checked;
			secretKeyTextBox.Enabled = enableCredentials;
		    accessKeyTextBox.Enabled = enableCredentials;
		    label2.Enabled = enableCredentials;
		    label1.Enabled = enableCredentials;
			// The link label is enabled only in instance-profile mode, the inverse of the key
			// fields.
			label3.Enabled = !enableCredentials;
            OnChanged();
		}

        private void accessKeyTextBox_TextChanged(object sender, EventArgs e)
        { OnChanged(); }

        private void secretKeyTextBox_TextChanged(object sender, EventArgs e)
        { OnChanged(); }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // Skipped in the designer so stored sizes are kept. At run time each width is Width
            // minus Left, for example 338 - 108 = 230.
            if (DesignMode) return;
            secretKeyTextBox.Width = Width - secretKeyTextBox.Left;
            accessKeyTextBox.Width = Width - accessKeyTextBox.Left;
        }

        public void FocusSecretKey()
        { secretKeyTextBox.Select(); }

        public void FocusAccessKey()
        { accessKeyTextBox.Select(); }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}

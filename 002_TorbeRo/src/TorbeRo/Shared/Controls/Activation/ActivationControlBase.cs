/*
 * Provides a WinForms base control for license activation pages: an email box docked at the top,
 * report-issue and proxy-settings links docked at the bottom, and events that a hosting dialog
 * subscribes to. Shared services come from the static Logger, LicenseActivation and
 * LicenseSettings properties. These must be assigned before controls are created, because the
 * constructor reads LicenseActivation to prefill the email. Derived controls set BaseName to load
 * localized strings, call IsEmailOK before working, and report progress through
 * OnOperationStarted, OnOperationStopped and OnOperationCompleted. Typing in the email box reaches
 * Changed through OnChanged unless m_skipOnChanged is set.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Resources;
using System.Threading;
using System.Windows.Forms;

using log4net;


namespace TorbeRo.Shared.Controls.Activation
{
	/// <summary>
	/// Base class for UserControls with Activation(License).
	/// </summary>
	[Obfuscation(Exclude = true, ApplyToMembers = true)]
	public class ActivationControlBase : UserControl
	{
		#region Fields

		/// <summary>
		/// Resource base name stored by BaseName; ShowOfflineActivationDialog rewrites it to locate
		/// the offline dialog's resources.
		/// </summary>
		protected string m_baseName;
		/// <summary>
		/// Created by the BaseName setter and null until then, so IsEmailOK needs BaseName assigned
		/// first.
		/// </summary>
		protected ResourceManager m_resourceManager;

		/// <summary>
		/// Backing delegates for the explicitly implemented link events; the link click handlers
		/// forward to them.
		/// </summary>
		private LinkLabelLinkClickedEventHandler reportIssueLinkClicked;
		private LinkLabelLinkClickedEventHandler proxySettingsLinkClicked;

		/// <summary>
		/// Stored only so it can be passed on to the offline activation dialog.
		/// </summary>
		private List<string> m_availableEditions;

		/// <summary>
		/// Suppresses the Changed event while the control is being initialized.
		/// </summary>
		protected bool m_skipOnChanged = false;

		#endregion

		#region Low level

		private IContainer components;

		private LinkLabel lnkReportIssue;
		private LinkLabel lnkProxy;

		protected Panel panelEmail;
		protected Panel panelLinks;
		protected TextBox txtEmail;
		protected Label lblEmail;

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Localizable(false), Browsable(false)]
		protected string Email
		{
			get { return this.txtEmail.Text.Trim(); }
			set { this.txtEmail.Text = value ?? string.Empty; }
		}

		#endregion

		#region Events

		/// <summary>
		/// Fires if the report issue link has been clicked.
		/// </summary>
		public event LinkLabelLinkClickedEventHandler ReportIssueLinkClicked
		{
			// Combine with a null field yields just the new handler; removing the last handler
			// returns the field to null, which the click handlers test.
			add { reportIssueLinkClicked = (LinkLabelLinkClickedEventHandler)Delegate.Combine(reportIssueLinkClicked, value); }
			remove { reportIssueLinkClicked = (LinkLabelLinkClickedEventHandler)Delegate.Remove(reportIssueLinkClicked, value); }
		}

		public event LinkLabelLinkClickedEventHandler ProxySettingsLinkClicked
		{
			add { proxySettingsLinkClicked = (LinkLabelLinkClickedEventHandler)Delegate.Combine(proxySettingsLinkClicked, value); }
			remove { proxySettingsLinkClicked = (LinkLabelLinkClickedEventHandler)Delegate.Remove(proxySettingsLinkClicked, value); }
		}

		/// <summary>
		/// Fires if control has been changed by user.
		/// </summary>
		public event EventHandler Changed;

		public event EventHandler OperationStarted;
		public event EventHandler OperationStopped;
		public event EventHandler OperationCompleted;

		#endregion

		#region Global Properties

		/// <summary>
		/// Shared by all instances; IsEmailOK and ShowOfflineActivationDialog use it directly, so
		/// it must be set before they run.
		/// </summary>
		public static AppInfo Logger { get; set; }

		/// <summary>
		/// Read once in the constructor to prefill the email and handed to the offline dialog;
		/// constructing a control while it is null leaves the email empty.
		/// </summary>
		public static LicenseManager LicenseActivation { get; set; }

		public static LicenseBase LicenseSettings { get; set; }

		#endregion

		#region Control Properties

		/// <summary>
		/// Setting the name also builds a ResourceManager over the assembly containing this class,
		/// so the named resources must live there.
		/// </summary>
		public String BaseName
		{
			protected get { return m_baseName; }
			set
			{
				m_baseName = value;
				m_resourceManager = new ResourceManager(value, Assembly.GetExecutingAssembly());
			}
		}

		public virtual bool IsValid
		{
			get { return true; }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Localizable(false), Browsable(false)]
		public virtual List<string> AvailableEditions
		{
			set { m_availableEditions = value; }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false), Localizable(false)]
		public virtual ProductEditionInfo ProductEdition { get; set; }

		#endregion

		#region Control Visibility Properties

		public bool ShowReportIssue
		{
			get { return lnkReportIssue.Visible; }
			set { lnkReportIssue.Visible = value; }
		}

		#endregion

		/// <summary>
		/// Wraps an edition for combo boxes: DisplayName supplies the shown text and Match compares
		/// editions by platform.
		/// </summary>
		[Obfuscation(Exclude = true, ApplyToMembers = true)]
		public class ComboBoxEditionItem
		{
			public ProductEditionInfo ProductEdition { get; set; }

			public string DisplayName
			{
				get { return ProductEdition.GetName(); }
			}

			public ComboBoxEditionItem(ProductEditionInfo edition)
			{
				ProductEdition = edition;
			}

			/// <summary>
			/// Two items match when both have an edition and their GetPlatform values are equal
			/// ignoring case, e.g. "Win" and "WIN"; a missing edition on either side never matches,
			/// even when both are missing.
			/// </summary>
			public bool Match(ComboBoxEditionItem comboBoxItem)
			{
				if (this.ProductEdition == null)
					return false;

				if (comboBoxItem.ProductEdition == null)
					return false;

				return (string.Compare(this.ProductEdition.GetPlatform(), comboBoxItem.ProductEdition.GetPlatform(), StringComparison.OrdinalIgnoreCase) == 0);
			}
		}

		#region Constructors & Destructors

		/// <summary>
		/// Initializes a new instance of the <see cref="ActivationControlBase"/> class.
		/// </summary>
		public ActivationControlBase()
		{
			this.InitializeComponent();
			// The flag is raised around the prefill so the TextChanged it triggers does not fire
			// Changed during construction.
			m_skipOnChanged = true;
			if(LicenseActivation != null)
			{
				Email = LicenseActivation.GetLicenseEmail();
			}
			m_skipOnChanged = false;
		}

		#endregion

		#region Virtual methods

		/// <summary>
		/// Gets the button name.
		/// </summary>
		/// <returns></returns>
		public virtual string GetButtonName()
		{
			return string.Empty;
		}

		/// <summary>
		/// Gets the name of the dialog.
		/// </summary>
		/// <returns></returns>
		public virtual string GetDialogName()
		{
			return string.Empty;
		}

		/// <summary>
		/// Re-call to control when it selected.
		/// </summary>
		public virtual void Selected()
		{
		}

		/// <summary>
		/// Start Operation (For Example: Activation, Check for updates).
		/// </summary>
		public virtual void DoOperation()
		{
		}

		#endregion

		#region Methods

		/// <summary>
		/// Determines whether email is filled and has a valid format.
		/// </summary>
		/// <returns></returns>
		protected bool IsEmailOK()
		{
			// Emptiness is tested on the trimmed text, so whitespace-only input counts as empty.
			// Each failure logs, shows a warning titled with GetDialogName, focuses the email box
			// and returns false; the empty test comes first so a blank box gets the "not
			// specified" message rather than the format one.
			if (String.IsNullOrEmpty(Email))
			{
				Logger.Error("EnterLicense: Email is empty");
				// The localized message is looked up for the current UI culture and formatted with
				// the product name as its argument.
				MessageBox.Show(this, string.Format(m_resourceManager.GetString("strEmailIsNotSpecified", Thread.CurrentThread.CurrentUICulture), LicenseActivation.GetProductName()), GetDialogName(), MessageBoxButtons.OK,
								MessageBoxIcon.Warning);
				txtEmail.Focus();
				return false;
			}
			if (!LicenseHelper.IsEmailValid(Email))
			{
				Logger.Error("EnterLicense: Email address has invalid format");
				MessageBox.Show(this, string.Format(m_resourceManager.GetString("strEmailHasInvalidFormat", Thread.CurrentThread.CurrentUICulture), LicenseActivation.GetProductName()), GetDialogName(), MessageBoxButtons.OK, MessageBoxIcon.Warning);
				txtEmail.Focus();
				return false;
			}

			return true;
		}

		/// <summary>
		/// Fires if control has been changed by user.
		/// </summary>
		protected virtual void OnChanged()
		{
			// Set while the control fills itself in, so programmatic changes are not reported as
			// user edits.
			if (m_skipOnChanged)
			{
				return;
			}

			if (Changed == null)
				return;

			Changed(this, EventArgs.Empty);
		}

		/// <summary>
		/// Fires if control started operation.
		/// </summary>
		protected void OnOperationStarted()
		{
			if (OperationStarted == null)
				return;

			OperationStarted(this, EventArgs.Empty);
		}

		/// <summary>
		/// Fires if control has stopped operation.
		/// </summary>
		protected void OnOperationStopped()
		{
			if (OperationStopped == null)
				return;

			OperationStopped(this, EventArgs.Empty);
		}

		/// <summary>
		/// Fires if control finished operation.
		/// </summary>
		protected void OnOperationCompleted()
		{
			if (OperationCompleted == null)
				return;

			OperationCompleted(this, EventArgs.Empty);
		}

		/// <summary>
		/// Email and license key are handed over only when non-empty; otherwise the dialog keeps
		/// its own values.
		/// </summary>
		protected void ShowOfflineActivationDialog(string licenseKey = null, ProductEditionInfo edition = null)
		{
			// The dialog reads its services from static properties, so they are copied before it
			// is created.
			Dialogs.OfflineActivation.Logger = Logger;
			Dialogs.OfflineActivation.LicenseActivation = LicenseActivation;
			var wnd = new Dialogs.OfflineActivation();
			// Derives the dialog's resource name from this control's, e.g.
			// "App.Controls.Activation.ActivationResources" becomes
			// "App.Dialogs.OfflineActivationResources"; a name without that suffix passes through
			// unchanged.
			wnd.BaseName = BaseName.Replace(".Controls.Activation.ActivationResources",
			                                ".Dialogs.OfflineActivationResources");
			wnd.AvailableEditions = m_availableEditions;
			wnd.ProductEdition = edition;
			if (!string.IsNullOrEmpty(Email))
			{
				wnd.Email = Email;
			}
			if (!string.IsNullOrEmpty(licenseKey))
			{
				wnd.LicenseKey = licenseKey;
			}
			// FindForm needs the control to be hosted on a form.
			wnd.Icon = FindForm().Icon;
			var offlineActivationResult = wnd.ShowDialog(this);
			// Only a Yes result counts as a finished activation; any other result raises nothing.
			if (offlineActivationResult == DialogResult.Yes)
			{
				OnOperationCompleted();
			}
		}

		#endregion

		#region Private Form events

		/// <summary>
		/// Handles LinkClicked event of the lnkReportIssue control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.Windows.Forms.LinkLabelLinkClickedEventArgs"/> instance containing the event data.</param>
		private void lnkReportIssue_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			// Forwards the original sender, which is the LinkLabel rather than this control.
			if(reportIssueLinkClicked == null)
				return;

			reportIssueLinkClicked(sender, e);
		}

		private void lnkProxy_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			if(proxySettingsLinkClicked == null)
				return;

			proxySettingsLinkClicked(sender, e);
		}
		#endregion

		#region text Box events

		/// <summary>
		/// Wired to the email box in InitializeComponent; being protected, derived controls can
		/// attach their own text boxes to it as well.
		/// </summary>
		protected void textBox_TextChanged(object sender, EventArgs e)
		{
			this.OnChanged();
		}

		#endregion

		#region Low level Methods

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
		/// Links panel docks to the bottom with the report link on the left and the proxy link
		/// filling the rest; email panel docks to the top with a fixed-width label and the box,
		/// limited to 128 characters, filling the remainder.
		/// </summary>
		private void InitializeComponent()
		{
			this.panelLinks = new System.Windows.Forms.Panel();
			this.lnkProxy = new System.Windows.Forms.LinkLabel();
			this.lnkReportIssue = new System.Windows.Forms.LinkLabel();
			this.panelEmail = new System.Windows.Forms.Panel();
			this.txtEmail = new System.Windows.Forms.TextBox();
			this.lblEmail = new System.Windows.Forms.Label();
			this.panelLinks.SuspendLayout();
			this.panelEmail.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelLinks
			// 
			this.panelLinks.Controls.Add(this.lnkProxy);
			this.panelLinks.Controls.Add(this.lnkReportIssue);
			this.panelLinks.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panelLinks.Location = new System.Drawing.Point(0, 355);
			this.panelLinks.Name = "panelLinks";
			this.panelLinks.Size = new System.Drawing.Size(608, 22);
			this.panelLinks.TabIndex = 5;
			// 
			// lnkProxy
			// 
			this.lnkProxy.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lnkProxy.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lnkProxy.Location = new System.Drawing.Point(289, 0);
			this.lnkProxy.Margin = new System.Windows.Forms.Padding(0);
			this.lnkProxy.Name = "lnkProxy";
			this.lnkProxy.Size = new System.Drawing.Size(319, 22);
			this.lnkProxy.TabIndex = 1;
			this.lnkProxy.TabStop = true;
			this.lnkProxy.Text = "Proxy Settings";
			this.lnkProxy.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.lnkProxy.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkProxy_LinkClicked);
			// 
			// lnkReportIssue
			// 
			this.lnkReportIssue.Dock = System.Windows.Forms.DockStyle.Left;
			this.lnkReportIssue.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lnkReportIssue.Location = new System.Drawing.Point(0, 0);
			this.lnkReportIssue.Name = "lnkReportIssue";
			this.lnkReportIssue.Size = new System.Drawing.Size(289, 22);
			this.lnkReportIssue.TabIndex = 0;
			this.lnkReportIssue.TabStop = true;
			this.lnkReportIssue.Text = "Report issue";
			this.lnkReportIssue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lnkReportIssue.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkReportIssue_LinkClicked);
			// 
			// panelEmail
			// 
			this.panelEmail.Controls.Add(this.txtEmail);
			this.panelEmail.Controls.Add(this.lblEmail);
			this.panelEmail.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelEmail.Location = new System.Drawing.Point(0, 0);
			this.panelEmail.Name = "panelEmail";
			this.panelEmail.Size = new System.Drawing.Size(608, 20);
			this.panelEmail.TabIndex = 6;
			// 
			// txtEmail
			// 
			this.txtEmail.Dock = System.Windows.Forms.DockStyle.Fill;
			this.txtEmail.Location = new System.Drawing.Point(97, 0);
			this.txtEmail.Margin = new System.Windows.Forms.Padding(0);
			this.txtEmail.MaxLength = 128;
			this.txtEmail.Name = "txtEmail";
			this.txtEmail.Size = new System.Drawing.Size(511, 20);
			this.txtEmail.TabIndex = 1;
			this.txtEmail.TextChanged += new System.EventHandler(this.textBox_TextChanged);
			// 
			// lblEmail
			// 
			this.lblEmail.Dock = System.Windows.Forms.DockStyle.Left;
			this.lblEmail.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblEmail.Location = new System.Drawing.Point(0, 0);
			this.lblEmail.Margin = new System.Windows.Forms.Padding(0);
			this.lblEmail.Name = "lblEmail";
			this.lblEmail.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
			this.lblEmail.Size = new System.Drawing.Size(97, 20);
			this.lblEmail.TabIndex = 0;
			this.lblEmail.Text = "&Email:";
			// 
			// ActivationControlBase
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.panelEmail);
			this.Controls.Add(this.panelLinks);
			this.Name = "ActivationControlBase";
			this.Size = new System.Drawing.Size(608, 377);
			this.panelLinks.ResumeLayout(false);
			this.panelEmail.ResumeLayout(false);
			this.panelEmail.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion

		#endregion
	}
}

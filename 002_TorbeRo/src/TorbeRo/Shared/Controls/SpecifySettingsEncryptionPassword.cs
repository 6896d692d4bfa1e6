/*
 * Wraps a PasswordControl so a host can treat it as an IValidatingPanel. The panel is valid once a
 * password is entered and its confirmation matches. Each PasswordChanged from the inner control is
 * forwarded as ValidStatementChanged, so the host re-reads ValidStatement, which calls CanProceed.
 * GetPasswordControl hands out the inner control for reading the entered password.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using TorbeRo.Shared;
using TextData;

namespace TorbeRo.Shared.Controls
{
	public class SpecifySettingsEncryptionPassword : UserControl, IValidatingPanel
	{
		private event EventHandler OnValidStatementChanged;

		private IContainer components;
		private PasswordControl passwdControl;
		private Label lblDescription;

		public SpecifySettingsEncryptionPassword()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Returns the field itself, so callers act on the live control shown in this panel.
		/// </summary>
		public PasswordControl GetPasswordControl()
		{
			return passwdControl;
		}

		#region IValidatingPanel Members

		/// <summary>
		/// Valid once a password is typed and its confirmation matches it.
		/// </summary>
		public bool CanProceed()
		{
			// An empty password short-circuits before the match check runs.
			return !String.IsNullOrEmpty(passwdControl.GetPassword()) && passwdControl.PasswordsMatch();
		}

		#endregion

		/// <summary>
		/// Registered through AddPasswordChanged in InitializeComponent; it forwards every change
		/// without re-checking validity.
		/// </summary>
		private void passwdControl_PasswordChanged(object sender, EventArgs e)
		{
			if (OnValidStatementChanged != null)
			{
				OnValidStatementChanged(this, EventArgs.Empty);
			}
		}

		#region IValidatingPanel Members


		public void AddChangedHandler(EventHandler handler)
		{
			OnValidStatementChanged += handler;
		}

		public void RemoveChangedHandler(EventHandler handler)
		{
			OnValidStatementChanged -= handler;
		}

		bool IValidatingPanel.ValidStatement
		{
			get { return CanProceed(); }
		}

		event EventHandler IValidatingPanel.ValidStatementChanged
		{
			add { AddChangedHandler(value); }
			remove { RemoveChangedHandler(value); }
		}

		#endregion

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.passwdControl = new PasswordControl();
			this.lblDescription = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// passwdControl
			// 
			this.passwdControl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.passwdControl.SetConfirmLabelText(StringTable.CachedString129());
			this.passwdControl.Location = new System.Drawing.Point(44, 43);
			this.passwdControl.Name = StringTable.CachedString130();
			this.passwdControl.SetPasswordLabelText(StringTable.CachedString131());
			this.passwdControl.Size = new System.Drawing.Size(415, 50);
			this.passwdControl.TabIndex = 10;
			this.passwdControl.SetFieldLeft(120);
			this.passwdControl.AddPasswordChanged(new System.EventHandler(this.passwdControl_PasswordChanged));
			// 
			// lblDescription
			// 
			this.lblDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.lblDescription.Location = new System.Drawing.Point(4, 4);
			this.lblDescription.Name = StringTable.CachedString121();
			this.lblDescription.Size = new System.Drawing.Size(455, 27);
			this.lblDescription.TabIndex = 11;
			this.lblDescription.Text = StringTable.CachedString128();
			// 
			// SpecifySettingsEncryptionPassword
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.lblDescription);
			this.Controls.Add(this.passwdControl);
			this.Name = StringTable.CachedString322();
			this.Size = new System.Drawing.Size(462, 93);
			this.ResumeLayout(false);
		}
	}
}

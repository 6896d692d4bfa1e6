/*
 * A WinForms panel that takes an e-mail address, registers it through AccountService and then asks
 * its host to switch to the sign-in pane. The register button is enabled only while the trimmed
 * address is non-empty. Every edit of the box re-evaluates that rule and raises
 * ValidStatementChanged, which IValidatingPanel exposes together with HasAccountName. Clicking
 * register checks the address format, runs the registration under CancelableWaitForm, confirms
 * success and raises OnShowSignIn with the address. Any exception along that path is logged and
 * shown through ErrorForm.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using TorbeRo.Shared.Dialogs;
using TextData;

namespace TorbeRo.Shared.Controls
{
	public class RegisterMIVEVOAccount: UserControl, IValidatingPanel
	{
		/// <summary>
		/// Raised with the registered address after a successful registration, and with an empty
		/// string from the sign-in link.
		/// </summary>
		private event EventHandler<AccountEventArgs> OnShowSignIn;
		private event EventHandler OnValidStatementChanged;

		private IContainer components;
		private Label lblEmail;
		private TextBox txtEmail;
		private Label lblTitle;
		private Label lblDescription;
		private Button btRegister;
		private LinkLabel linkSignIn;

		/// <summary>
		/// Subscribe to the show sign in pane event
		/// </summary>
		public void AddCreatedHandler(EventHandler<AccountEventArgs> handler)
		{
			OnShowSignIn += handler;
		}

		/// <summary>
		/// Unsubscribe from the show sign in pane event
		/// </summary>
		public void RemoveCreatedHandler(EventHandler<AccountEventArgs> handler)
		{
			OnShowSignIn -= handler;
		}


		/// <summary>
		/// Subscribe to the OnValidStatementChanged event
		/// </summary>
		public void AddChangedHandler(EventHandler handler)
		{
			OnValidStatementChanged += handler;
		}

		/// <summary>
		/// Unsubscribe from the OnValidStatementChanged event
		/// </summary>
		public void RemoveChangedHandler(EventHandler handler)
		{
			OnValidStatementChanged -= handler;
		}

		public RegisterMIVEVOAccount()
		{
			InitializeComponent();
		}


		/// <summary>
		/// Gets the e-mail adress
		/// </summary>
		public string GetAccountName()
		{
			return txtEmail.Text.Trim();
		}

		/// <summary>
		/// Sets the e-mail adress
		/// </summary>
		public void SetAccountName(string value)
		{
			txtEmail.Text = value;
		}


		/// <summary>
		/// Updates the state of the register button
		/// </summary>
		public new void Refresh()
		{
			// Declared with new, so it hides Control.Refresh: a call made through a Control or
			// UserControl reference runs the base method, not this one.
			DoSetupButtonState();
		}


		private void DoSetupButtonState()
		{
			btRegister.Enabled = HasAccountName();
		}

		private void btRegister_Click(object sender, EventArgs e)
		{
			try
			{
				if (!LicenseHelper.IsEmailValid(GetAccountName()))
				{
					MessageBox.Show(
							String.Format(UiResources.A().L(), GetAccountName()),
							FindForm().Text, 
							MessageBoxButtons.OK, 
							MessageBoxIcon.Error);
					return;
				}
				// The lambda reads the text box when the wait form runs it, not when it is
				// created.
				Action act = () => AccountService.GetInstance().Register(GetAccountName());
				// When ProcessAction returns false, no confirmation is shown and OnShowSignIn is
				// not raised.
				if (!CancelableWaitForm.ProcessAction(this, act))
					return;

				MessageBox.Show(
						String.Format(UiResources.A().l(), GetAccountName()), 
						Text, 
						MessageBoxButtons.OK, 
						MessageBoxIcon.Information);

				// fire event
				FireShowSignIn(GetAccountName());
			}
			catch (Exception ex)
			{
				// Exceptions thrown by OnShowSignIn handlers also land here, because
				// FireShowSignIn runs inside the try.
				AccountFilterSettings.GetLogger().Error(ex);
				ErrorForm.ShowError(this, ex.Message, ex);
			}			
		}

		private void txtEmail_TextChanged(object sender, EventArgs e)
		{
			DoSetupButtonState();
			btRegister.Enabled = txtEmail.Text.Trim().Length > 0;
			// Raised after the button state is set, so a handler that reads ValidStatement gets
			// the same answer that enabled the button.
			if (OnValidStatementChanged != null)
				OnValidStatementChanged(this, EventArgs.Empty);
		}

		private void FireShowSignIn(string email)
		{
			if (OnShowSignIn != null)
				OnShowSignIn(this, new AccountEventArgs(email));
		}

		private void linkSignIn_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			FireShowSignIn(string.Empty);
		}

		#region IValidatingPanel Members

		/// <summary>
		/// Gets a value indicating whether the control's contents is valid
		/// </summary>
		public bool HasAccountName()
		{
			// Whitespace-only text counts as empty because GetAccountName trims it first.
			return !string.IsNullOrEmpty(GetAccountName());
		}

		bool IValidatingPanel.ValidStatement
		{
			get { return HasAccountName(); }
		}

		event EventHandler IValidatingPanel.ValidStatementChanged
		{
			add { AddChangedHandler(value); }
			remove { RemoveChangedHandler(value); }
		}

		#endregion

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
			this.lblEmail = new System.Windows.Forms.Label();
			this.txtEmail = new System.Windows.Forms.TextBox();
			this.lblTitle = new System.Windows.Forms.Label();
			this.lblDescription = new System.Windows.Forms.Label();
			this.btRegister = new System.Windows.Forms.Button();
			this.linkSignIn = new System.Windows.Forms.LinkLabel();
			this.SuspendLayout();
			// 
			// lblEmail
			// 
			this.lblEmail.AutoSize = true;
			this.lblEmail.Location = new System.Drawing.Point(33, 69);
			this.lblEmail.Name = StringTable.CachedString302();
			this.lblEmail.Size = new System.Drawing.Size(35, 13);
			this.lblEmail.TabIndex = 0;
			this.lblEmail.Text = StringTable.CachedString303();
			// 
			// txtEmail
			// 
			this.txtEmail.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.txtEmail.Location = new System.Drawing.Point(95, 66);
			this.txtEmail.Name = StringTable.CachedString304();
			this.txtEmail.Size = new System.Drawing.Size(326, 20);
			this.txtEmail.TabIndex = 1;
			this.txtEmail.TextChanged += new System.EventHandler(this.txtEmail_TextChanged);
			// 
			// lblTitle
			// 
			this.lblTitle.AutoSize = true;
			this.lblTitle.Font = new System.Drawing.Font(StringTable.CachedString305(), 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.lblTitle.Location = new System.Drawing.Point(3, 12);
			this.lblTitle.Name = StringTable.CachedString306();
			this.lblTitle.Size = new System.Drawing.Size(248, 15);
			this.lblTitle.TabIndex = 2;
			this.lblTitle.Text = StringTable.CachedString307();
			// 
			// lblDescription
			// 
			this.lblDescription.AutoSize = true;
			this.lblDescription.Location = new System.Drawing.Point(3, 43);
			this.lblDescription.Name = StringTable.CachedString308();
			this.lblDescription.Size = new System.Drawing.Size(336, 13);
			this.lblDescription.TabIndex = 3;
			this.lblDescription.Text = StringTable.CachedString309();
			// 
			// btRegister
			// 
			this.btRegister.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btRegister.Location = new System.Drawing.Point(346, 92);
			this.btRegister.Name = StringTable.CachedString310();
			this.btRegister.Size = new System.Drawing.Size(75, 23);
			this.btRegister.TabIndex = 6;
			this.btRegister.Text = StringTable.CachedString311();
			this.btRegister.UseVisualStyleBackColor = true;
			this.btRegister.Click += new System.EventHandler(this.btRegister_Click);
			// 
			// linkSignIn
			// 
			this.linkSignIn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.linkSignIn.AutoSize = true;
			this.linkSignIn.Location = new System.Drawing.Point(280, 118);
			this.linkSignIn.Name = StringTable.CachedString312();
			this.linkSignIn.Size = new System.Drawing.Size(141, 13);
			this.linkSignIn.TabIndex = 7;
			this.linkSignIn.TabStop = true;
			this.linkSignIn.Text = StringTable.CachedString313();
			this.linkSignIn.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkSignIn_LinkClicked);
			// 
			// RegisterMIVEVOAccount
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.linkSignIn);
			this.Controls.Add(this.btRegister);
			this.Controls.Add(this.lblDescription);
			this.Controls.Add(this.lblTitle);
			this.Controls.Add(this.txtEmail);
			this.Controls.Add(this.lblEmail);
			this.Name = StringTable.CachedString314();
			this.Size = new System.Drawing.Size(424, 306);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}

/*
 * A WinForms panel that collects an e-mail and password and signs in through AccountService under
 * CancelableWaitForm, raising OnSignIn when that succeeds. Every edit of either box runs
 * DoSetupButtonState. It enables sign-in only when both trimmed values are non-empty and raises
 * ValidStatementChanged, which IValidatingPanel exposes with CanSignIn. The sign-up link raises
 * OnShowRegister for the host to switch panes. The forgot-password link opens a dialog and
 * requests recovery for the entered address. Failures in sign-in and recovery are logged and shown
 * through ErrorForm.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using TorbeRo.Shared.Dialogs;
using TextData;

namespace TorbeRo.Shared.Controls
{
	public class SignInToMIVEVOAccount : UserControl, IValidatingPanel
	{
		private event EventHandler OnSignIn;
		private event EventHandler OnShowRegister;
		private event EventHandler OnValidStatementChanged;

		private IContainer components;
		private Label lblEmail;
		private TextBox txtEmail;
		private Label lblTitle;
		private Label lblDescription;
		private TextBox txtPassword;
		private Label lblPassword;
		private Button btSignIn;
		private LinkLabel linkSignUp;
		private LinkLabel linkForgotPasssword;

		public SignInToMIVEVOAccount()
		{
			InitializeComponent();
		}


		/// <summary>
		/// Gets the e-mail adress
		/// </summary>
		public string GetEmail()
		{
			return txtEmail.Text.Trim();
		}

		/// <summary>
		/// Sets the e-mail adress
		/// </summary>
		public void SetEmail(string value)
		{
			txtEmail.Text = value;
		}


		/// <summary>
		/// Gets password
		/// </summary>
		public string GetPassword()
		{
			// The password is trimmed too, so " pw " is sent to SignIn as "pw".
			return txtPassword.Text.Trim();
		}

		/// <summary>
		/// Sets password
		/// </summary>
		public void SetPassword(string value)
		{
			txtPassword.Text = value;
		}


		/// <summary>
		/// Sets focus to the e-mail box
		/// </summary>
		public void FocusEmailBox()
		{
			// Besides updating the button, this raises ValidStatementChanged, so calling it
			// notifies the host.
			DoSetupButtonState();
			txtEmail.Focus();
		}

		/// <summary>
		/// Subscribe to the OnSignIn event
		/// </summary>
		public void AddSignedInHandler(EventHandler handler)
		{
			OnSignIn += handler;
		}

		/// <summary>
		/// Unsubscribe from the OnSignIn event
		/// </summary>
		public void RemoveSignedInHandler(EventHandler handler)
		{
			OnSignIn -= handler;
		}

		/// <summary>
		/// Subscribe to the show register pane event
		/// </summary>
		public void AddCreateAccountHandler(EventHandler handler)
		{
			OnShowRegister += handler;
		}

		/// <summary>
		/// Unsubscribe from the show register pane event
		/// </summary>
		public void RemoveCreateAccountHandler(EventHandler handler)
		{
			OnShowRegister -= handler;
		}

		private void DoSetupButtonState()
		{
			btSignIn.Enabled = CanSignIn();
			// Because the event is raised here, FocusEmailBox and both TextChanged handlers all
			// notify listeners.
			if (OnValidStatementChanged != null)
				OnValidStatementChanged(this, EventArgs.Empty);
		}

		private void btSignIn_Click(object sender, EventArgs e)
		{
			try
			{
				// Both values are read when the wait form runs the action.
				Action act = () => AccountService.GetInstance().SignIn(GetEmail(), GetPassword());
				// A false result skips OnSignIn.
				if (!CancelableWaitForm.ProcessAction(this, act))
					return;

				// invoke event
				if (OnSignIn != null)
					OnSignIn(this, EventArgs.Empty);
			}
			catch (Exception ex)
			{
				// Catches exceptions from ProcessAction and from OnSignIn handlers alike.
				AccountFilterSettings.GetLogger().Error(ex);
				ErrorForm.ShowError(this, ex.Message, ex);
			}
		}

		private void txtEmail_TextChanged(object sender, EventArgs e)
		{
			DoSetupButtonState();
		}

		private void txtPassword_TextChanged(object sender, EventArgs e)
		{
			DoSetupButtonState();
		}

		private void linkSignUp_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			if (OnShowRegister != null)
				OnShowRegister(this, EventArgs.Empty);
		}
		
		#region IValidatingPanel Members

		/// <summary>
		/// Gets a value indicating whether the control's contents is valid
		/// </summary>
		public bool CanSignIn()
		{
			// Both trimmed values must be non-empty; a whitespace-only password fails.
			return !String.IsNullOrEmpty(GetEmail())  && !String.IsNullOrEmpty(GetPassword());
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

		bool IValidatingPanel.ValidStatement
		{
			get { return CanSignIn(); }
		}

		event EventHandler IValidatingPanel.ValidStatementChanged
		{
			add { AddChangedHandler(value); }
			remove { RemoveChangedHandler(value); }
		}

		#endregion

		private void linkForgotPasssword_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			// The recovery request is sent only when the dialog closes with OK. Unlike sign-in, it
			// runs without a wait form; a failure is logged and shown as sign-in's is.
			using (ForgotPasswordDlg dlg = new ForgotPasswordDlg())
			{
				DialogResult res = dlg.ShowDialog();
				if (res == DialogResult.OK)
				{
					try
					{
						// EMail is read while the dialog is still undisposed inside the using
						// block.
						AccountService.GetInstance().ForgotPassword(dlg.EMail);
						MessageBox.Show(
							UiResources.A().M(), 
							FindForm().Text, 
							MessageBoxButtons.OK, 
							MessageBoxIcon.Information);
					}
					catch (Exception ex)
					{
						AccountFilterSettings.GetLogger().Error(ex);
						ErrorForm.ShowError(this, ex.Message, ex);
					}
				}
			}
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
			this.lblEmail = new System.Windows.Forms.Label();
			this.txtEmail = new System.Windows.Forms.TextBox();
			this.lblTitle = new System.Windows.Forms.Label();
			this.lblDescription = new System.Windows.Forms.Label();
			this.txtPassword = new System.Windows.Forms.TextBox();
			this.lblPassword = new System.Windows.Forms.Label();
			this.btSignIn = new System.Windows.Forms.Button();
			this.linkSignUp = new System.Windows.Forms.LinkLabel();
			this.linkForgotPasssword = new System.Windows.Forms.LinkLabel();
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
			this.lblTitle.Size = new System.Drawing.Size(170, 15);
			this.lblTitle.TabIndex = 2;
			this.lblTitle.Text = StringTable.CachedString315();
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
			// txtPassword
			// 
			this.txtPassword.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.txtPassword.Location = new System.Drawing.Point(95, 92);
			this.txtPassword.Name = StringTable.CachedString298();
			this.txtPassword.Size = new System.Drawing.Size(326, 20);
			this.txtPassword.TabIndex = 5;
			this.txtPassword.UseSystemPasswordChar = true;
			this.txtPassword.TextChanged += new System.EventHandler(this.txtPassword_TextChanged);
			// 
			// lblPassword
			// 
			this.lblPassword.AutoSize = true;
			this.lblPassword.Location = new System.Drawing.Point(33, 96);
			this.lblPassword.Name = StringTable.CachedString299();
			this.lblPassword.Size = new System.Drawing.Size(56, 13);
			this.lblPassword.TabIndex = 4;
			this.lblPassword.Text = StringTable.CachedString300();
			// 
			// btSignIn
			// 
			this.btSignIn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btSignIn.Location = new System.Drawing.Point(346, 118);
			this.btSignIn.Name = StringTable.CachedString316();
			this.btSignIn.Size = new System.Drawing.Size(75, 23);
			this.btSignIn.TabIndex = 6;
			this.btSignIn.Text = StringTable.CachedString317();
			this.btSignIn.UseVisualStyleBackColor = true;
			this.btSignIn.Click += new System.EventHandler(this.btSignIn_Click);
			// 
			// linkSignUp
			// 
			this.linkSignUp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.linkSignUp.AutoSize = true;
			this.linkSignUp.Location = new System.Drawing.Point(310, 153);
			this.linkSignUp.Name = StringTable.CachedString312();
			this.linkSignUp.Size = new System.Drawing.Size(111, 13);
			this.linkSignUp.TabIndex = 7;
			this.linkSignUp.TabStop = true;
			this.linkSignUp.Text = StringTable.CachedString318();
			this.linkSignUp.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkSignUp_LinkClicked);
			// 
			// linkForgotPasssword
			// 
			this.linkForgotPasssword.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.linkForgotPasssword.AutoSize = true;
			this.linkForgotPasssword.Location = new System.Drawing.Point(330, 175);
			this.linkForgotPasssword.Name = StringTable.CachedString319();
			this.linkForgotPasssword.Size = new System.Drawing.Size(91, 13);
			this.linkForgotPasssword.TabIndex = 8;
			this.linkForgotPasssword.TabStop = true;
			this.linkForgotPasssword.Text = StringTable.CachedString320();
			this.linkForgotPasssword.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkForgotPasssword_LinkClicked);
			// 
			// SignInToMIVEVOAccount
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.linkForgotPasssword);
			this.Controls.Add(this.linkSignUp);
			this.Controls.Add(this.btSignIn);
			this.Controls.Add(this.txtPassword);
			this.Controls.Add(this.lblPassword);
			this.Controls.Add(this.lblDescription);
			this.Controls.Add(this.lblTitle);
			this.Controls.Add(this.txtEmail);
			this.Controls.Add(this.lblEmail);
			this.Name = StringTable.CachedString321();
			this.Size = new System.Drawing.Size(424, 306);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}

/*
 * An options page for the settings sync account and its encryption password. The top panel shows
 * either a signed-in or a not-signed-in view, each built once and reused. Signing out clears the
 * stored credentials and swaps views, while signing in runs a sync behind a cancelable wait form.
 * Apply stores a new encryption password only after the two entries match and any change to an
 * existing password is confirmed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using TorbeRo.Base.Options;
using TorbeRo.Explorer.Console.Properties;
using TorbeRo.Shared.Controls;
using TorbeRo.Shared.Dialogs;

namespace TorbeRo.Explorer.Console.Controls.Options
{
  public class StoredSettingsServiceOptions : BaseOptions
  {
    private YouAreSignedIn m_youAreSignedIn;
    private YouAreNotSignedIn m_youAreNotSignedIn;
    private System.ComponentModel.IContainer components;
    private Panel m_topPanel;
    private Label m_stayInSyncLabel;
    private PasswordControl m_passwordControl;

    public StoredSettingsServiceOptions()
    {
      InitializeComponent();
    }

    private void DisplayYouAreSignedIn()
    {
      // The view and its handler are created once, so repeated calls do not add the handler again.
      if (m_youAreSignedIn == null)
      {
        m_youAreSignedIn = new YouAreSignedIn
        {
          Dock = DockStyle.Fill
        };
        m_youAreSignedIn.AddChangeAccountRequested(m_youAreSignedIn_SignOutLinkLabelClick);
      }
      // Controls.Clear detaches the other view without disposing it, so it can be shown again
      // later.
      m_topPanel.Controls.Clear();
      m_topPanel.Controls.Add(m_youAreSignedIn);
      m_youAreSignedIn.AccountEmail = TorbeRo.Base.Options.GeneralOptions.Instance.CBLEMail;
    }

    private void m_youAreSignedIn_SignOutLinkLabelClick(object sender, EventArgs e)
    {
      // Clears the stored email and password, signs the service out, then shows the signed-out
      // view.
      TorbeRo.Base.Options.GeneralOptions.Instance.CBLEMail = null;
      TorbeRo.Base.Options.GeneralOptions.Instance.MIVEVOPassword = null;
      AccountService.GetInstance().SignOut();
      DisplayYouAreNotSignedIn();
    }

    private void DisplayYouAreNotSignedIn()
    {
      if (m_youAreNotSignedIn == null)
      {
        m_youAreNotSignedIn = new YouAreNotSignedIn
        {
          Dock = DockStyle.Fill
        };
        m_youAreNotSignedIn.AddSignInRequested(m_youAreNotSignedIn_SignInLinkLabelClick);
      }
      m_topPanel.Controls.Clear();
      m_topPanel.Controls.Add(m_youAreNotSignedIn);
    }

    private void m_youAreNotSignedIn_SignInLinkLabelClick(object sender, EventArgs e)
    {
      Action action = () => AccountService.GetInstance().Sync();

      // The signed-in view is shown only when ProcessAction returns true.
      if (!CancelableWaitForm.ProcessAction(this, action)) return;

      DisplayYouAreSignedIn();
    }

    public override void PreInit()
    {
      // An empty stored email decides which view appears.
      if (string.IsNullOrEmpty(TorbeRo.Base.Options.GeneralOptions.Instance.CBLEMail))
        DisplayYouAreNotSignedIn();
      else
        DisplayYouAreSignedIn();

      m_passwordControl.ClearPasswords();
    }

    public override bool Apply()
    {
      // Nothing is validated or saved unless the password fields were edited; in that case Apply
      // returns true and changes nothing.
      if (m_passwordControl.IsPlaceholderCleared())
      {
        if (!m_passwordControl.PasswordsMatch())
        {
          MessageBox.Show(Resources.strPasswordsDoNotMatch, FindForm().Text, MessageBoxButtons.OK, MessageBoxIcon.Hand);
          return false;
        }

        // A warning is shown only when a non-empty password already exists and differs; setting
        // the first one needs no confirmation.
        if (!string.IsNullOrEmpty(TorbeRo.Base.Options.GeneralOptions.Instance.MIVEVOSettingsEncryptionPassword) &&
          TorbeRo.Base.Options.GeneralOptions.Instance.MIVEVOSettingsEncryptionPassword != m_passwordControl.GetPassword())
        {
          var dr = MessageBox.Show(Resources.strChangeEncryptionPassword, FindForm().Text, MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
          if (dr != DialogResult.Yes) return false;
        }

        TorbeRo.Base.Options.GeneralOptions.Instance.MIVEVOSettingsEncryptionPassword = m_passwordControl.GetPassword();
      }
      return true;
    }

    private void m_passwordControl_PasswordChanged(object sender, EventArgs e)
    {
      MarkChanged(true);
      base.OnChanged();
    }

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
      m_topPanel = new System.Windows.Forms.Panel();
      m_stayInSyncLabel = new System.Windows.Forms.Label();
      m_passwordControl = new TorbeRo.Shared.Controls.PasswordControl();
      ((System.ComponentModel.ISupportInitialize)(optionIcon)).BeginInit();
      SuspendLayout();
      //
      // optionIcon
      //
      optionIcon.Location = new System.Drawing.Point(568, 159);
      optionIcon.Visible = false;
      //
      // titleLabel
      //
      titleLabel.Location = new System.Drawing.Point(611, 159);
      titleLabel.Size = new System.Drawing.Size(77, 36);
      titleLabel.Visible = false;
      //
      // headerLabel
      //
      headerLabel.Size = new System.Drawing.Size(434, 2);
      //
      // m_topPanel
      //
      m_topPanel.Location = new System.Drawing.Point(11, 4);
      m_topPanel.Name = "m_topPanel";
      m_topPanel.Size = new System.Drawing.Size(663, 40);
      m_topPanel.TabIndex = 3;
      //
      // m_stayInSyncLabel
      //
      m_stayInSyncLabel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
      m_stayInSyncLabel.Location = new System.Drawing.Point(11, 59);
      m_stayInSyncLabel.Name = "m_stayInSyncLabel";
      m_stayInSyncLabel.Size = new System.Drawing.Size(434, 33);
      m_stayInSyncLabel.TabIndex = 4;
      m_stayInSyncLabel.Text = "Stay in sync with your settings and transfer tasks";
      //
      // m_passwordControl
      //
      m_passwordControl.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
      m_passwordControl.SetConfirmLabelText("*");
      m_passwordControl.Location = new System.Drawing.Point(31, 95);
      m_passwordControl.Name = "m_passwordControl";
      m_passwordControl.SetPasswordLabelText("Change encryption password");
      m_passwordControl.Size = new System.Drawing.Size(414, 49);
      m_passwordControl.TabIndex = 5;
      m_passwordControl.SetFieldLeft(120);
      m_passwordControl.AddPasswordChanged(m_passwordControl_PasswordChanged);
      //
      // OptionsControl
      //
      AutoScaleDimensions = new System.Drawing.SizeF(6, 13);
      AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      Controls.Add(m_passwordControl);
      Controls.Add(m_stayInSyncLabel);
      Controls.Add(m_topPanel);
      Name = "OptionsControl";
      Size = new System.Drawing.Size(448, 281);
      Controls.SetChildIndex(optionIcon, 0);
      Controls.SetChildIndex(headerLabel, 0);
      Controls.SetChildIndex(titleLabel, 0);
      Controls.SetChildIndex(m_topPanel, 0);
      Controls.SetChildIndex(m_stayInSyncLabel, 0);
      Controls.SetChildIndex(m_passwordControl, 0);
      ((System.ComponentModel.ISupportInitialize)(optionIcon)).EndInit();
      ResumeLayout(false);
      PerformLayout();
    }
  }
}

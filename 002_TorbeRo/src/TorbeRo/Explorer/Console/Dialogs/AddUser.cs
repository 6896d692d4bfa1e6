using System;
using System.Windows.Forms;
using TorbeRo.Base.Data;
using TorbeRo.Explorer.Console.Options;
using TorbeRo.Explorer.Console.Properties;

namespace TorbeRo.Explorer.Console.Dialogs
{
  #region AddUser
  /// <summary>
  /// Summary description for AddUser.
  /// </summary>
  public class AddUser : Form
  {
    public AddUser()
    {
      InitializeComponent();
      this.Icon = OptionsFactory.ProductIcon;
      // The scope radios stay hidden, so radioGroup keeps its designer default of checked. IsGroup
      // then returns false unless code changes the radios.
      radioGroup.Visible = false;
      radioUser.Visible = false;
      lblScope.Visible = false;
      // Set after InitializeComponent, so this overrides the designer height.
      Height = 125 ;
      LoadAddressBook();
    }

    private void LoadAddressBook()
    {
      foreach (AddressBookItem item in OptionsFactory.Factory.Serializer.AddressBook)
      {
        cmbEmail.Items.Add(item);
      }
    }

    /// <summary>
    /// A selected address book entry yields its Email, or its CanonicalID when Email is empty.
    /// Otherwise the typed text is returned trimmed.
    /// </summary>
    public string GetRecipient()
    {
      if (cmbEmail.SelectedItem != null && cmbEmail.SelectedItem is AddressBookItem)
      {
        var item = (AddressBookItem) cmbEmail.SelectedItem;
        if (!string.IsNullOrEmpty(item.Email))
        {
          return item.Email;
        }

        return item.CanonicalID;
      }

      return cmbEmail.Text.Trim();
    }
    
    /// <summary>
    /// The grantee typed or chosen: an e-mail address names an account by its address, anything
    /// else is a canonical ID (or a group's URI).
    /// </summary>
    public ACLPrincipal Principal
    {
      get
      {
        string recipient = GetRecipient();
        if (recipient.Contains("@"))
          return new AmazonCustomerByEmail(recipient);
        return new ACLPrincipal(recipient, recipient, IsGroup());
      }
    }

    /// <summary>
    /// The new grantee starts with no rights; the editor's grid grants them.
    /// </summary>
    public PrincipalPermissions Permissions
    {
      get { return new PrincipalPermissions(Principal); }
    }

    public bool IsGroup()
    {
      // Returns the inverse of radioGroup: a checked radioGroup means a user grantee, not a group.
      return !radioGroup.Checked;
    }

    private void cmbEmail_TextChanged(object sender, EventArgs e)
    {
      // OK is enabled for any non-empty text, including text that does not match an address book
      // entry.
      btnOk.Enabled = !string.IsNullOrEmpty(cmbEmail.Text);
    }

    private void radioGroup_CheckedChanged(object sender, EventArgs e)
    {
      // Follows the same inversion as IsGroup, so a checked radioGroup shows the user description.
      lblDescription.Text = radioGroup.Checked ? Resources.strAddUserDescription : Resources.strAddGroupDescription;
    }

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose( bool disposing )
    {
      if( disposing && components != null )
      {
        components.Dispose();
      }
      base.Dispose( disposing );
    }

    #region Windows Form Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddUser));
      this.btnCancel = new System.Windows.Forms.Button();
      this.btnOk = new System.Windows.Forms.Button();
      this.lblDescription = new System.Windows.Forms.Label();
      this.radioGroup = new System.Windows.Forms.RadioButton();
      this.radioUser = new System.Windows.Forms.RadioButton();
      this.lblScope = new System.Windows.Forms.Label();
      this.cmbEmail = new System.Windows.Forms.ComboBox();
      this.SuspendLayout();
      // 
      // btnCancel
      // 
      resources.ApplyResources(this.btnCancel, "btnCancel");
      this.btnCancel.CausesValidation = false;
      this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.btnCancel.Name = "btnCancel";
      this.btnCancel.UseVisualStyleBackColor = true;
      // 
      // btnOk
      // 
      resources.ApplyResources(this.btnOk, "btnOk");
      this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.btnOk.Name = "btnOk";
      this.btnOk.UseVisualStyleBackColor = true;
      // 
      // lblDescription
      // 
      resources.ApplyResources(this.lblDescription, "lblDescription");
      this.lblDescription.Name = "lblDescription";
      // 
      // radioGroup
      // 
      resources.ApplyResources(this.radioGroup, "radioGroup");
      this.radioGroup.Checked = true;
      this.radioGroup.Name = "radioGroup";
      this.radioGroup.TabStop = true;
      this.radioGroup.UseVisualStyleBackColor = true;
      this.radioGroup.CheckedChanged += new System.EventHandler(this.radioGroup_CheckedChanged);
      // 
      // radioUser
      // 
      resources.ApplyResources(this.radioUser, "radioUser");
      this.radioUser.Name = "radioUser";
      this.radioUser.UseVisualStyleBackColor = true;
      // 
      // lblScope
      // 
      this.lblScope.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
      resources.ApplyResources(this.lblScope, "lblScope");
      this.lblScope.Name = "lblScope";
      // 
      // cmbEmail
      // 
      this.cmbEmail.FormattingEnabled = true;
      resources.ApplyResources(this.cmbEmail, "cmbEmail");
      this.cmbEmail.Name = "cmbEmail";
      this.cmbEmail.TextChanged += new System.EventHandler(this.cmbEmail_TextChanged);
      // 
      // AddUser
      // 
      this.AcceptButton = this.btnOk;
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this.btnCancel;
      this.Controls.Add(this.cmbEmail);
      this.Controls.Add(this.lblScope);
      this.Controls.Add(this.radioUser);
      this.Controls.Add(this.radioGroup);
      this.Controls.Add(this.lblDescription);
      this.Controls.Add(this.btnOk);
      this.Controls.Add(this.btnCancel);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "AddUser";
      this.ShowInTaskbar = false;
      this.ResumeLayout(false);
      this.PerformLayout();

    }
    #endregion

    private System.ComponentModel.IContainer components;

    private Button btnCancel;
    private Button btnOk;
    private Label lblDescription;
    private RadioButton radioGroup;
    private RadioButton radioUser;
    private Label lblScope;
    private ComboBox cmbEmail;
  }
  #endregion
}

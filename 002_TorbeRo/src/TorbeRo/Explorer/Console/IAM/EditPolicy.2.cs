/*
 * Adds a policy name box and a choice of attaching the policy either to a PAM user or to a user or
 * group, on top of the base policy editor dialog. Callers must fill AttachedUserList and
 * AttachedPamList before setting ParentUserOrGroup or ParentPamUser, because those setters search
 * the drop-downs that the lists fill. On apply, the inputs are validated first. In edit mode the
 * policy text is then written to the chosen user or group and mirrored into the matching tree
 * node. Otherwise CurrentPolicy is deleted or updated through PolicyOwner.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using TorbeRo.Asw.IAM;
using TorbeRo.Explorer.Console.PolicyEditor;
using TorbeRo.Explorer.Console.Properties;
using TorbeRo.Explorer.Console.Tree;
using ComboBox = TorbeRo.Explorer.Console.ComboBox;

namespace TorbeRo.Explorer.Console.IAM
{
	public class EditPolicy : EditPolicyDialog
	{
		private IContainer components;
		private Label policyNameLabel;
		private ComboBox attachedUsersOrGroupsDropDown;
		private ImageList policyIconList;
		private RadioButton attachedToPamUsersRadioButton;
		private RadioButton attachedToUsersOrGroupsRadioButton;
		private ComboBox attachedPamUsersDropDown;
		private Label userIdText;
		private Label userText;
		private PictureBox policyIconPicture;
		private TextBox policyNameText;
		private Label iAMUserNameText;

		/// <summary>
		/// Kept so the Parent getters can map the selected drop-down text back to the object it
		/// came from.
		/// </summary>
		private List<IamGroup> attachedUserOrGroupList;
		private List<IamUser> attachedPamList;

		/// <summary>
		/// Every item must be a UserNode, because the foreach in OnClickApplyButton casts each one;
		/// GroupNodes items that are not GroupNode are skipped there.
		/// </summary>
		public System.Collections.IEnumerable UserNodes;
		public System.Collections.IEnumerable GroupNodes;
		public IPolicyOwner PolicyOwner;
		public IamPolicy CurrentPolicy;

		public string PolicyName
		{
			// Surrounding whitespace is trimmed, so a name of "  a " is read as "a"; a null
			// assignment leaves the box unchanged.
			get { return policyNameText.Text.Trim(); }
			set
			{
				if (value == null) return;
				policyNameText.Text = value;
			}
		}

		public List<IamGroup> AttachedUserList
		{
			set
			{
				// The list is stored even when null, but the drop-down is only rebuilt for a
				// non-null list. Each name gets icon index 1, which InitializeComponent keys as
				// "user", and the first entry is preselected when any exist.
				attachedUserOrGroupList = value;
				if (value == null) return;
				attachedUsersOrGroupsDropDown.ClearItems();
				foreach (IamGroup user in value)
					attachedUsersOrGroupsDropDown.AddItem(user.GetName(), 1);
				if (attachedUsersOrGroupsDropDown.Items.Count > 0)
					attachedUsersOrGroupsDropDown.SelectedIndex = 0;
			}
		}

		public IamGroup ParentUserOrGroup
		{
			set
			{
				if (value == null) return;
				// Checking this radio button fires updatePolicyMode, which shows this drop-down.
				// The matching item is found by exact text, and when no item matches, the previous
				// selection stays.
				attachedToUsersOrGroupsRadioButton.Checked = true;
				for (int i = 0; i < attachedUsersOrGroupsDropDown.Items.Count; ++i)
				{
					if (attachedUsersOrGroupsDropDown.Items[i].ToString() != value.GetName())
						continue;
					attachedUsersOrGroupsDropDown.SelectedIndex = i;
					break;
				}
			}

			get
			{
				if (!attachedToUsersOrGroupsRadioButton.Checked)
					return null;
				var loginId = attachedUsersOrGroupsDropDown.SelectedItem.ToString();
				foreach (IamGroup user in attachedUserOrGroupList)
				{
					// The getter matches case-insensitively, so a selected "Admins" resolves to
					// the group named "admins".
					if (loginId.Equals(user.GetName(), StringComparison.InvariantCultureIgnoreCase))
						return user;
				}
				return null;
			}
		}

		public List<IamUser> AttachedPamList
		{
			set
			{
				attachedPamList = value;
				if (value == null) return;

				// The drop-down is rebuilt and re-enabled; each name gets icon index 0, keyed
				// "group" in the icon list.
				attachedPamUsersDropDown.ClearItems();
				attachedPamUsersDropDown.Enabled = true;
				foreach (IamUser user in value)
					attachedPamUsersDropDown.AddItem(user.GetName(), 0);
				if (attachedPamUsersDropDown.Items.Count > 0)
					attachedPamUsersDropDown.SelectedIndex = 0;
			}
		}

		public IamUser ParentPamUser
		{
			set
			{
				if (value == null) return;
				attachedToPamUsersRadioButton.Checked = true;
				for (int i = 0; i < attachedPamUsersDropDown.Items.Count; ++i)
				{
					if (attachedPamUsersDropDown.Items[i].ToString() != value.GetName())
						continue;
					attachedPamUsersDropDown.SelectedIndex = i;
					break;
				}
			}

			get
			{
				if (!attachedToPamUsersRadioButton.Checked)
					return null;
				var pamUserName = attachedPamUsersDropDown.SelectedItem.ToString();
				foreach (IamUser user in attachedPamList)
				{
					if (pamUserName.Equals(user.GetName(), StringComparison.InvariantCultureIgnoreCase))
						return user;
				}
				return null;
			}
		}

		public bool AttachedToPamUser
		{
			get { return attachedToPamUsersRadioButton.Checked; }
		}

		public bool IsEditMode
		{
			set
			{
				// The getter reads back policyNameText.Enabled, so it reports whatever was last
				// set here. When false, both drop-downs are also disabled, which leaves only the
				// policy text editable. The title resource is chosen from the same value.
				attachedToUsersOrGroupsRadioButton.Enabled = attachedToPamUsersRadioButton.Enabled = value;
				policyNameText.Enabled = value;

				if (!value)
				{
					attachedUsersOrGroupsDropDown.Enabled = attachedPamUsersDropDown.Enabled = false;
				}

				Text = value ? Resources.strCreatePolicy : Resources.strEditPolicy;
			}

			private get { return policyNameText.Enabled; }
		}

		public EditPolicy()
		{
			components = null;
			InitializeComponent();
		}

		private bool checkParameters()
		{
			// A name of only spaces trims to empty and is rejected the same way as an empty one.
			if (string.IsNullOrEmpty(policyNameText.Text.Trim()))
			{
				MessageBox.Show(this, Resources.strSpecifyPolicyName, Text, MessageBoxButtons.OK,
					MessageBoxIcon.Exclamation);
				policyNameText.Focus();
				policyNameText.SelectAll();
				return false;
			}

			// Only the drop-down for the checked mode must have a selection. An empty drop-down
			// has SelectedIndex -1, so the check fails and focus moves to that drop-down.
			if ((!attachedToPamUsersRadioButton.Checked || attachedPamUsersDropDown.SelectedIndex >= 0) &&
				(!attachedToUsersOrGroupsRadioButton.Checked || attachedUsersOrGroupsDropDown.SelectedIndex >= 0))
				return true;
			MessageBox.Show(this, Resources.strSpecifyUserOrGroupForPolicy, Text, MessageBoxButtons.OK,
				MessageBoxIcon.Exclamation);
			if (attachedToPamUsersRadioButton.Checked)
				attachedPamUsersDropDown.Focus();
			else
				attachedUsersOrGroupsDropDown.Focus();
			return false;
		}

		protected override void OnClickApplyButton(object sender, EventArgs e)
		{
			if (!checkParameters())
			{
				// Setting DialogResult to None keeps the modal dialog open after a failed check or
				// a failed service call.
				DialogResult = System.Windows.Forms.DialogResult.None;
				return;
			}
			Cursor = Cursors.WaitCursor;
			if (IsEditMode)
			{
				var policyName = PolicyName;
				var policyText = PolicyText;
				try
				{
					if (AttachedToPamUser)
					{
						var pamUser = ParentPamUser;
						// The first node whose user name equals the selected PAM user's name
						// (case-sensitive) receives the policy through its User object.
						foreach (UserNode userNode in UserNodes)
						{
							if (userNode.IamUser.GetName() != pamUser.GetName())
								continue;
							userNode.User.SetPolicyPart(policyName, policyText);
							break;
						}
					}
					else
					{
						var userOrGroup = ParentUserOrGroup;
						// The policy object returned here is added to the GroupNode holding the
						// same IamGroup instance, compared by reference, so the tree shows the
						// policy without reloading.
						var policy = userOrGroup.SetPolicyPart(policyName, policyText);
						foreach (BaseNode childNode in GroupNodes)
						{
							var groupNode = childNode as GroupNode;
							if (groupNode == null)
								continue;
							if (groupNode.IamGroup != userOrGroup)
								continue;
							groupNode.Policies.Add(new PolicyItem(policy));
							break;
						}
					}
				}
				catch (Exception ex)
				{
					BaseAswLocalLib.Log(this, ex);
					// The cursor is reset before the message box so the error is shown with the
					// normal cursor.
					Cursor = Cursors.Default;
					MessageBox.Show(this, ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
					DialogResult = System.Windows.Forms.DialogResult.None;
				}
			}
			else
			{
				// True once the user has answered Yes to the deletion prompt in the base save
				// handler, which OnClickSaveButton forwards to.
				if (DeletePolicyConfirmed)
				{
					try
					{
						PolicyOwner.DeletePolicy(CurrentPolicy);
					}
					catch (Exception ex)
					{
						BaseAswLocalLib.Log(this, ex);
						Cursor = Cursors.Default;
						MessageBox.Show(this, ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
						DialogResult = System.Windows.Forms.DialogResult.None;
					}
				}
				else
				{
					try
					{
						CurrentPolicy.Update(PolicyText);
					}
					catch (Exception ex)
					{
						BaseAswLocalLib.Log(this, ex);
						Cursor = Cursors.Default;
						MessageBox.Show(this, ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
						DialogResult = System.Windows.Forms.DialogResult.None;
					}
				}
			}
			Cursor = Cursors.Default;
		}

		protected override void OnClickSaveButton(object sender, EventArgs e)
		{
			// An invalid name or selection stops the save before the base dialog starts its
			// background work.
			if (!checkParameters())
			{
				return;
			}
			base.OnClickSaveButton(sender, e);
		}

		/// <summary>
		/// Wired only to the users-or-groups radio button. Checking either radio button unchecks
		/// the other, so this handler fires on every switch and shows exactly one drop-down.
		/// </summary>
		private void updatePolicyMode(object sender, EventArgs e)
		{
			attachedUsersOrGroupsDropDown.Enabled = attachedToUsersOrGroupsRadioButton.Checked;
			attachedUsersOrGroupsDropDown.Visible = attachedToUsersOrGroupsRadioButton.Checked;
			attachedPamUsersDropDown.Enabled = attachedToPamUsersRadioButton.Checked;
			attachedPamUsersDropDown.Visible = attachedToPamUsersRadioButton.Checked;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Also applies this form's resources to the inherited controls. Each SetChildIndex(…, 0)
		/// moves a control to the front, so the last one listed ends up topmost. The PAM radio
		/// button starts checked.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			var resources = new System.ComponentModel.ComponentResourceManager(typeof (EditPolicy));
			policyNameLabel = new System.Windows.Forms.Label();
			attachedUsersOrGroupsDropDown = new ComboBox();
			policyIconList = new System.Windows.Forms.ImageList(components);
			attachedToPamUsersRadioButton = new System.Windows.Forms.RadioButton();
			attachedToUsersOrGroupsRadioButton = new System.Windows.Forms.RadioButton();
			attachedPamUsersDropDown = new ComboBox();
			userIdText = new System.Windows.Forms.Label();
			userText = new System.Windows.Forms.Label();
			policyIconPicture = new System.Windows.Forms.PictureBox();
			policyNameText = new System.Windows.Forms.TextBox();
			iAMUserNameText = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize) (policyIconPicture)).BeginInit();
			SuspendLayout();
			// 
			// m_controlLabel
			// 
			resources.ApplyResources(m_controlLabel, "m_controlLabel");
			resources.ApplyResources(userGroupsButton, "userGroupsButton");
			resources.ApplyResources(m_controlBlock, "statmentsTree");
			resources.ApplyResources(policyDetailEditor, "policyDetailEditor1");
			resources.ApplyResources(okButton, "okButton");
			resources.ApplyResources(cancelButton, "cancelButton");
			resources.ApplyResources(applyButton, "applyButton");
			// 
			// policyNameLabel
			// 
			resources.ApplyResources(policyNameLabel, "policyNameLabel");
			policyNameLabel.Name = "policyNameLabel";
			// 
			// attachedUsersOrGroupsDropDown
			// 
			attachedUsersOrGroupsDropDown.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			attachedUsersOrGroupsDropDown.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			resources.ApplyResources(attachedUsersOrGroupsDropDown, "attachedUsersOrGroupsDropDown");
			attachedUsersOrGroupsDropDown.FormattingEnabled = true;
			attachedUsersOrGroupsDropDown.SetComboBoxStyle(policyIconList);
			attachedUsersOrGroupsDropDown.Name = "attachedUsersOrGroupsDropDown";
			// 
			// policyIconList
			// 
			policyIconList.ImageStream =
				((System.Windows.Forms.ImageListStreamer) (resources.GetObject("policyIconList.ImageStream")));
			policyIconList.TransparentColor = System.Drawing.Color.Transparent;
			policyIconList.Images.SetKeyName(0, "group");
			policyIconList.Images.SetKeyName(1, "user");
			// 
			// attachedToPamUsersRadioButton
			// 
			resources.ApplyResources(attachedToPamUsersRadioButton, "attachedToPamUsersRadioButton");
			attachedToPamUsersRadioButton.Checked = true;
			attachedToPamUsersRadioButton.Name = "attachedToPamUsersRadioButton";
			attachedToPamUsersRadioButton.TabStop = true;
			attachedToPamUsersRadioButton.UseVisualStyleBackColor = true;
			// 
			// attachedToUsersOrGroupsRadioButton
			// 
			resources.ApplyResources(attachedToUsersOrGroupsRadioButton, "attachedToUsersOrGroupsRadioButton");
			attachedToUsersOrGroupsRadioButton.Name = "attachedToUsersOrGroupsRadioButton";
			attachedToUsersOrGroupsRadioButton.UseVisualStyleBackColor = true;
			attachedToUsersOrGroupsRadioButton.CheckedChanged += updatePolicyMode;
			// 
			// attachedPamUsersDropDown
			// 
			attachedPamUsersDropDown.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			attachedPamUsersDropDown.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			resources.ApplyResources(attachedPamUsersDropDown, "attachedPamUsersDropDown");
			attachedPamUsersDropDown.FormattingEnabled = true;
			attachedPamUsersDropDown.SetComboBoxStyle(policyIconList);
			attachedPamUsersDropDown.Name = "attachedPamUsersDropDown";
			// 
			// userIdText
			// 
			resources.ApplyResources(userIdText, "userIdText");
			userIdText.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			userIdText.Name = "userIdText";
			// 
			// userText
			// 
			resources.ApplyResources(userText, "userText");
			userText.Name = "userText";
			// 
			// policyIconPicture
			// 
			policyIconPicture.Image = global::TorbeRo.Explorer.Console.Properties.Resources.policy_32;
			resources.ApplyResources(policyIconPicture, "policyIconPicture");
			policyIconPicture.Name = "policyIconPicture";
			policyIconPicture.TabStop = false;
			// 
			// policyNameText
			// 
			resources.ApplyResources(policyNameText, "policyNameText");
			policyNameText.Name = "policyNameText";
			// 
			// iAMUserNameText
			// 
			resources.ApplyResources(iAMUserNameText, "iAMUserNameText");
			iAMUserNameText.Name = "iAMUserNameText";
			// 
			// EditPolicy
			// 
			resources.ApplyResources(this, "$this");
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			Controls.Add(userIdText);
			Controls.Add(userText);
			Controls.Add(policyIconPicture);
			Controls.Add(policyNameText);
			Controls.Add(iAMUserNameText);
			Controls.Add(attachedPamUsersDropDown);
			Controls.Add(policyNameLabel);
			Controls.Add(attachedUsersOrGroupsDropDown);
			Controls.Add(attachedToPamUsersRadioButton);
			Controls.Add(attachedToUsersOrGroupsRadioButton);
			Name = "$this";
			Controls.SetChildIndex(policyDetailEditor, 0);
			Controls.SetChildIndex(m_controlBlock, 0);
			Controls.SetChildIndex(cancelButton, 0);
			Controls.SetChildIndex(okButton, 0);
			Controls.SetChildIndex(applyButton, 0);
			Controls.SetChildIndex(m_controlLabel, 0);
			Controls.SetChildIndex(userGroupsButton, 0);
			Controls.SetChildIndex(attachedToUsersOrGroupsRadioButton, 0);
			Controls.SetChildIndex(attachedToPamUsersRadioButton, 0);
			Controls.SetChildIndex(attachedUsersOrGroupsDropDown, 0);
			Controls.SetChildIndex(policyNameLabel, 0);
			Controls.SetChildIndex(attachedPamUsersDropDown, 0);
			Controls.SetChildIndex(iAMUserNameText, 0);
			Controls.SetChildIndex(policyNameText, 0);
			Controls.SetChildIndex(policyIconPicture, 0);
			Controls.SetChildIndex(userText, 0);
			Controls.SetChildIndex(userIdText, 0);
			((System.ComponentModel.ISupportInitialize) (policyIconPicture)).EndInit();
			ResumeLayout(false);
			PerformLayout();
		}
	}
}

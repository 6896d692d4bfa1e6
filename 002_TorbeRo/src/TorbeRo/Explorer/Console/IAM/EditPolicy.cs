/*
 * Extends the policy editor dialog with a policy name box and a choice of attaching the policy to
 * a user or a group, each picked from an image combo box. Callers fill the user and group lists
 * and set IsNew; for editing they also assign the owner and policy fields. On OK, the name box's
 * enabled state decides whether the dialog creates or edits. Creating adds the policy through the
 * chosen principal and records it on the matching tree node, while editing either deletes the
 * policy through its owner or replaces its document, depending on the base dialog's Deleted flag.
 * The same validation runs before both OK and delete.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using TorbeRo.Base;
using TorbeRo.Explorer.Console.Dialogs;
using TorbeRo.Shared.Controls;

namespace TorbeRo.Explorer.Console.IAM
{
    public class EditPolicy : TorbeRo.Explorer.Console.PolicyEditor.EditPolicyDialog
    {
        #region Auto properties

        /// <summary>
        /// Gets or sets the name of the policy
        /// </summary>
        /// <value>
        /// The name of the policy.
        /// </value>
        public string PolicyName
        {
            // Leading and trailing spaces are dropped on read, so "  p1 " comes back as "p1"; the
            // setter ignores null and keeps the current text.
            get { return _tbPolicyName.Text.Trim(); }
            set
            {
                if (value == null) return;
                _tbPolicyName.Text = value;
            }
        }

        public List<IamGroup> IamGroups
        {
            set
            {
                // The list is stored for the IamGroup getter even when null, but only a non-null
                // list rebuilds the combo box, each name drawn with image 1 of the image list, and
                // the first entry is preselected when any exist.
                _groupsList = value;
                if (value == null) return;

                _comboBoxGroups.Clear();
                foreach (var group in value)
                {
                    _comboBoxGroups.AddItem(group.GetName(), 1);
                }
                if (_comboBoxGroups.Items.Count > 0) _comboBoxGroups.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Returns null unless the group button is checked; otherwise returns the first group in
        /// the stored list whose name equals the selected combo text ignoring case, or null if none
        /// does. The OK handler runs ValidateDialog first, which requires a selection whenever the
        /// group button is checked.
        /// </summary>
        public IamGroup IamGroup
        {
            get
            {
                if (_radioButtonGroup.Checked == false) return null;

                var groupName = _comboBoxGroups.SelectedItem.ToString();
                foreach (var group in _groupsList)
                    if (groupName.Equals(group.GetName(), StringComparison.InvariantCultureIgnoreCase))
                        return group;
                return null;
            }
            set
            {
                if (value == null) return;

                // Checking the group button raises its CheckedChanged, which shows the group combo
                // and hides the user one; the entry is then matched by exact name, and the
                // selection is left as it was when no entry matches.
                _radioButtonGroup.Checked = true;
                for (var i = 0; i < _comboBoxGroups.Items.Count; i++)
                {
                    if (_comboBoxGroups.Items[i].ToString() != value.GetName()) continue;
                    _comboBoxGroups.SelectedIndex = i;
                    break;
                }
            }
        }

        public List<IamUser> IamUsers
        {
            set
            {
                _usersList = value;
                if (value == null) return;

                // Unlike the group list, this also re-enables the user combo, which IsNew set to
                // false may have disabled; users are drawn with image 0.
                _comboBoxUsers.Clear();
                _comboBoxUsers.Enabled = true;

                foreach (var user in value)
                {
                    _comboBoxUsers.AddItem(user.GetName(), 0);
                }
                if (_comboBoxUsers.Items.Count > 0) _comboBoxUsers.SelectedIndex = 0;
            }
        }

        public IamUser IamUser
        {
            get
            {
                // Mirrors IamGroup: null unless the user button is checked, otherwise the first
                // case-insensitive match in the stored user list.
                if (_radioButtonUser.Checked == false) return null;

                var userName = _comboBoxUsers.SelectedItem.ToString();
                foreach (var user in _usersList)
                    if (userName.Equals(user.GetName(), StringComparison.InvariantCultureIgnoreCase))
                        return user;
                return null;
            }
            set
            {
                if (value == null) return;

                _radioButtonUser.Checked = true;
                for (var i = 0; i < _comboBoxUsers.Items.Count; i++)
                {
                    if (_comboBoxUsers.Items[i].ToString() != value.GetName()) continue;
                    _comboBoxUsers.SelectedIndex = i;
                    break;
                }
            }
        }

        public bool IsUserSelected
        {
            get { return _radioButtonUser.Checked; }
        }

        public bool IsNew
        {
            set
            {
                // False locks the name, the user/group choice and both combo boxes so only the
                // policy text can change; true enables the radio buttons and name box but leaves
                // the combo boxes as RadioButtonCheckChanged set them.
                _radioButtonGroup.Enabled = value;
                _radioButtonUser.Enabled = value;
                _tbPolicyName.Enabled = value;
                if (value == false)
                {
                    _comboBoxGroups.Enabled = _comboBoxUsers.Enabled = value;
                }
                Text = value ? Properties.Resources.strCreatePolicy : Properties.Resources.strEditPolicy;
            }
        }
        private bool IsCreating
        {
            // Creation is inferred from the name box being enabled, so this is true until IsNew is
            // set to false.
            get { return _tbPolicyName.Enabled; }
        }
        #endregion

        #region Constructor

        public EditPolicy()
        {
            _components = null;
            InitializeComponent();
        }
        #endregion

        #region Private methods

        /// <summary>
        /// Shows a warning, focuses the offending control and returns false when the trimmed name
        /// is empty or the checked principal type has no combo selection; a name of "   " fails the
        /// first check.
        /// </summary>
        private bool ValidateDialog()
        {
            if (string.IsNullOrEmpty(_tbPolicyName.Text.Trim()))
            {
                MessageBox.Show(this, Properties.Resources.strSpecifyPolicyName, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                _tbPolicyName.Focus();
                _tbPolicyName.SelectAll();
                return false;
            }

            if ((_radioButtonGroup.Checked && _comboBoxGroups.SelectedIndex < 0) ||
                (_radioButtonUser.Checked && _comboBoxUsers.SelectedIndex < 0))
            {
                MessageBox.Show(this, Properties.Resources.strSpecifyUserOrGroupForPolicy, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                if (_radioButtonGroup.Checked)
                    _comboBoxGroups.Focus();
                else
                    _comboBoxUsers.Focus();
                return false;
            }
            return true;
        }

        #endregion

        #region Events

        /// <summary>
        /// Handles the Click event of the btnOK control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        protected override void btnOk_Click(object sender, EventArgs e)
        {
            // This override never calls the base handler, so the base dialog's background save is
            // not used here; DialogResult None keeps the modal form open after failed validation.
            if (ValidateDialog() == false)
            {
                DialogResult = DialogResult.None;
                return;
            }
           
            Cursor = Cursors.WaitCursor;
            // The creation path uses PolicyName, PolicyText and the chosen principal; the edit
            // path uses the internal PolicyOwner and Policy fields, which the caller must assign.
            if (IsCreating) // creation
            {
                var currentPolicyName = PolicyName;
                var json = PolicyText;

                try
                {
                    if (IsUserSelected)
                    {
                        var user = IamUser;
                        // The policy is added through the IamUser held by the first tree node
                        // whose user name matches, not through the object taken from the combo
                        // list.
                        foreach (UserNode userNode in UserNodes)
                        {
                            if (userNode.IamUser.GetName() != user.GetName()) continue;
                            userNode.IamUser.AddPolicy(currentPolicyName, json);
                            break;
                        }
                    }
                    else
                    {
                        var group = IamGroup;
                        // The returned policy is wrapped as a PolicyItem on the first GroupNode
                        // holding this same group object by reference; nodes of other types are
                        // skipped.
                        var groupPolicy = group.AddPolicy(currentPolicyName, json);

                        foreach (BaseNode node in GroupNodes)
                        {
                            var groupNode = node as GroupNode;
                            if (groupNode == null) continue;
                            if (groupNode.IamGroup != group) continue;
                            groupNode.Policies.Add(new PolicyItem(groupPolicy));
                            break;

                        }
                    }
                    DialogResult = DialogResult.OK;
                }
                catch (Exception ex)
                {
                    ErrorLogger.Error6("EditGroupPolicy.btnCreate_Click()", ex);
                    // The cursor is reset before the message box, and DialogResult None keeps the
                    // dialog open so the user can correct the input and retry.
                    Cursor = Cursors.Default;
                    MessageBox.Show(this, ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);

                    DialogResult = DialogResult.None;
                }
            }
            else
            {
                // Deleted becomes true only through the base delete handler after the user
                // confirms; otherwise the edited text replaces the policy document.
                if (Deleted)
                {
                    try
                    {
                        PolicyOwner.DeletePolicy(Policy);
                        DialogResult = DialogResult.OK;
                    }
                    catch (Exception ex)
                    {
                        ErrorLogger.Error6("EditGroupPolicy.btnCreate_Click()", ex);
                        Cursor = Cursors.Default;
                        MessageBox.Show(this, ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        DialogResult = DialogResult.None;
                    }
                }
                else
                {
                    try
                    {
                        Policy.SetDocument(PolicyText);
                        DialogResult = DialogResult.OK;
                    }
                    catch (Exception ex)
                    {
                        ErrorLogger.Error6("EditGroupPolicy.btnCreate_Click()", ex);
                        Cursor = Cursors.Default;
                        MessageBox.Show(this, ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        DialogResult = DialogResult.None;
                    }
                }                
            }
            // Reached on every path, including the failures caught above, so the wait cursor does
            // not outlast the click.
            Cursor = Cursors.Default;
        }

        protected override void deleteButton_Click(object sender, EventArgs e)
        {
            // Delete is refused under the same checks as OK; the base handler then chooses between
            // saving and marking the policy deleted.
            if (ValidateDialog() == false)
            {
                return;
            }

            base.deleteButton_Click(sender, e);
        }

        /// <summary>
        /// Radio button on checking change handler.
        /// Enables/disable comboboxed with users/groups depends on selected radio button. 
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void RadioButtonCheckChanged(object sender, EventArgs e)
        {
            // Wired only to the group button's CheckedChanged; because sibling radio buttons
            // uncheck each other, that event fires on every switch and keeps both combo boxes in
            // step.
            _comboBoxGroups.Enabled = _radioButtonGroup.Checked;
            _comboBoxGroups.Visible = _radioButtonGroup.Checked;

            _comboBoxUsers.Enabled = _radioButtonUser.Checked;
            _comboBoxUsers.Visible = _radioButtonUser.Checked;
        }
        #endregion

        #region Form designer generated code

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources
        /// </summary>
        /// <param name="disposing"><c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes this class's own container, which owns the image list; the base class
            // disposes its separate container.
            if (disposing && (_components != null))
            {
                _components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The user button starts checked, both combo boxes share one image list whose image 0 is
        /// the user icon and image 1 the group icon, and each SetChildIndex call with 0 moves its
        /// control to the front, so controls handled later end up on top.
        /// </summary>
        private void InitializeComponent()
        {
            this._components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditPolicy));
            this._loadPolicyLabel = new System.Windows.Forms.Label();
            this._comboBoxGroups = new ImageComboBox();
            this._imageList = new System.Windows.Forms.ImageList(this._components);
            this._radioButtonUser = new System.Windows.Forms.RadioButton();
            this._radioButtonGroup = new System.Windows.Forms.RadioButton();
            this._comboBoxUsers = new ImageComboBox();
            this._separatorLabel = new System.Windows.Forms.Label();
            this._headerLabel = new System.Windows.Forms.Label();
            this._iconPictureBox = new System.Windows.Forms.PictureBox();
            this._tbPolicyName = new System.Windows.Forms.TextBox();
            this._policyNameLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this._iconPictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // _diffIndicatorPictureBox
            // 
            resources.ApplyResources(this._diffIndicatorPictureBox, "_diffIndicatorPictureBox");
            // 
            // deleteButton
            // 
            resources.ApplyResources(this.deleteButton, "deleteButton");
            // 
            // _blockControl
            // 
            resources.ApplyResources(this._blockControl, "_blockControl");
            // 
            // _policyEditor
            // 
            resources.ApplyResources(this._policyEditor, "_policyEditor");
            // 
            // label1
            // 
            resources.ApplyResources(this.bottomLine, "label1");
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "_btnOk");
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "eCancel_");
            // 
            // _loadPolicyLabel
            // 
            resources.ApplyResources(this._loadPolicyLabel, "_loadPolicyLabel");
            this._loadPolicyLabel.Name = "_loadPolicyLabel";
            // 
            // _comboBoxGroups
            // 
            this._comboBoxGroups.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this._comboBoxGroups.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this._comboBoxGroups, "_comboBoxGroups");
            this._comboBoxGroups.FormattingEnabled = true;
            this._comboBoxGroups.Images = this._imageList;
            this._comboBoxGroups.Name = "_comboBoxGroups";
            // 
            // _imageList
            // 
            this._imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("_imageList.ImageStream")));
            this._imageList.TransparentColor = System.Drawing.Color.Transparent;
            this._imageList.Images.SetKeyName(0, "UserGreen_16.png");
            this._imageList.Images.SetKeyName(1, "GroupGreen_16.png");
            // 
            // _radioButtonUser
            // 
            resources.ApplyResources(this._radioButtonUser, "_radioButtonUser");
            this._radioButtonUser.Checked = true;
            this._radioButtonUser.Name = "_radioButtonUser";
            this._radioButtonUser.TabStop = true;
            this._radioButtonUser.UseVisualStyleBackColor = true;
            // 
            // _radioButtonGroup
            // 
            resources.ApplyResources(this._radioButtonGroup, "_radioButtonGroup");
            this._radioButtonGroup.Name = "_radioButtonGroup";
            this._radioButtonGroup.UseVisualStyleBackColor = true;
            this._radioButtonGroup.CheckedChanged += new System.EventHandler(this.RadioButtonCheckChanged);
            // 
            // _comboBoxUsers
            // 
            this._comboBoxUsers.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this._comboBoxUsers.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this._comboBoxUsers, "_comboBoxUsers");
            this._comboBoxUsers.FormattingEnabled = true;
            this._comboBoxUsers.Images = this._imageList;
            this._comboBoxUsers.Name = "_comboBoxUsers";
            // 
            // _separatorLabel
            // 
            resources.ApplyResources(this._separatorLabel, "_separatorLabel");
            this._separatorLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this._separatorLabel.Name = "_separatorLabel";
            // 
            // _headerLabel
            // 
            resources.ApplyResources(this._headerLabel, "_headerLabel");
            this._headerLabel.Name = "_headerLabel";
            // 
            // _iconPictureBox
            // 
            this._iconPictureBox.Image = Properties.Resources.policy_32;
            resources.ApplyResources(this._iconPictureBox, "_iconPictureBox");
            this._iconPictureBox.Name = "_iconPictureBox";
            this._iconPictureBox.TabStop = false;
            // 
            // _tbPolicyName
            // 
            resources.ApplyResources(this._tbPolicyName, "_tbPolicyName");
            this._tbPolicyName.Name = "_tbPolicyName";
            // 
            // _policyNameLabel
            // 
            resources.ApplyResources(this._policyNameLabel, "_policyNameLabel");
            this._policyNameLabel.Name = "_policyNameLabel";
            // 
            // EditPolicy
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._separatorLabel);
            this.Controls.Add(this._headerLabel);
            this.Controls.Add(this._iconPictureBox);
            this.Controls.Add(this._tbPolicyName);
            this.Controls.Add(this._policyNameLabel);
            this.Controls.Add(this._comboBoxUsers);
            this.Controls.Add(this._loadPolicyLabel);
            this.Controls.Add(this._comboBoxGroups);
            this.Controls.Add(this._radioButtonUser);
            this.Controls.Add(this._radioButtonGroup);
            this.Name = "EditPolicy";
            this.Controls.SetChildIndex(this._policyEditor, 0);
            this.Controls.SetChildIndex(this._blockControl, 0);
            this.Controls.SetChildIndex(this.ButtonsPanel, 0);
            this.Controls.SetChildIndex(this._diffIndicatorPictureBox, 0);
            this.Controls.SetChildIndex(this.deleteButton, 0);
            this.Controls.SetChildIndex(this._radioButtonGroup, 0);
            this.Controls.SetChildIndex(this._radioButtonUser, 0);
            this.Controls.SetChildIndex(this._comboBoxGroups, 0);
            this.Controls.SetChildIndex(this._loadPolicyLabel, 0);
            this.Controls.SetChildIndex(this._comboBoxUsers, 0);
            this.Controls.SetChildIndex(this._policyNameLabel, 0);
            this.Controls.SetChildIndex(this._tbPolicyName, 0);
            this.Controls.SetChildIndex(this._iconPictureBox, 0);
            this.Controls.SetChildIndex(this._headerLabel, 0);
            this.Controls.SetChildIndex(this._separatorLabel, 0);
            ((System.ComponentModel.ISupportInitialize)(this._iconPictureBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        #region Fields

        /// <summary>
        /// Lists last passed to IamUsers and IamGroups, searched by the IamUser and IamGroup
        /// getters.
        /// </summary>
        private List<IamUser> _usersList;
        private List<IamGroup> _groupsList;

        /// <summary>
        /// Assigned by the caller: the node collections are searched when creating, while
        /// PolicyOwner and Policy are used when editing or deleting.
        /// </summary>
        internal TreeNodeCollection UserNodes;
        internal TreeNodeCollection GroupNodes;
        internal IamPrincipal PolicyOwner;
        internal IamPolicy Policy;

        private IContainer _components;
        private Label _loadPolicyLabel;
        private ImageComboBox _comboBoxUsers;
        private RadioButton _radioButtonUser;
        private RadioButton _radioButtonGroup;
        private ImageComboBox _comboBoxGroups;
        private Label _separatorLabel;
        private Label _headerLabel;
        private PictureBox _iconPictureBox;
        private TextBox _tbPolicyName;
        private Label _policyNameLabel;
        private ImageList _imageList;
        #endregion
    }
}

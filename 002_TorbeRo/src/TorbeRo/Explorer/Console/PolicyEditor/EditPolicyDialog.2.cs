/*
 * Hosts the policy editor and runs the policy service calls on two background workers so the form
 * stays responsive. On load, m_addWorker runs LoadPolicyOperation and then fills the editor from
 * m_policyInfo. On apply or save, ShowDialogHandler snapshots the editor text and starts
 * m_userGroupsWorker, which runs ApplyPolicyOperation while a blocking overlay covers the form.
 * m_closeDialog carries the decision to close across that asynchronous apply, and onClosing
 * cancels whichever worker is still busy. Template names are offered through a context submenu and
 * routed to the current statement control.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using TorbeRo.Explorer.Console.Dialogs;
using TorbeRo.Explorer.Console.IAM;
using TorbeRo.Explorer.Console.Properties;

namespace TorbeRo.Explorer.Console.PolicyEditor
{
	/// <summary>
	/// Summary description for EditPolicyDialog.
	/// </summary>
	public class EditPolicyDialog : BaseDialog, IWin32DialogWindow
	{
		private IContainer components;

		public string PolicyText
		{
			get { return policyDetailEditor.GetText(); }
			set { policyDetailEditor.SetText(value); }
		}

		public PolicyHolder PolicyInfo
		{
			get { return m_policyInfo; }
			set
			{
				m_policyInfo = value;
				policyDetailEditor.SetPolicyInfo(m_policyInfo);
			}
		}

		public Policy Policy
		{
			get { return policyDetailEditor.GetPolicy(); }
			set { policyDetailEditor.SetPolicy(value); }
		}

		public bool DeletePolicyConfirmed
		{
			get { return m_deletePolicy; }
		}

		private BackgroundWorker m_addWorker;
		private ContextMenuStrip statementContextMenuStrip;
		private ToolStripMenuItem applyAll;
		private ToolStripMenuItem addStatement;
		private ToolStripMenuItem removeStatement;
		protected Button userGroupsButton;
		private BackgroundWorker m_userGroupsWorker;
		protected Label m_controlLabel;
		protected Shared.Controls.BlockControl m_controlBlock;
		protected TorbeRo.Explorer.Console.IAM.PolicyEditor policyDetailEditor;

		private List<string> m_templatePolicies;
		private LoadPolicyOperation m_loadOperation;
		private ApplyPolicyOperation m_applyOperation;
		/// <summary>
		/// A copy of the editor text taken on the UI thread, so the apply worker never reads the
		/// editor control from its own thread.
		/// </summary>
		private string m_policyText;

		private PolicyHolder m_policyInfo;
		/// <summary>
		/// Set by the apply handler so the dialog closes once the asynchronous apply succeeds;
		/// cleared on cancel or error.
		/// </summary>
		private bool m_closeDialog;
		/// <summary>
		/// Becomes true only when the user answers Yes to the deletion prompt; nothing in this
		/// dialog resets it.
		/// </summary>
		private bool m_deletePolicy;
		private Control m_statementContext;

		public EditPolicyDialog()
		{
			m_templatePolicies = new List<string>()
				{
				EditPolicyDialogResources.s_AllAdministrativePolicy,
				EditPolicyDialogResources.s_AllPoliciesPolicy,
				EditPolicyDialogResources.s_AlllIAMPermissionsPolicy,
				EditPolicyDialogResources.s_AlllIAMResourcesPolicy,
				EditPolicyDialogResources.s_AllowChangeUserCredetnialsPolicy,
				EditPolicyDialogResources.s_AllowCreateUsersAccessKeysPolicy,
				EditPolicyDialogResources.s_AllowViewDescribeGroupsUserPolicy,
				EditPolicyDialogResources.s_AllS3PermissionsUserPolicy,
				EditPolicyDialogResources.s_ListBucketsOnlyUserPolicy,
				EditPolicyDialogResources.s_ListObjectsOnlyPolicy,
				EditPolicyDialogResources.s_MachineSyncPolicy,
				EditPolicyDialogResources.s_ModifyPermissionsPolicy,
				EditPolicyDialogResources.s_PowerUserAccessPolicy,
				EditPolicyDialogResources.s_RestrictAccessToCompanyBucketsPolicy,
				EditPolicyDialogResources.s_RestrictAccessToCompanyIP,
				EditPolicyDialogResources.s_VPCDenyAll,
				EditPolicyDialogResources.s_ViewEditPermissionsPolicy,
				EditPolicyDialogResources.s_ViewOnlyAccessPolicy,
				EditPolicyDialogResources.s_ViewTheOwnerUserPolicy,
				EditPolicyDialogResources.s_WriteAccessPolicy,
				EditPolicyDialogResources.s_WriteOncePolicy,
				EditPolicyDialogResources.s_WriteOnlyPolicy,
				EditPolicyDialogResources.s_WriteToCompanyIP,
				EditPolicyDialogResources.s_ReadOnlyAccessPolicy,
				EditPolicyDialogResources.s_FullAccessPolicy
			};
			m_policyText = string.Empty;
			components = null;
			// InitializeComponent must run first, since initContextMenu adds items to the applyAll
			// menu it creates. SetDialog(this) then replaces the null dialog that
			// InitializeComponent gave the editor.
			InitializeComponent();
			m_controlBlock.BringToFront();
			initContextMenu();
			policyDetailEditor.SetDialog(this);
		}

		public static string AwsArnToFriendlyName(List<string> awsArnList)
		{
			// A null list yields an empty string.
			string fullName = string.Empty;

			if (awsArnList == null)
				return fullName;

			foreach (string arn in awsArnList)
				fullName += arn + Resources.strComma;

			// Each entry is followed by the comma resource. The trims then drop surrounding
			// whitespace and any trailing commas, so the separator after the last entry disappears
			// whenever it is made of commas and spaces.
			if (fullName.Length > 1)
				fullName = fullName.Trim().TrimEnd(new[] {','});

			return fullName;
		}

		private void initContextMenu()
		{
			foreach (string policyName in m_templatePolicies)
			{
				ToolStripMenuItem policyTemplateItem = new ToolStripMenuItem(policyName);
				policyTemplateItem.Font = new System.Drawing.Font(@"Tahoma", 8.25F, System.Drawing.FontStyle.Regular,
					System.Drawing.GraphicsUnit.Point, (((byte) (204))));
				// The Tag keeps the template name that policyTemplateItem_Click reads back from
				// the clicked item.
				policyTemplateItem.Tag = policyName;
				policyTemplateItem.Click += policyTemplateItem_Click;
				applyAll.DropDownItems.Add(policyTemplateItem);
			}
		}

		private void ShowDialogHandler()
		{
			// Without policy info there is nothing to apply, so the dialog only closes when the
			// apply handler asked for it.
			if (m_policyInfo == null)
			{
				if (m_closeDialog)
					Close();
				return;
			}

			policyDetailEditor.Enabled = false;
			cancelButton.Enabled = false;
			userGroupsButton.Enabled = false;

			m_controlBlock.Visible = true;
			m_controlBlock.BringToFront();
			m_controlBlock.Update();
			// Update forces the overlay to paint before the worker starts, instead of waiting for
			// the next idle paint.
			Update();

			m_policyText = PolicyText;
			m_userGroupsWorker.RunWorkerAsync();
		}

		private void onLoadPolicy(object sender, DoWorkEventArgs e)
		{
			m_loadOperation = new LoadPolicyOperation(m_policyInfo);
			m_loadOperation.Run();
			if (m_loadOperation.LastError != null)
			{
				// Rethrowing makes BackgroundWorker hand the failure to onLoadPolicyCompleted as
				// e.Error.
				throw new Exception(m_loadOperation.LastError.Message, m_loadOperation.LastError);
			}
			if (m_addWorker.CancellationPending) e.Cancel = true;
		}

		private void onLoadPolicyCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			// Once the form is hidden or closed, the result is ignored. After an error, the editor
			// and buttons disabled in OnFormLoad stay disabled.
			if (!Visible) return;
			if (e.Cancelled) return;
			if (e.Error != null)
			{
				MessageBox.Show(this, e.Error.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
				m_controlLabel.Visible = false;
			}
			else
			{
				// The editor text is rebuilt from the loaded policy info, replacing what the user
				// saw before loading finished.
				string policyText = m_policyInfo.CreatePolicy(null);
				PolicyText = policyText;

				policyDetailEditor.Enabled = true;
				cancelButton.Enabled = true;
				userGroupsButton.Enabled = true;
				m_controlLabel.Visible = false;
				policyDetailEditor.AddSelectedResource();
			}
		}

		private void onApplyTemplate(object sender, DoWorkEventArgs e)
		{
			m_applyOperation = new ApplyPolicyOperation(m_policyInfo, new PolicyDocument(m_policyText));
			m_applyOperation.Run();

			if (m_applyOperation.LastError != null)
			{
				throw new Exception(m_applyOperation.LastError.Message, m_applyOperation.LastError);
			}
			if (m_userGroupsWorker.CancellationPending) e.Cancel = true;
		}

		private void onApplyTemplateCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			if (!Visible) return;
			// A cancelled or failed apply clears m_closeDialog, so a later apply does not close
			// the form unless it sets the flag again.
			if (e.Cancelled)
			{
				m_closeDialog = false;
				return;
			}

			if (e.Error != null)
			{
				MessageBox.Show(this, e.Error.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);

				policyDetailEditor.Enabled = true;
				cancelButton.Enabled = true;
				userGroupsButton.Enabled = true;

				m_controlBlock.Visible = false;
				m_controlBlock.SendToBack();
				m_closeDialog = false;
			}
			else
			{
				policyDetailEditor.Enabled = true;
				cancelButton.Enabled = true;
				userGroupsButton.Enabled = true;

				m_controlBlock.Visible = false;
				m_controlBlock.SendToBack();

				if (m_closeDialog)
					Close();
			}
		}

		private void OnFormLoad(object sender, EventArgs e)
		{
			// Without policy info, no load runs, and the loading label and the save button are
			// hidden.
			if (m_policyInfo == null)
			{
				m_controlLabel.Visible = false;
				userGroupsButton.Visible = false;
				return;
			}

			policyDetailEditor.Enabled = false;
			cancelButton.Enabled = false;
			userGroupsButton.Enabled = false;

			m_addWorker.RunWorkerAsync();
		}

		private void onClosing(object sender, FormClosingEventArgs e)
		{
			if (m_addWorker.IsBusy)
			{
				if (m_loadOperation != null)
					m_loadOperation.Cancel();
				m_addWorker.CancelAsync();
			}

			if (m_userGroupsWorker.IsBusy)
			{
				// The apply worker is only cancelled when its operation object exists; the load
				// worker is cancelled whether or not its operation was created.
				if (m_applyOperation != null)
				{
					m_applyOperation.Cancel();
					m_userGroupsWorker.CancelAsync();
				}
			}
		}

		private void policyTemplateItem_Click(object sender, EventArgs e)
		{
			string text = (string) ((ToolStripMenuItem) sender).Tag;
			// A statement control that is not itself a template target hands the template to its
			// parent; any other context makes the click do nothing.
			if (m_statementContext is IPolicyTemplateTarget)
				((IPolicyTemplateTarget) m_statementContext).AddPolicyTemplate(text);
			else if (m_statementContext is PolicyStatementControl)
				((IPolicyTemplateTarget) m_statementContext.Parent).AddPolicyTemplate(text);
		}

		private void menuProperties_Click(object sender, EventArgs e)
		{
		}

		protected virtual void OnClickApplyButton(object sender, EventArgs e)
		{
			// Both apply paths set DialogResult to None, so the dialog stays open while the worker
			// runs and onApplyTemplateCompleted closes it after a successful apply. Answering No
			// to the deletion prompt also keeps the dialog open.
			if (policyDetailEditor.IsNewPolicy())
			{
				if (m_policyInfo == null)
					return;
				m_closeDialog = true;
				ShowDialogHandler();
				DialogResult = DialogResult.None;
				return;
			}

			if (policyDetailEditor.IsDirtyPolicy())
			{
				if (
					System.Windows.Forms.MessageBox.Show(this, Resources.strDoYouWantDeletePolicy, Text,
						System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Warning,
						System.Windows.Forms.MessageBoxDefaultButton.Button2) == System.Windows.Forms.DialogResult.Yes)
					m_deletePolicy = true;
				else
					DialogResult = System.Windows.Forms.DialogResult.None;
				return;
			}

			if (m_policyInfo == null)
			{
				return;
			}
			m_closeDialog = true;
			ShowDialogHandler();
			DialogResult = System.Windows.Forms.DialogResult.None;
		}

		protected virtual void OnClickSaveButton(object sender, EventArgs e)
		{
			// Unlike apply, save never sets m_closeDialog, so a successful save leaves the dialog
			// open.
			if (policyDetailEditor.IsNewPolicy())
			{
				ShowDialogHandler();
				return;
			}

			if (policyDetailEditor.IsDirtyPolicy())
			{
				if (
					System.Windows.Forms.MessageBox.Show(this, Resources.strDoYouWantDeletePolicy, Text,
						System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Warning,
						System.Windows.Forms.MessageBoxDefaultButton.Button2) == System.Windows.Forms.DialogResult.Yes)
					m_deletePolicy = true;
				return;
			}

			ShowDialogHandler();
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
		/// The OK button is wired to OnClickApplyButton and userGroupsButton to OnClickSaveButton.
		/// Both are virtual, so a subclass's overrides receive the clicks.
		/// </summary>
		private void InitializeComponent()
		{
			components = new Container();
			ComponentResourceManager resources = new ComponentResourceManager(typeof (EditPolicyDialog));
			m_controlLabel = new Label();
			m_addWorker = new BackgroundWorker();
			statementContextMenuStrip = new ContextMenuStrip(components);
			applyAll = new ToolStripMenuItem();
			removeStatement = new ToolStripMenuItem();
			addStatement = new ToolStripMenuItem();
			userGroupsButton = new Button();
			m_userGroupsWorker = new BackgroundWorker();
			m_controlBlock = new Shared.Controls.BlockControl();
			policyDetailEditor = new TorbeRo.Explorer.Console.IAM.PolicyEditor();
			statementContextMenuStrip.SuspendLayout();
			SuspendLayout();
			// 
			// okButton
			// 
			resources.ApplyResources(okButton, "okButton");
			resources.ApplyResources(cancelButton, "cancelButton");
			okButton.Click += OnClickApplyButton;
			// 
			// applyButton
			// 
			resources.ApplyResources(applyButton, "applyButton");
			// 
			// m_controlLabel
			// 
			resources.ApplyResources(m_controlLabel, "m_controlLabel");
			m_controlLabel.BackColor = System.Drawing.SystemColors.Window;
			m_controlLabel.Name = "m_controlLabel";
			// 
			// m_addWorker
			// 
			m_addWorker.WorkerSupportsCancellation = true;
			m_addWorker.DoWork += onLoadPolicy;
			m_addWorker.RunWorkerCompleted += onLoadPolicyCompleted;
			// 
			// statementContextMenuStrip
			// 
			statementContextMenuStrip.Items.AddRange(new ToolStripItem[] {applyAll, removeStatement, addStatement});
			statementContextMenuStrip.Name = "addUserGroupContextMenuStrip";
			resources.ApplyResources(statementContextMenuStrip, "addUserGroupContextMenuStrip");
			// 
			// applyAll
			// 
			applyAll.Name = "applyAll";
			resources.ApplyResources(applyAll, "applyAll");
			// 
			// removeStatements
			// 
			removeStatement.Name = "removeStatements";
			resources.ApplyResources(removeStatement, "removeStatements");
			removeStatement.Click += menuProperties_Click;
			// 
			// addStatement
			// 
			addStatement.Name = "addStatements";
			resources.ApplyResources(addStatement, "addStatements");
			// 
			// userGroupsButton
			// 
			resources.ApplyResources(userGroupsButton, "userGroupsButton");
			userGroupsButton.Name = "userGroupsButton";
			userGroupsButton.UseVisualStyleBackColor = true;
			userGroupsButton.Click += OnClickSaveButton;
			// 
			// m_userGroupsWorker
			// 
			m_userGroupsWorker.WorkerSupportsCancellation = true;
			m_userGroupsWorker.DoWork += onApplyTemplate;
			m_userGroupsWorker.RunWorkerCompleted += onApplyTemplateCompleted;
			// 
			// m_controlBlock
			// 
			resources.ApplyResources(m_controlBlock, "statmentsTree");
			m_controlBlock.BackColor = System.Drawing.SystemColors.Control;
			m_controlBlock.Name = "statmentsTree";
			m_controlBlock.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// policyDetailEditor1
			// 
			resources.ApplyResources(policyDetailEditor, "policyDetailEditor1");
			policyDetailEditor.Name = "policyDetailEditor1";
			policyDetailEditor.SetDialog(null);
			policyDetailEditor.SetText(string.Empty);
			// 
			// EditPolicyDialog
			// 
			AcceptButton = null;
			resources.ApplyResources(this, "$this");
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			CancelButton = null;
			Controls.Add(policyDetailEditor);
			Controls.Add(userGroupsButton);
			Controls.Add(m_controlLabel);
			Controls.Add(m_controlBlock);
			FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
			MaximizeBox = true;
			Name = "$this";
			Load += OnFormLoad;
			FormClosing += onClosing;
			Controls.SetChildIndex(m_controlBlock, 0);
			Controls.SetChildIndex(cancelButton, 0);
			Controls.SetChildIndex(okButton, 0);
			Controls.SetChildIndex(applyButton, 0);
			Controls.SetChildIndex(m_controlLabel, 0);
			Controls.SetChildIndex(userGroupsButton, 0);
			Controls.SetChildIndex(policyDetailEditor, 0);
			statementContextMenuStrip.ResumeLayout(false);
			ResumeLayout(false);
		}

		/// <summary>
		/// The interface's ShowDialog forwards to Form.ShowDialog so callers can show the dialog
		/// through the interface.
		/// </summary>
		DialogResult IWin32DialogWindow.ShowDialog(IWin32Window owner)
		{
			return ShowDialog(owner);
		}
	}
}

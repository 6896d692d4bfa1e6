using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Amazon.Runtime;
using TorbeRo.Explorer.Console.Options;
using TorbeRo.Explorer.Console.Properties;
using TorbeRo.Shared.Dialogs;

namespace TorbeRo.Explorer.Console.IAM
{
	/// <summary>
	/// The IAM users and groups of an S3 account with their inline policies: a policy is created
	/// from a user's or group's menu, edited or deleted by opening it.
	/// </summary>
	public class AccessManager : Form
	{
		private readonly IamService m_service;
		private readonly TreeView m_tree = new TreeView { Dock = DockStyle.Left, Width = 220, HideSelection = false };
		private readonly ListBox m_policies = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false };
		private readonly PrincipalsNode m_users;
		private readonly PrincipalsNode m_groups;

		public AccessManager(CloudSession session)
		{
			m_service = IamService.Create(session.GetCredentials(), (ClientConfig)session.GetConfig());
			Text = Resources.strIamUsersAndGroups + " - " + session;
			Icon = OptionsFactory.ProductIcon;
			Width = 640;
			Height = 420;
			m_users = new PrincipalsNode(Resources.strUsers, false, this);
			m_groups = new PrincipalsNode(Resources.strGroups, true, this);
			m_tree.Nodes.Add(m_users);
			m_tree.Nodes.Add(m_groups);
			var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true, FlowDirection = FlowDirection.RightToLeft };
			var editButton = new Button { Text = Resources.strEditPolicy, AutoSize = true };
			var addButton = new Button { Text = Resources.strAddNewPolicy, AutoSize = true };
			editButton.Click += delegate { EditSelectedPolicy(); };
			addButton.Click += delegate
			{
				var node = m_tree.SelectedNode as PolicyOwnerNode;
				if (node != null)
					CreatePolicy(node);
			};
			buttons.Controls.Add(editButton);
			buttons.Controls.Add(addButton);
			Controls.Add(m_policies);
			Controls.Add(m_tree);
			Controls.Add(buttons);
			m_tree.BeforeExpand += (sender, e) => Try(() => ((BaseNode)e.Node).OnBeforeExpand(e));
			m_tree.AfterSelect += delegate { ShowPolicies(); };
			m_tree.NodeMouseClick += NodeMouseClick;
			m_policies.DoubleClick += delegate { EditSelectedPolicy(); };
		}

		public IamService Service
		{
			get { return m_service; }
		}

		public TreeView Tree
		{
			get { return m_tree; }
		}

		public ListBox PolicyList
		{
			get { return m_policies; }
		}

		/// <summary>
		/// Creates an inline policy of the user or group (or of another one chosen in the dialog).
		/// </summary>
		public void CreatePolicy(PolicyOwnerNode node)
		{
			using (EditPolicy dialog = PolicyDialog(node))
			{
				dialog.IsNew = true;
				if (dialog.ShowDialog(this) == DialogResult.OK)
					Reload(node);
			}
		}

		/// <summary>
		/// Opens the selected policy; the dialog saves or deletes it.
		/// </summary>
		public void EditSelectedPolicy()
		{
			var node = m_tree.SelectedNode as PolicyOwnerNode;
			var item = m_policies.SelectedItem as PolicyItem;
			if (node == null || item == null)
				return;
			using (EditPolicy dialog = PolicyDialog(node))
			{
				dialog.IsNew = false;
				dialog.PolicyName = item.Policy.Name;
				dialog.PolicyOwner = node.Owner;
				dialog.Policy = item.Policy;
				dialog.PolicySource = item.Policy;
				if (dialog.ShowDialog(this) == DialogResult.OK)
					Reload(node);
			}
		}

		private EditPolicy PolicyDialog(PolicyOwnerNode node)
		{
			var dialog = new EditPolicy();
			var users = new List<IamUser>();
			var groups = new List<IamGroup>();
			Try(() =>
			{
				if (!m_users.IsNodesFilled)
					m_users.OnBeforeExpand(null);
				if (!m_groups.IsNodesFilled)
					m_groups.OnBeforeExpand(null);
			});
			foreach (UserNode user in m_users.Nodes)
				users.Add(user.IamUser);
			foreach (GroupNode group in m_groups.Nodes)
				groups.Add(group.IamGroup);
			dialog.IamUsers = users;
			dialog.IamGroups = groups;
			dialog.UserNodes = m_users.Nodes;
			dialog.GroupNodes = m_groups.Nodes;
			if (node is UserNode)
				dialog.IamUser = ((UserNode)node).IamUser;
			else
				dialog.IamGroup = ((GroupNode)node).IamGroup;
			return dialog;
		}

		private void Reload(PolicyOwnerNode node)
		{
			node.Refresh();
			if (m_tree.SelectedNode == node)
				ShowPolicies();
		}

		private void ShowPolicies()
		{
			m_policies.Items.Clear();
			var node = m_tree.SelectedNode as PolicyOwnerNode;
			if (node != null)
				Try(() => m_policies.Items.AddRange(node.Policies.ToArray()));
		}

		private void NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
		{
			if (e.Button != MouseButtons.Right)
				return;
			m_tree.SelectedNode = e.Node;
			var menu = new ContextMenuStrip();
			((BaseNode)e.Node).PrepareContextMenu(m_tree, (BaseNode)e.Node, ref menu);
			if (menu.Items.Count > 0)
				menu.Show(m_tree, e.Location);
		}

		private void Try(Action action)
		{
			try
			{
				action();
			}
			catch (Exception ex)
			{
				ErrorForm.ShowError(this, ex.Message, ex);
			}
		}
	}
}

using System;
using System.Collections.Generic;
using System.Windows.Forms;
using TorbeRo.Explorer.Console.Properties;

namespace TorbeRo.Explorer.Console.PolicyEditor
{
	/// <summary>
	/// Picks the actions of a statement, group by group (S3 here), or all actions except the
	/// checked ones. Actions no group knows are kept in the user-defined group.
	/// </summary>
	public class SelectActions : TorbeRo.Shared.Dialogs.BaseDialog
	{
		protected static readonly string[] S3Actions =
		{
			"s3:GetObject", "s3:GetObjectVersion", "s3:PutObject", "s3:DeleteObject", "s3:DeleteObjectVersion",
			"s3:GetObjectAcl", "s3:PutObjectAcl", "s3:AbortMultipartUpload", "s3:ListMultipartUploadParts",
			"s3:ListBucket", "s3:ListBucketVersions", "s3:ListBucketMultipartUploads", "s3:ListAllMyBuckets",
			"s3:GetBucketLocation", "s3:CreateBucket", "s3:DeleteBucket", "s3:GetBucketAcl", "s3:PutBucketAcl",
			"s3:GetBucketPolicy", "s3:PutBucketPolicy", "s3:DeleteBucketPolicy"
		};

		protected static readonly string[] IamActions =
		{
			"iam:GetUser", "iam:ListUsers", "iam:ChangePassword", "iam:CreateAccessKey", "iam:ListAccessKeys",
			"iam:DeleteAccessKey", "iam:GetUserPolicy", "iam:PutUserPolicy"
		};

		private readonly List<SelectionGroup> m_groups = new List<SelectionGroup>();
		private readonly ComboBox m_groupBox = new ComboBox { Dock = DockStyle.Top, DropDownStyle = ComboBoxStyle.DropDownList };
		private readonly CheckedListBox m_actions = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true, IntegralHeight = false };
		private readonly CheckBox m_except = new CheckBox { Dock = DockStyle.Bottom, Text = Resources.strAllExcept };

		public SelectActions()
		{
			Text = Resources.strSelectAction;
			AddGroups(m_groups);
			m_groups.Add(new SelectionGroup(Resources.strUserDefined, Resources.strUnknown, new List<NamePair>()));
			var content = new Panel { Dock = DockStyle.Fill, Padding = new Padding(8) };
			content.Controls.Add(m_actions);
			content.Controls.Add(m_groupBox);
			content.Controls.Add(m_except);
			ButtonsPanel.Dock = DockStyle.Bottom;
			Controls.Add(content);
			content.BringToFront();
			FormBorderStyle = FormBorderStyle.Sizable;
			m_groupBox.SelectedIndexChanged += delegate { ShowGroup(); };
			m_actions.ItemCheck += (sender, e) => ((SelectableItem)m_actions.Items[e.Index]).IsChecked = e.NewValue == CheckState.Checked;
			m_actions.DisplayMember = "SecondaryName";
		}

		/// <summary>
		/// The groups of actions offered.
		/// </summary>
		protected virtual void AddGroups(List<SelectionGroup> groups)
		{
			groups.Add(Group("Amazon S3", "s3:", S3Actions));
		}

		protected static SelectionGroup Group(string title, string code, string[] actions)
		{
			var items = new List<NamePair>();
			foreach (string action in actions)
				items.Add(new SelectableItem(action, action, string.Empty));
			return new SelectionGroup(title, code, items);
		}

		/// <summary>
		/// The pair that stands for the action of that name.
		/// </summary>
		public static NamePair ToAction(string name)
		{
			return new NamePair(name);
		}

		/// <summary>
		/// The checked actions; a group whose actions are all checked gives its wildcard.
		/// </summary>
		public List<NamePair> SelectedActions
		{
			get
			{
				var selected = new List<NamePair>();
				foreach (SelectionGroup group in m_groups)
				{
					if (group.Items.Count > 0)
						selected.AddRange(group.GetSelectedItemsOrDefault());
				}
				return selected;
			}
			set
			{
				if (value != null)
				{
					foreach (NamePair action in value)
					{
						SelectionGroup group = m_groups.Find(g => action.SecondaryName.StartsWith(g.Code, StringComparison.OrdinalIgnoreCase));
						(group ?? m_groups[m_groups.Count - 1]).TryCheck(action, true);
					}
				}
			}
		}

		/// <summary>
		/// Sets whether the checked actions are the statement's actions (true) or the ones it
		/// excepts (false).
		/// </summary>
		public void SetUseActions(bool useActions)
		{
			m_except.Checked = !useActions;
		}

		public bool GetUseActions()
		{
			return !m_except.Checked;
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			m_groupBox.Items.Clear();
			foreach (SelectionGroup group in m_groups)
			{
				if (group.Items.Count > 0 || group.Code != Resources.strUnknown)
					m_groupBox.Items.Add(group);
			}
			m_groupBox.SelectedIndex = 0;
		}

		private void ShowGroup()
		{
			var group = (SelectionGroup)m_groupBox.SelectedItem;
			m_actions.Items.Clear();
			foreach (NamePair item in group.Items)
				m_actions.Items.Add(item, ((SelectableItem)item).IsChecked);
		}
	}

	/// <summary>
	/// The picker for policies without principals (IAM users' and groups' policies), which may
	/// grant IAM actions too.
	/// </summary>
	public class SelectActionsAdvanced : SelectActions
	{
		protected override void AddGroups(List<SelectionGroup> groups)
		{
			base.AddGroups(groups);
			groups.Add(Group("AWS Identity and Access Management", "iam:", IamActions));
		}
	}
}

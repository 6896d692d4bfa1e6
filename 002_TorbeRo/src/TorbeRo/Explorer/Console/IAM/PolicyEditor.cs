using System;
using System.ComponentModel;
using System.Windows.Forms;
using TorbeRo.Base;
using TorbeRo.Explorer.Console.PolicyEditor;
using TorbeRo.Explorer.Console.Properties;

namespace TorbeRo.Explorer.Console.IAM
{
	/// <summary>
	/// Edits a policy as a tree of statements (effect, actions, principals, resources,
	/// conditions; clicking a node edits it) or as its JSON text. The text is read into the tree
	/// when the tree is shown, and the tree written into the text when the text is shown.
	/// </summary>
	public class PolicyEditor : UserControl
	{
		public readonly ToolStripMenuItem ToolStripMenuAddNodeClick = new ToolStripMenuItem(Resources.strAdd);
		public readonly ToolStripMenuItem ToolStripMenuAddParamClick = new ToolStripMenuItem(Resources.strConditions);
		public readonly ToolStripMenuItem ToolStripMenuDelNodeClick = new ToolStripMenuItem(Resources.strDelete);

		private readonly Label m_caption = new Label { Dock = DockStyle.Top, AutoSize = true };
		private readonly Label m_loading = new Label { Dock = DockStyle.Top, Text = Resources.strGettingPolicy, Visible = false };
		private readonly TabControl m_tabs = new TabControl { Dock = DockStyle.Fill };
		private readonly TabPage m_treePage = new TabPage(Resources.strPolicy);
		private readonly TabPage m_textPage = new TabPage(Resources.strText);
		private readonly TreeView m_tree = new TreeView { Dock = DockStyle.Fill, HideSelection = false };
		private readonly AwsPolicyDocumentControl m_text = new AwsPolicyDocumentControl { Dock = DockStyle.Fill };
		private ContextMenuStrip m_menu = new ContextMenuStrip();
		private PolicyDocument m_document;
		private PolicySource m_source;
		private string m_originalText;
		private PolicyNode m_menuNode;

		public PolicyEditor()
		{
			m_treePage.Controls.Add(m_tree);
			m_textPage.Controls.Add(m_text);
			m_tabs.TabPages.Add(m_treePage);
			m_tabs.TabPages.Add(m_textPage);
			Controls.Add(m_tabs);
			Controls.Add(m_loading);
			Controls.Add(m_caption);
			m_tabs.Selecting += TabSelecting;
			m_tree.BeforeExpand += (sender, e) => ((PolicyNode)e.Node).OnBeforeExpand(sender, e);
			m_tree.AfterExpand += (sender, e) => ((PolicyNode)e.Node).ShowAddNode(sender, e);
			m_tree.AfterCollapse += (sender, e) => ((PolicyNode)e.Node).HideAddNode(sender, e);
			m_tree.NodeMouseClick += NodeMouseClick;
			ToolStripMenuAddNodeClick.Click += AddNodeClick;
			ToolStripMenuAddParamClick.Click += delegate { EditConditions(m_menuNode); };
			ToolStripMenuDelNodeClick.Click += DelNodeClick;
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CloudAccount Account { get; set; }

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Form ParentDialog { get; set; }

		public string Caption
		{
			get { return m_caption.Text; }
			set { m_caption.Text = value; }
		}

		/// <summary>
		/// Where the policy is loaded from and saved to; the editor shows that it is loading
		/// until HideOtherControls.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public PolicySource PolicySource
		{
			get { return m_source; }
			set
			{
				m_source = value;
				m_loading.Visible = value != null;
			}
		}

		/// <summary>
		/// The policy's JSON, from the view shown.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string PolicyText
		{
			get { return m_tabs.SelectedTab == m_treePage && m_document != null ? m_document.ToString() : m_text.Text; }
			set
			{
				m_originalText = value;
				m_text.Text = value;
				try
				{
					ShowTree(PolicyDocument.Parse(value));
					m_tabs.SelectedTab = m_treePage;
				}
				catch (FormatException)
				{
					m_document = null;
					m_tree.Nodes.Clear();
					m_tabs.SelectedTab = m_textPage;
				}
			}
		}

		public PolicyDocument GetPolicyDocument()
		{
			return PolicyDocument.Parse(PolicyText);
		}

		public void SetPolicyDocument(PolicyDocument document)
		{
			PolicyText = document.ToString();
		}

		public void HideOtherControls()
		{
			m_loading.Visible = false;
		}

		/// <summary>
		/// True when the policy differs from the one loaded or set.
		/// </summary>
		public bool Modified()
		{
			string text = PolicyText;
			return text != m_originalText && Normalize(text) != Normalize(m_originalText);
		}

		/// <summary>
		/// True when there is a stored policy to delete.
		/// </summary>
		public bool CanDelete()
		{
			return m_source != null && m_source.HasPolicy;
		}

		/// <summary>
		/// The text of an effect.
		/// </summary>
		public static string EffectText(PolicyEffect effect)
		{
			return effect == PolicyEffect.Deny ? Resources.strDeny : Resources.strAllow;
		}

		/// <summary>
		/// The bucket whose CloudFront origin access identities the principal picker offers.
		/// </summary>
		public BucketItem2 GetPrincipalSource()
		{
			var bucketPolicy = m_source as BucketPolicySource;
			return bucketPolicy == null ? null : bucketPolicy.Bucket;
		}

		public string GetTitle()
		{
			return Resources.strResource;
		}

		/// <summary>
		/// What a new resource starts with: the bucket's objects for a bucket policy.
		/// </summary>
		public string GetSearchPrefix()
		{
			BucketItem2 bucket = GetPrincipalSource();
			return bucket == null ? string.Format(Resources.strResourceFormat, string.Empty) : string.Format(Resources.strObjectsOnResourcePath, bucket.BucketName);
		}

		private static string Normalize(string text)
		{
			try
			{
				return PolicyDocument.Parse(text).ToString();
			}
			catch (FormatException)
			{
				return text;
			}
		}

		private void ShowTree(PolicyDocument document)
		{
			m_document = document;
			m_tree.BeginUpdate();
			m_tree.Nodes.Clear();
			foreach (NodeTag statement in document.Statements)
				AddStatementNode(statement);
			m_tree.EndUpdate();
		}

		private void AddStatementNode(NodeTag statement)
		{
			var node = new PolicyStatementNode();
			node.ShowPrincipal = m_source is BucketPolicySource || statement.Principals != null;
			node.Editor = m_document;
			((PolicyNode)node).Editor = this;
			m_tree.Nodes.Add(node);
			node.Profile = statement;
			((PolicyNode)node).ExpandProgrammatically();
		}

		/// <summary>
		/// Refuses to show the tree of a text that is not a policy.
		/// </summary>
		private void TabSelecting(object sender, TabControlCancelEventArgs e)
		{
			if (e.TabPage == m_treePage)
			{
				try
				{
					ShowTree(PolicyDocument.Parse(m_text.Text));
				}
				catch (FormatException ex)
				{
					e.Cancel = true;
					MessageBox.Show(this, ex.Message, Resources.strPolicy, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
			}
			else if (m_document != null)
			{
				m_text.Text = m_document.ToString();
			}
		}

		/// <summary>
		/// A left click edits the node; a right click shows what can be done to it.
		/// </summary>
		private void NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
		{
			var node = e.Node as PolicyNode;
			if (node == null)
				return;
			if (e.Button != MouseButtons.Right)
			{
				node.HandleMouseClick(sender, e);
				return;
			}
			m_menuNode = node;
			m_menu.Items.Clear();
			node.BuildContextMenu(this, node, ref m_menu);
			if (m_menu.Items.Count == 0)
			{
				m_menu.Items.Add(ToolStripMenuAddNodeClick);
				if (node is PolicyStatementNode)
					m_menu.Items.Add(ToolStripMenuDelNodeClick);
			}
			m_menu.Show(m_tree, e.Location);
		}

		/// <summary>
		/// On the conditions, opens them; elsewhere adds a statement that allows nothing yet.
		/// </summary>
		private void AddNodeClick(object sender, EventArgs e)
		{
			if (m_menuNode is PolicyRootNode || m_menuNode is RuleNode)
			{
				EditConditions(m_menuNode);
				return;
			}
			if (m_document == null)
				return;
			var statement = new NodeTag();
			m_document.Statements.Add(statement);
			AddStatementNode(statement);
		}

		private void EditConditions(TreeNode node)
		{
			while (node != null && !(node is PolicyRootNode))
				node = node.Parent;
			if (node != null)
				((PolicyRootNode)node).HandleMouseClick(m_tree, null);
		}

		private void DelNodeClick(object sender, EventArgs e)
		{
			if (m_menuNode is PolicyStatementNode)
			{
				m_menuNode.RefreshParents();
			}
			else if (m_menuNode is StatementNode)
			{
				((StatementNode)m_menuNode).RemoveFromPolicy();
			}
			else if (m_menuNode is ValueNode)
			{
				((ValueNode)m_menuNode).DeleteValue();
			}
			else if (m_menuNode is RuleNode)
			{
				((PolicyStatementNode)m_menuNode.Parent.Parent).Profile.Condition.ConditionCollection.Remove(((RuleNode)m_menuNode).Rule);
				m_menuNode.Remove();
			}
		}
	}
}

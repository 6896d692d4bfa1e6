/*
 * Tree nodes for a policy editor tree view: a base node whose expansion is cancelled unless
 * started from code, and subclasses for the conditions root, rule blocks, single values and action
 * lists, plus a two-name pair type. Assigning a node's data property (Profile, Rule, Value,
 * ActionNames) sets its icon and text, and for the root also rebuilds every child from the
 * profile's condition document. Mouse clicks climb the parent chain: value and rule nodes forward
 * to their parent, and the root opens an edit dialog and then reloads its children. Value nodes
 * write edits back into the parent statement's Values list.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using TorbeRo.Explorer.Console.Properties;
using TorbeRo.Explorer.Console.IAM;
using TorbeRo.Explorer.Console.PolicyEditor;
using TorbeRo.Base;

/// <summary>
/// Base node whose virtual hooks do nothing here; subclasses override them, and Editor is handed
/// down to children so they can add the editor's menu items.
/// </summary>
public class PolicyNode : TreeNode
{
	#region Members

	protected NodeTag profile;
	protected TorbeRo.Explorer.Console.IAM.PolicyEditor editor;
	/// <summary>
	/// True only while ExpandProgrammatically runs; OnBeforeExpand cancels any expansion that
	/// happens while it is false.
	/// </summary>
	protected bool isExpanding = false;

	#endregion

	#region Properties

	public virtual NodeTag Profile {
		get { return profile; }
		set { profile = value; }
	}

	public virtual TorbeRo.Explorer.Console.IAM.PolicyEditor Editor {
		get { return editor; }
		set { editor = value; }
	}

	#endregion

	#region Methods

	/// <summary>
	/// The flag is cleared right after Expand returns, so only expansions started here get past
	/// OnBeforeExpand.
	/// </summary>
	public void ExpandProgrammatically()
	{
		isExpanding = true;
		this.Expand();
		isExpanding = false;
	}

	protected virtual void RefreshText()
	{
	}

	public virtual void BuildContextMenu(Control panelProperties, PolicyNode mainNode, ref ContextMenuStrip contextMenu)
	{
	}

	public virtual void OnBeforeExpand(object sender, TreeViewCancelEventArgs e)
	{
		e.Cancel = !isExpanding;
	}

	/// <summary>
	/// Recurses up to the root; every ancestor must be a PolicyNode or the cast throws.
	/// </summary>
	public virtual void RefreshParents()
	{
		if (this.Parent != null)
			((PolicyNode)this.Parent).RefreshParents();
	}

	public virtual void ShowAddNode(object sender, TreeViewEventArgs e)
	{
	}

	public virtual void HideAddNode(object sender, TreeViewEventArgs e)
	{
	}

	public virtual void HandleMouseClick(object sender, TreeNodeMouseClickEventArgs e)
	{
	}

	#endregion
}

//Action
public class ActionsNode : PolicyNode
{
	#region Members

	List<string> m_TempActions;

	#endregion

	#region Properties

	/// <summary>
	/// Only assigning a new list refreshes Text; changing the list in place leaves the label stale.
	/// </summary>
	public List<string> ActionNames {
		get { return m_TempActions; }
		set {
			m_TempActions = value;
			this.ImageIndex = 6;
			this.SelectedImageIndex = 6;
			RefreshText();
		}
	}

	#endregion

	#region Methods

	/// <summary>
	/// Example: names mapping to secondary names X and Y build "X, Y, ", Trim gives "X, Y," and
	/// TrimEnd removes the last comma, giving "X, Y". A null or empty list shows the select-action
	/// prompt.
	/// </summary>
	protected override void RefreshText()
	{
		if (m_TempActions == null || m_TempActions.Count < 1) {
			this.Text = Resources.strSelectAction;
			return;
		}

		this.Text = string.Empty;
		foreach (string s_Temp in m_TempActions) {
			this.Text = this.Text + TorbeRo.Explorer.Console.PolicyEditor.SelectActions.ToAction(s_Temp).SecondaryName + ", ";
		}

		this.Text = this.Text.Trim().TrimEnd(',');
	}

	/// <summary>
	/// Clicking an action node expands its parent from code, which passes the OnBeforeExpand guard.
	/// </summary>
	public override void HandleMouseClick(object sender, TreeNodeMouseClickEventArgs e)
	{
		((PolicyNode)this.Parent).ExpandProgrammatically();
	}

	#endregion
}

public class NamePair
{
	#region Members

	public string note;
	string m_Type = string.Empty;
	string m_Title = string.Empty;

	#endregion

	#region Properties

	/// <summary>
	/// A non-empty primary name also overwrites the secondary name, so the constructor sets
	/// PrimaryName first and SecondaryName second to keep a distinct title.
	/// </summary>
	public string PrimaryName {
		get { return m_Type; }
		set {
			m_Type = value;
			if (!string.IsNullOrEmpty(m_Type))
				m_Title = m_Type;
		}
	}

	public string SecondaryName {
		get { return m_Title; }
		set {
			m_Title = value;
			// Fills the primary name only when it is still empty; an existing primary name is
			// kept.
			if (!string.IsNullOrEmpty(m_Title) && string.IsNullOrEmpty(m_Type))
				m_Type = m_Title;
		}
	}

	#endregion

	#region Constructors

	/// <summary>
	/// Example: ("", "T", v) leaves both names empty after PrimaryName, then SecondaryName "T"
	/// fills both with "T".
	/// </summary>
	public NamePair(string sType, string sTitle, string sValue)
	{
		PrimaryName = sType;
		SecondaryName = sTitle;
		note = sValue;
	}

	public NamePair(string sType) : this(sType, sType, string.Empty)
	{
	}

	public NamePair(string sType, string sValue) : this(sType, sType, sValue)
	{
	}

	#endregion

	#region Methods

	/// <summary>
	/// True if either name matches ignoring case in the invariant culture; both names on this
	/// instance must be non-null because Equals is called on them.
	/// </summary>
	public bool SharesNameWith(NamePair actionType)
	{
		if (PrimaryName.Equals(actionType.PrimaryName, StringComparison.InvariantCultureIgnoreCase) ||
		SecondaryName.Equals(actionType.SecondaryName, StringComparison.InvariantCultureIgnoreCase)) {
			return true;
		}

		return false;
	}

	#endregion
}

/// <summary>
/// Root of the conditions tree; assigning Profile rebuilds all rule and statement children from
/// profile.Condition.
/// </summary>
public class PolicyRootNode : PolicyNode
{
	#region Members

	/// <summary>
	/// One reusable placeholder that ShowAddNode inserts as a sibling and HideAddNode removes, so
	/// the two calls must alternate.
	/// </summary>
	readonly PolicyNode m_CondNewGroup = new PolicyNode() { Text = TextData.StringTable.CachedString45(), ImageIndex = 2, SelectedImageIndex = 2 };

	#endregion

	#region Properties

	public override NodeTag Profile {
		get { return base.Profile; }
		set {
			base.Profile = value;
			this.ImageIndex = 7;
			this.SelectedImageIndex = 7;
			RefreshText();
			_LoadChilds();
		}
	}

	#endregion

	#region Methods

	/// <summary>
	/// Collapses and clears first so children are rebuilt from scratch, and creates a missing
	/// document or collection so AddRule can append later without null checks.
	/// </summary>
	void _LoadChilds()
	{
		this.Collapse();
		this.Nodes.Clear();

		this.ImageIndex = 7;
		this.SelectedImageIndex = 7;

		if (profile.Condition == null)
			profile.Condition = new PolicyDocument2();

		if (profile.Condition.ConditionCollection == null)
			profile.Condition.ConditionCollection = new List<PolicyBlock>();

		foreach (PolicyBlock group in profile.Condition.ConditionCollection) {
			__AddGroupNode(group);
		}
	}

	/// <summary>
	/// Each statement node receives its document, block and condition and is expanded from code;
	/// the rule is expanded last so its statements are visible.
	/// </summary>
	void __AddGroupNode(PolicyBlock group)
	{
		RuleNode ruleNode = new RuleNode();
		ruleNode.Editor = editor;
		ruleNode.Rule = group;
		this.Nodes.Add(ruleNode);
		StatementNode statementNode;
		foreach (Condition condition in group.SettingCollection) {
			statementNode = new StatementNode();
			ruleNode.Nodes.Add(statementNode);
			statementNode.Document = profile.Condition;
			statementNode.Block = group;
			statementNode.Statement = condition;
			((PolicyNode)statementNode).ExpandProgrammatically();
		}
		ruleNode.ExpandProgrammatically();
	}

	/// <summary>
	/// Adds only the rule node, with no statement children; AddRule uses it for a block it has just
	/// created.
	/// </summary>
	void __AddCondNodeNew(PolicyBlock group)
	{
		RuleNode ruleNode = new RuleNode();
		ruleNode.Editor = editor;
		ruleNode.Rule = group;
		Nodes.Add(ruleNode);
		ruleNode.ExpandProgrammatically();
	}

	protected override void RefreshText()
	{
		this.Text = Resources.strConditions;
	}

	public override void BuildContextMenu(Control panelProperties, PolicyNode mainNode, ref ContextMenuStrip contextMenu)
	{
		contextMenu.Items.Add(this.editor.ToolStripMenuAddNodeClick);
	}

	/// <summary>
	/// Inserts the placeholder directly after this node among its siblings, so the root must
	/// already have a Parent.
	/// </summary>
	public override void ShowAddNode(object sender, TreeViewEventArgs e)
	{
		this.ImageIndex = 1;
		this.SelectedImageIndex = 1;
		Parent.Nodes.Insert(this.Index + 1, this.m_CondNewGroup);
	}

	public override void HideAddNode(object sender, TreeViewEventArgs e)
	{
		this.ImageIndex = 3;
		this.SelectedImageIndex = 3;
		this.m_CondNewGroup.Remove();
	}

	/// <summary>
	/// The dialog edits profile.Condition directly; the tree is rebuilt after it closes, whatever
	/// the dialog result.
	/// </summary>
	public override void HandleMouseClick(object sender, TreeNodeMouseClickEventArgs e)
	{
		TorbeRo.Explorer.Console.PolicyEditor.EditCondition editCondition = new TorbeRo.Explorer.Console.PolicyEditor.EditCondition();
		editCondition.Settings = profile.Condition;
		editCondition.ShowDialog(editor);
		_LoadChilds();
	}

	/// <summary>
	/// The block is added to the document before its node, and the root is expanded so the new rule
	/// shows; Profile must have been set first.
	/// </summary>
	public void AddRule(string type)
	{
		PolicyBlock block = new PolicyBlock();
		block.Type = type;
		profile.Condition.ConditionCollection.Add(block);
		__AddCondNodeNew(block);
		if (!IsExpanded)
			this.ExpandProgrammatically();
	}

	#endregion
}

public class RuleNode : PolicyNode
{
	#region Members

	private ConditionDescriptor2 m_GroupSetting;
	private PolicyBlock group;

	#endregion

	#region Properties

	/// <summary>
	/// The type is translated to a descriptor whose ValueType picks the icon, e.g. Priority.Low
	/// gives 11 and any unlisted value gives 7. The block must be non-null since RefreshText reads
	/// its Type.
	/// </summary>
	public PolicyBlock Rule {
		get { return group; }
		set {
			group = value;
			RefreshText();
			m_GroupSetting = TorbeRo.Explorer.Console.PolicyEditor.EditCondition.Translate(group.Type);

			int imageIndex = 7;
			switch (m_GroupSetting.ValueType) {
				case Priority.High:
					imageIndex = 8;
					break;
				case Priority.Normal:
					imageIndex = 9;
					break;
				case Priority.Low:
					imageIndex = 11;
					break;
				case Priority.AboveNormal:
					imageIndex = 12;
					break;
				case Priority.Lowest:
					imageIndex = 13;
					break;
				case Priority.Idle:
					imageIndex = 14;
					break;
				default:
					imageIndex = 7;
					break;
			}

			this.ImageIndex = imageIndex;
			this.SelectedImageIndex = imageIndex;
		}
	}

	#endregion

	#region Methods

	protected override void RefreshText()
	{
		this.Text = group.Type;
	}

	public override void BuildContextMenu(Control panelProperties, PolicyNode mainNode, ref ContextMenuStrip contextMenu)
	{
		contextMenu.Items.Add(this.editor.ToolStripMenuAddNodeClick);
		contextMenu.Items.Add(this.editor.ToolStripMenuAddParamClick);
		contextMenu.Items.Add(this.editor.ToolStripMenuDelNodeClick);
	}

	/// <summary>
	/// Forwards clicks to the parent, so clicking a rule under the root opens the root's edit
	/// dialog.
	/// </summary>
	public override void HandleMouseClick(object sender, TreeNodeMouseClickEventArgs e)
	{
		((PolicyNode)Parent).HandleMouseClick(sender, e);
	}

	#endregion
}

/// <summary>
/// One value of a statement; the node at Index i maps to the parent statement's Values[i - 1].
/// </summary>
public class ValueNode : PolicyNode, IDataSource
{
	#region Members

	private ConditionDescriptor2 m_Descriptor;
	private object value_;

	#endregion

	#region Properties

	public ConditionDescriptor2 Descriptor {
		get { return m_Descriptor; }
		set { m_Descriptor = value; }
	}

	public object Value {
		get { return value_; }
		set {
			value_ = value;
			RefreshText();
		}
	}

	#endregion

	#region Methods

	protected override void RefreshText()
	{
		// Nodes with Index above 1 get the "or" prefix; e.g. Index 2 shows strOr, the key, the
		// separator string and the value.
		this.Text = string.Format("{0}{1}{2}{3}", Index > 1 ? Resources.strOr : TextData.StringTable.CachedString45(), m_Descriptor.Key, TextData.StringTable.CachedString340(), value_);
		this.ImageIndex = m_Descriptor.theImageIndex;
		this.SelectedImageIndex = ImageIndex;
	}

	/// <summary>
	/// Only changes the shown text; CommitValue is the call that also writes the value back to the
	/// statement.
	/// </summary>
	public void UpdateValue(object s)
	{
		// Priority.Low values arrive as DateTime and are stored as a formatted date string.
		if (Descriptor.ValueType == Priority.Low) {
			Value = ArrayUtils.FormatDate((DateTime)s);
		} else {
			this.Value = (string)s;
		}
	}

	/// <summary>
	/// Example: a node at Index 2 writes Values[1].
	/// </summary>
	public void CommitValue(object s)
	{
		if (Descriptor.ValueType == Priority.Low) {
			Value = ArrayUtils.FormatDate((DateTime)s);
		} else {
			Value = s.ToString();
		}

		((StatementNode)this.Parent).Statement.Values[Index - 1] = Value;
	}

	/// <summary>
	/// The value is removed from the statement first; if it was the last one, the whole statement
	/// is removed and this node is not removed separately.
	/// </summary>
	public void DeleteValue()
	{
		((StatementNode)this.Parent).Statement.Values.RemoveAt(Index - 1);

		//Если все детко удалены - грохаем предка
		if (((StatementNode)this.Parent).Statement.Values.Count == 0) {
			((StatementNode)this.Parent).RemoveFromPolicy();
			return;
		}

		//А здесь удаляем только одного
		Remove();
	}

	public override void HandleMouseClick(object sender, TreeNodeMouseClickEventArgs e)
	{
		if (Parent == null)
			return;
		((PolicyNode)Parent).HandleMouseClick(sender, e);
	}

	/// <summary>
	/// The IDataSource members delegate to the parent, which must implement IDataSource; GetState
	/// returns the shown value.
	/// </summary>
	public ConditionDescriptor GetItems()
	{
		return ((IDataSource)Parent).GetItems();
	}

	public ConditionDescriptor2 GetSummary()
	{
		return ((IDataSource)Parent).GetSummary();
	}

	public object GetState()
	{
		return Value;
	}

	#endregion
}

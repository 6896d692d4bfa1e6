/*
 * A tree node shows one Condition from a PolicyBlock of a PolicyDocument2 as a separator node, one
 * ValueNode per value and an end node, and keeps the condition's values in step with added nodes.
 * Block must be set before Statement or AddCondition, since both read its Type. Document must be
 * set before RemoveFromPolicy. The IDataSource methods report the operator and block type as
 * descriptors and return no state.
 */
using System;
using System.Windows.Forms;

public class StatementNode : PolicyNode, IDataSource
{
	#region internal variable declare
	private PolicyDocument2 _document;
	private PolicyBlock _block;
	private Condition _statement;

	readonly PolicyNode _ruleSeperatorNode = new PolicyNode()
	{
		Text = TextData.StringTable.CachedString45(),
		ImageIndex = 1,
		SelectedImageIndex = 1
	};

	readonly PolicyNode _ruleEndNode = new PolicyNode()
	{
		Text = TextData.StringTable.CachedString45(),
		ImageIndex = 2,
		SelectedImageIndex= 2
	};
	#endregion

	#region property declare
	public PolicyDocument2 Document
	{
		set { _document = value; }
	}

	public PolicyBlock Block
	{
		get { return _block; }
		set { _block = value; }
	}

	public Condition Statement
	{
		get { return _statement; }
		set
		{
			_statement = value;
			// Children are ordered separator, values, end, and AddCondition relies on the end node
			// to place new values.
			Nodes.Add(_ruleSeperatorNode);
			foreach (object item in _statement.Values)
			{
				ValueNode valueNode = new ValueNode();
				// Each value node joins the tree before its descriptor and value are set.
				Nodes.Add(valueNode);
				valueNode.Descriptor = TorbeRo.Explorer.Console.PolicyEditor.EditCondition.Translate(_block.Type);
				valueNode.Value = item;
			}
			Nodes.Add(_ruleEndNode);
			RefreshText();
		}
	}
	#endregion

	#region internal function
	protected override void RefreshText()
	{
		// The first node under its parent gets a different prefix from later ones, and the
		// operator follows.
		Text = (Index > 0 ? TextData.StringTable.NextStatementPrefix() : TextData.StringTable.CachedString45()) + _statement.Operator;
	}

	public ValueNode AddCondition(object condition)
	{
		ValueNode newCondition = new ValueNode();
		// Inserting at the end node's index places the new value just before it, after all
		// existing values.
		Nodes.Insert(_ruleEndNode.Index, newCondition);
		newCondition.Descriptor = TorbeRo.Explorer.Console.PolicyEditor.EditCondition.Translate(_block.Type);
		newCondition.UpdateValue(condition);
		// Stores the node's Value after UpdateValue, so the condition receives whatever form the
		// node settled on.
		_statement.Values.Add(newCondition.Value);
		return newCondition;
	}

	public void RemoveFromPolicy()
	{
		_block.SettingCollection.Remove(_statement);
		// A block left with no conditions is removed from the document as well, and then this node
		// leaves the tree.
		if (_block.SettingCollection.Count == 0)
		{
			_document.ConditionCollection.Remove(_block);
		}
		Remove();
	}
	#endregion

	#region override function
	public override void ShowAddNode(object sender, TreeViewEventArgs e)
	{
		ImageIndex = 23;
		SelectedImageIndex = 23;
	}

	public override void HideAddNode(object sender, TreeViewEventArgs e)
	{
		ImageIndex = 3;
		SelectedImageIndex = 3;
	}

	public override void HandleMouseClick(object sender, TreeNodeMouseClickEventArgs e)
	{
		// Clicks are forwarded to the parent node, and a node without a parent ignores them.
		if (Parent == null)
		{
			return;
		}
		(Parent as PolicyNode).HandleMouseClick(sender, e);
	}
	#endregion

	public ConditionDescriptor GetItems()
	{
		return TorbeRo.Explorer.Console.PolicyEditor.EditCondition.Expression(_statement.Operator);
	}

	public ConditionDescriptor2 GetSummary()
	{
		return TorbeRo.Explorer.Console.PolicyEditor.EditCondition.Translate(_block.Type);
	}

	public object GetState()
	{
		return null;
	}
}

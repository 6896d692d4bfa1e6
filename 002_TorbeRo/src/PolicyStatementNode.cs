/*
 * A tree node edits one statement of a PolicyDocument. Its text shows the statement's effect, and
 * clicking it toggles that effect. Assigning a profile builds child nodes for actions, an optional
 * principal, resources and a root part. The useActions flag decides whether the list shown and
 * edited is Actions or NotActions; the Profile setter sets it first, and ExpandProgrammatically
 * can change it through a dialog. Editor must be set before RefreshParents, which reads the
 * document's statement list.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using TorbeRo.Explorer.Console.PolicyEditor;
using TextData;
using IAM = TorbeRo.Explorer.Console.IAM;
using Properties = TorbeRo.Explorer.Console.Properties;

public class PolicyStatementNode : PolicyNode
{
    private PolicyDocument policy;
    private bool useActions = true;
    /// <summary>
    /// While this node is expanded, the add node sits as a sibling right after it: ShowAddNode
    /// inserts it, and HideAddNode and RefreshParents remove it.
    /// </summary>
    private readonly PolicyNode addNode = new PolicyNode { Text = StringTable.CachedString45(), ImageIndex = 2, SelectedImageIndex = 2 };
    private readonly ActionsNode actionsNode = new ActionsNode();
    public bool ShowPrincipal;

    public PolicyDocument Editor
    {
        get { return policy; }
        set { policy = value; }
    }

    public override NodeTag Profile
    {
        get { return base.Profile; }
        set
        {
            base.Profile = value;
            // Only the first assignment of a profile with no Actions list decides the mode; a
            // non-empty NotActions then means the node shows excluded actions.
            if (profile.Actions == null)
            {
                if (profile.NotActions != null && profile.NotActions.Count > 0)
                {
                    useActions = false;
                }
                // After this block both lists exist, so a profile that arrived with only
                // NotActions also gets an empty Actions list.
                profile.Actions = new List<string>();
                if (profile.NotActions == null)
                {
                    profile.NotActions = new List<string>();
                }
            }
            RefreshText();
            actionsNode.Editor = editor;
            // Binds the actions child to whichever list the current mode selects.
            if (useActions)
            {
                actionsNode.ActionNames = profile.Actions;
            }
            else
            {
                actionsNode.ActionNames = profile.NotActions;
            }
            Nodes.Add(actionsNode);
            // The principal child is added only if ShowPrincipal was set before Profile is
            // assigned.
            if (ShowPrincipal)
            {
                var principalNode = new PrincipalNode();
                principalNode.Editor = editor;
                principalNode.Profile = profile;
                Nodes.Add(principalNode);
                principalNode.ExpandProgrammatically();
            }
            // The resource and root children are added on every assignment, each given the same
            // profile and expanded straight away.
            var resourceNode = new ResourceNode();
            resourceNode.Editor = editor;
            resourceNode.Profile = profile;
            Nodes.Add(resourceNode);
            resourceNode.ExpandProgrammatically();
            var rootNode = new PolicyRootNode();
            rootNode.Editor = editor;
            rootNode.Profile = profile;
            Nodes.Add(rootNode);
            rootNode.ExpandProgrammatically();
        }
    }

    protected override void RefreshText()
    {
        // Appends a suffix in NotActions mode, so the text reads as the effect followed by the
        // all-except resource string.
        Text = IAM.PolicyEditor.EffectText(profile.Effect);
        if (!useActions)
        {
            Text += Properties.Resources.strAllExcept;
        }
    }

    public override void ShowAddNode(object sender, TreeViewEventArgs e)
    {
        ImageIndex = 1;
        SelectedImageIndex = 1;
        // Inserts into the TreeView's top-level collection at Index + 1, directly after this
        // node's position.
        TreeView.Nodes.Insert(Index + 1, addNode);
    }

    public override void HideAddNode(object sender, TreeViewEventArgs e)
    {
        ImageIndex = 3;
        SelectedImageIndex = 3;
        addNode.Remove();
    }

    public override void HandleMouseClick(object sender, TreeNodeMouseClickEventArgs e)
    {
        // Deny becomes Allow, and any other effect becomes Deny, so repeated clicks alternate
        // between the two.
        PolicyEffect effect = profile.Effect;
        if (effect == PolicyEffect.Deny)
        {
            profile.Effect = PolicyEffect.Allow;
        }
        else
        {
            profile.Effect = PolicyEffect.Deny;
        }
        RefreshText();
    }

    public override void RefreshParents()
    {
        // Takes the statement out of the document before detaching nodes. The add node is only in
        // the tree while expanded, so it is removed only in that case.
        policy.Statements.Remove(profile);
        if (IsExpanded)
        {
            addNode.Remove();
        }
        Remove();
    }

    public void ExpandProgrammatically()
    {
        // Uses SelectActions when ShowPrincipal is true and SelectActionsAdvanced otherwise.
        SelectActions dialog = ShowPrincipal ? new SelectActions() : new SelectActionsAdvanced();
        List<string> names = null;
        names = useActions ? profile.Actions : profile.NotActions;
        // An empty list is passed to the dialog as null rather than as an empty selection.
        if (names.Count < 1)
        {
            dialog.SelectedActions = null;
        }
        else
        {
            var pairs = new List<NamePair>();
            foreach (var name in names)
            {
                pairs.Add(SelectActions.ToAction(name));
            }
            dialog.SelectedActions = pairs;
        }
        dialog.SetUseActions(useActions);
        // Cancelling the dialog leaves the profile, the mode and the text untouched.
        if (dialog.ShowDialog(editor) == DialogResult.OK)
        {
            if (profile.Actions == null)
            {
                profile.Actions = new List<string>();
            }
            if (profile.NotActions == null)
            {
                profile.NotActions = new List<string>();
            }
            // The mode is read back first; then both lists are cleared and only the chosen one is
            // refilled with each pair's SecondaryName. For example, switching to NotActions with
            // one selection leaves Actions empty and NotActions with one entry.
            useActions = dialog.GetUseActions();
            profile.Actions.Clear();
            profile.NotActions.Clear();
            var selected = dialog.SelectedActions;
            if (selected != null && selected.Count > 0)
            {
                foreach (var pair in selected)
                {
                    if (useActions)
                    {
                        profile.Actions.Add(pair.SecondaryName);
                    }
                    else
                    {
                        profile.NotActions.Add(pair.SecondaryName);
                    }
                }
            }
            // Rebinds the actions child, since the mode may have switched lists.
            actionsNode.ActionNames = useActions ? profile.Actions : profile.NotActions;
            RefreshText();
        }
    }
}

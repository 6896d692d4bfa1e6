using System.Collections.Generic;
using System.Windows.Forms;

namespace TorbeRo.Explorer.Console.IAM
{
    /// <summary>
    /// Tree node for access-management items. Child nodes are filled lazily, once, on first expand,
    /// and Policies, Refresh, Reset, AddPolicy and PrepareContextMenu are no-ops unless a derived
    /// node overrides them.
    /// </summary>
    public class BaseNode : TreeNode
    {
        protected AccessManager m_accessManager;

        /// <summary>
        /// Flag to control nodes filiing (they should be populated only once)
        /// </summary>
        protected bool m_isNodesFilled;

        /// <summary>
        /// Flag to control nodes filiing (they should be populated only once)
        /// </summary>
        public bool IsNodesFilled
        {
            get { return m_isNodesFilled; }
            set { m_isNodesFilled = value; }
        }

        public virtual List<PolicyItem> Policies
        {
            // Each get returns a new empty list and the setter discards its value, so changes made
            // to the returned list are lost unless a derived node overrides this.
            get { return new List<PolicyItem>(); }
            set { }
        }


        public BaseNode(string name, AccessManager accessManager) : base(name)
        {
            m_accessManager = accessManager;
        }


        /// <summary>
        /// Generate context menu for node
        /// </summary>
        public virtual void PrepareContextMenu(Control sender, BaseNode node, ref ContextMenuStrip menu)
        {

        }



        /// <summary>
        /// Called before the treeview expand event to check if the child objects should be fiild
        /// </summary>
        public virtual void OnBeforeExpand(TreeViewCancelEventArgs e)
        {
            // FillNodes runs on every expand until the flag is set. An override that neither calls
            // the base nor sets the flag will fill the children again each time.
            if (!m_isNodesFilled)
            {
                FillNodes();
            }
        }

        public virtual void Refresh()
        {

        }

        public virtual void Reset()
        {

        }

        public virtual void AddPolicy(PolicyItem item)
        {
            
        }


        /// <summary>
        /// Filling subnodes for directory
        /// </summary>
        protected virtual void FillNodes()
        {
            // Derived overrides should call this base method, or set the flag themselves, so the
            // node is filled only once.
            m_isNodesFilled = true;
        }
    }
}

using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using TorbeRo.Explorer.Console.Properties;

namespace TorbeRo.Explorer.Console.IAM
{
	/// <summary>
	/// An inline policy in the access manager's list.
	/// </summary>
	public class PolicyItem
	{
		public PolicyItem(IamPolicy policy)
		{
			Policy = policy;
		}

		public IamPolicy Policy { get; private set; }

		public static List<PolicyItem> List(IamPrincipal owner)
		{
			return owner.ListPolicies().Select(p => new PolicyItem(p)).ToList();
		}

		public override string ToString()
		{
			return Policy.Name;
		}
	}

	/// <summary>
	/// A user or group; its inline policies are read when first asked for.
	/// </summary>
	public abstract class PolicyOwnerNode : BaseNode
	{
		private readonly IamPrincipal m_owner;
		private List<PolicyItem> m_policies;

		protected PolicyOwnerNode(IamPrincipal owner, AccessManager accessManager)
			: base(owner.GetName(), accessManager)
		{
			m_owner = owner;
		}

		public IamPrincipal Owner
		{
			get { return m_owner; }
		}

		public override List<PolicyItem> Policies
		{
			get { return m_policies ?? (m_policies = PolicyItem.List(m_owner)); }
			set { m_policies = value; }
		}

		public override void Refresh()
		{
			m_policies = null;
		}

		public override void PrepareContextMenu(Control sender, BaseNode node, ref ContextMenuStrip menu)
		{
			menu.Items.Add(Resources.strAddNewPolicy, null, delegate { m_accessManager.CreatePolicy(this); });
		}
	}

	public class UserNode : PolicyOwnerNode
	{
		public readonly IamUser IamUser;

		public UserNode(IamUser user, AccessManager accessManager)
			: base(user, accessManager)
		{
			IamUser = user;
		}
	}

	public class GroupNode : PolicyOwnerNode
	{
		public readonly IamGroup IamGroup;

		public GroupNode(IamGroup group, AccessManager accessManager)
			: base(group, accessManager)
		{
			IamGroup = group;
		}
	}

	/// <summary>
	/// The users, or the groups, of the account, listed on first expand.
	/// </summary>
	public class PrincipalsNode : BaseNode
	{
		private readonly bool m_groups;

		public PrincipalsNode(string name, bool groups, AccessManager accessManager)
			: base(name, accessManager)
		{
			m_groups = groups;
			Nodes.Add(string.Empty);
		}

		protected override void FillNodes()
		{
			Nodes.Clear();
			if (m_groups)
			{
				foreach (IamGroup group in m_accessManager.Service.ListGroups())
					Nodes.Add(new GroupNode(group, m_accessManager));
			}
			else
			{
				foreach (IamUser user in m_accessManager.Service.ListUsers())
					Nodes.Add(new UserNode(user, m_accessManager));
			}
			base.FillNodes();
		}
	}
}

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Amazon.Runtime;
using TorbeRo.Explorer.Console.Properties;
using TorbeRo.Explorer.Console.Wizard.Base;

namespace TorbeRo.Explorer.Console.Wizard.Policy
{
	/// <summary>
	/// Whom the policy is for: new users (names, one a line) or existing users and groups of the
	/// account, listed when the step is shown for a new account.
	/// </summary>
	public class SpecifyUser : WizardStep
	{
		private readonly RadioButton m_create = new RadioButton { Dock = DockStyle.Top, Text = Resources.strCreateUser, Checked = true };
		private readonly TextBox m_names = new TextBox { Dock = DockStyle.Top, Multiline = true, Height = 60 };
		private readonly RadioButton m_existing = new RadioButton { Dock = DockStyle.Top, Text = Resources.strExistingUsersOrGroups };
		private readonly CheckedListBox m_principals = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true, IntegralHeight = false };
		private CloudSession m_account;
		private bool m_accountChanged;

		public SpecifyUser()
		{
			Title = Resources.strCreateUser;
			Description = Resources.strSpecifyUserOrGroupForPolicy;
			Controls.Add(m_principals);
			Controls.Add(m_existing);
			Controls.Add(m_names);
			Controls.Add(m_create);
			m_names.TextChanged += delegate { OnStepChanged(); };
			m_create.CheckedChanged += delegate { OnStepChanged(); };
			m_principals.ItemCheck += delegate { BeginInvoke(new MethodInvoker(OnStepChanged)); };
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CloudSession Account
		{
			set
			{
				m_accountChanged |= m_account != value;
				m_account = value;
			}
		}

		public bool CreateUsers
		{
			get { return m_create.Checked; }
		}

		public List<string> Users
		{
			get
			{
				var users = new List<string>();
				foreach (string line in m_names.Lines)
				{
					if (line.Trim().Length > 0)
						users.Add(line.Trim());
				}
				return users;
			}
		}

		public List<IamPrincipal> Wrappers
		{
			get
			{
				var wrappers = new List<IamPrincipal>();
				foreach (object item in m_principals.CheckedItems)
					wrappers.Add((IamPrincipal)item);
				return wrappers;
			}
		}

		public override bool IsValid
		{
			get { return CreateUsers ? Users.Count > 0 : m_principals.CheckedItems.Count > 0; }
		}

		public override void Selected()
		{
			base.Selected();
			if (!m_accountChanged)
				return;
			m_accountChanged = false;
			m_principals.Items.Clear();
			try
			{
				IamService iam = IamService.Create(m_account.GetCredentials(), (ClientConfig)m_account.GetConfig());
				foreach (IamUser user in iam.ListUsers())
					m_principals.Items.Add(user);
				foreach (IamGroup group in iam.ListGroups())
					m_principals.Items.Add(group);
			}
			catch (Exception ex)
			{
				TorbeRo.Shared.Dialogs.ErrorForm.ShowError(this, Resources.strOperationCompleteWithErrors, ex);
			}
		}
	}
}

using System;
using System.Collections.Generic;
using System.Windows.Forms;
using TorbeRo.Explorer.Console.Properties;

namespace TorbeRo.Explorer.Console.PolicyEditor
{
	/// <summary>
	/// Edits the conditions of a statement: each row a key, an operator and its values (comma
	/// separated). OK writes the rows back into the settings.
	/// </summary>
	public class EditCondition : TorbeRo.Shared.Dialogs.BaseDialog
	{
		/// <summary>
		/// Known keys: name, image of its kind, kind of value (High string, Normal number, Low
		/// date, AboveNormal boolean, Lowest IP address, Idle ARN).
		/// </summary>
		private static readonly ConditionDescriptor2[] Keys =
		{
			new ConditionDescriptor2("aws:SourceIp", "aws:SourceIp", 13, Priority.Lowest),
			new ConditionDescriptor2("aws:CurrentTime", "aws:CurrentTime", 11, Priority.Low),
			new ConditionDescriptor2("aws:EpochTime", "aws:EpochTime", 9, Priority.Normal),
			new ConditionDescriptor2("aws:SecureTransport", "aws:SecureTransport", 12, Priority.AboveNormal),
			new ConditionDescriptor2("aws:UserAgent", "aws:UserAgent", 8, Priority.High),
			new ConditionDescriptor2("aws:Referer", "aws:Referer", 8, Priority.High),
			new ConditionDescriptor2("aws:username", "aws:username", 8, Priority.High),
			new ConditionDescriptor2("aws:SourceArn", "aws:SourceArn", 14, Priority.Idle),
			new ConditionDescriptor2("s3:prefix", "s3:prefix", 8, Priority.High),
			new ConditionDescriptor2("s3:delimiter", "s3:delimiter", 8, Priority.High),
			new ConditionDescriptor2("s3:max-keys", "s3:max-keys", 9, Priority.Normal),
			new ConditionDescriptor2("s3:x-amz-acl", "s3:x-amz-acl", 8, Priority.High)
		};

		private static readonly ConditionDescriptor[] Operators =
		{
			new ConditionDescriptor("StringEquals", Priority.High), new ConditionDescriptor("StringNotEquals", Priority.High),
			new ConditionDescriptor("StringEqualsIgnoreCase", Priority.High), new ConditionDescriptor("StringLike", Priority.High),
			new ConditionDescriptor("StringNotLike", Priority.High), new ConditionDescriptor("NumericEquals", Priority.Normal),
			new ConditionDescriptor("NumericNotEquals", Priority.Normal), new ConditionDescriptor("NumericLessThan", Priority.Normal),
			new ConditionDescriptor("NumericGreaterThan", Priority.Normal), new ConditionDescriptor("DateEquals", Priority.Low),
			new ConditionDescriptor("DateLessThan", Priority.Low), new ConditionDescriptor("DateGreaterThan", Priority.Low),
			new ConditionDescriptor("Bool", Priority.AboveNormal), new ConditionDescriptor("IpAddress", Priority.Lowest),
			new ConditionDescriptor("NotIpAddress", Priority.Lowest), new ConditionDescriptor("ArnEquals", Priority.Idle),
			new ConditionDescriptor("ArnLike", Priority.Idle), new ConditionDescriptor("ArnNotLike", Priority.Idle)
		};

		private readonly ListView m_rows = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, HideSelection = false };
		private readonly ComboBox m_key = new ComboBox { Width = 140 };
		private readonly ComboBox m_operator = new ComboBox { Width = 140, DropDownStyle = ComboBoxStyle.DropDownList };
		private readonly TextBox m_value = new TextBox { Width = 140 };
		private PolicyDocument2 m_settings;

		public EditCondition()
		{
			Text = Resources.strConditions;
			m_rows.Columns.Add(Resources.strKey, 140);
			m_rows.Columns.Add(string.Empty, 140);
			m_rows.Columns.Add(string.Empty, 160);
			foreach (ConditionDescriptor2 key in Keys)
				m_key.Items.Add(key.Key);
			m_key.TextChanged += delegate { ShowOperators(); };
			var addButton = new Button { Text = Resources.strAdd };
			var removeButton = new Button { Text = Resources.strRemove };
			addButton.Click += delegate { AddRow(m_key.Text.Trim(), (string)m_operator.SelectedItem, m_value.Text); };
			removeButton.Click += delegate
			{
				foreach (ListViewItem row in m_rows.SelectedItems)
					row.Remove();
			};
			var entry = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true };
			entry.Controls.AddRange(new Control[] { m_key, m_operator, m_value, addButton, removeButton });
			var content = new Panel { Dock = DockStyle.Fill, Padding = new Padding(8) };
			content.Controls.Add(m_rows);
			content.Controls.Add(entry);
			ButtonsPanel.Dock = DockStyle.Bottom;
			Controls.Add(content);
			content.BringToFront();
			FormBorderStyle = FormBorderStyle.Sizable;
			Width = 640;
			btnOK.Click += delegate { Save(); };
		}

		/// <summary>
		/// The conditions edited.
		/// </summary>
		public PolicyDocument2 Settings
		{
			set
			{
				m_settings = value;
				m_rows.Items.Clear();
				foreach (PolicyBlock block in value.ConditionCollection)
				{
					foreach (Condition condition in block.SettingCollection)
						AddRow(block.Type, condition.Operator, string.Join(",", condition.Values));
				}
			}
		}

		/// <summary>
		/// What a condition key is: its display, image and kind of value. An unknown key is taken
		/// as a string key.
		/// </summary>
		public static ConditionDescriptor2 Translate(string key)
		{
			foreach (ConditionDescriptor2 known in Keys)
			{
				if (known.Key.Equals(key, StringComparison.OrdinalIgnoreCase))
					return known;
			}
			return new ConditionDescriptor2(key, key, 8, Priority.High);
		}

		/// <summary>
		/// What an operator is: its name and the kind of value it compares.
		/// </summary>
		public static ConditionDescriptor Expression(string op)
		{
			foreach (ConditionDescriptor known in Operators)
			{
				if (known.Name.Equals(op, StringComparison.OrdinalIgnoreCase))
					return known;
			}
			return new ConditionDescriptor(op, Priority.High);
		}

		private void ShowOperators()
		{
			Priority kind = Translate(m_key.Text.Trim()).ValueType;
			m_operator.Items.Clear();
			foreach (ConditionDescriptor op in Operators)
			{
				if (op.Priority == kind)
					m_operator.Items.Add(op.Name);
			}
			m_operator.SelectedIndex = 0;
		}

		private void AddRow(string key, string op, string values)
		{
			if (key.Length == 0 || op == null)
				return;
			m_rows.Items.Add(new ListViewItem(new[] { key, op, values }));
		}

		/// <summary>
		/// Rebuilds the conditions from the rows, one block per key.
		/// </summary>
		private void Save()
		{
			m_settings.ConditionCollection.Clear();
			foreach (ListViewItem row in m_rows.Items)
			{
				string key = row.SubItems[0].Text;
				PolicyBlock block = m_settings.ConditionCollection.Find(b => b.Type == key);
				if (block == null)
				{
					block = new PolicyBlock { Type = key };
					m_settings.ConditionCollection.Add(block);
				}
				var condition = new Condition { Operator = row.SubItems[1].Text };
				foreach (string value in row.SubItems[2].Text.Split(','))
					condition.Values.Add(value.Trim());
				block.SettingCollection.Add(condition);
			}
		}
	}
}

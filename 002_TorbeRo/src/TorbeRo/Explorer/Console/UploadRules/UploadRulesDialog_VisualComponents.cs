/*
 * Designer layout: builds the controls, applies localized resources and connects the dialog's
 * event handlers.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using TorbeRo.Explorer.Console.Controls;
using TorbeRo.Explorer.Console.UploadRules.RuleItem;

namespace TorbeRo.Explorer.Console.UploadRules
{
	partial class UploadRulesDialog
	{

		private void InitializeComponent()
		{
			this.components = new Container();
			ComponentResourceManager resources = new ComponentResourceManager(typeof(UploadRulesDialog));
			this.pnlProperties = new System.Windows.Forms.Panel();
			this.setHttpHeader = new SetHttpHeader();
			this.encryption = new EncryptItem();
			this.compression = new CompressItem();
			this.btnAdd = new Button();
			this.btnEdit = new Button();
			this.btnRemove = new Button();
			this.lblAccount = new Label();
			this.cbAccounts = new AccountComboBox();
			this.lvRules = new System.Windows.Forms.ListView();
			this.colCheck = new System.Windows.Forms.ColumnHeader();
			this.colRule = new System.Windows.Forms.ColumnHeader();
			this.colAccount = new System.Windows.Forms.ColumnHeader();
			this.lblRules = new Label();
			this.toolTip = new System.Windows.Forms.ToolTip(this.components);
			this.pnlProperties.SuspendLayout();
			this.SuspendLayout();
			//
			//btnCancel
			//
			resources.ApplyResources(this.btnCancel, "btnCancel");
			//
			//btnOK
			//
			resources.ApplyResources(this.btnOK, "btnOK");
			//
			//bottomLine
			//
			resources.ApplyResources(this.bottomLine, "bottomLine");
			//
			//pnlProperties
			//
			resources.ApplyResources(this.pnlProperties, "pnlProperties");
			this.pnlProperties.BackColor = System.Drawing.Color.White;
			this.pnlProperties.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.pnlProperties.Controls.Add(this.setHttpHeader);
			this.pnlProperties.Controls.Add(this.encryption);
			this.pnlProperties.Controls.Add(this.compression);
			this.pnlProperties.Name = "pnlProperties";
			//
			//setHttpHeader
			//
			resources.ApplyResources(this.setHttpHeader, "setHttpHeader");
			this.setHttpHeader.BackColor = System.Drawing.SystemColors.Window;
			this.setHttpHeader.Name = "setHttpHeader";
			this.setHttpHeader.Rules = null;
			this.setHttpHeader.Account = null;
			//
			//encryption
			//
			resources.ApplyResources(this.encryption, "encryption");
			this.encryption.BackColor = System.Drawing.Color.Transparent;
			this.encryption.Name = "encryption";
			this.encryption.Rules = null;
			this.encryption.Account = null;
			//
			//compression
			//
			resources.ApplyResources(this.compression, "compression");
			this.compression.BackColor = System.Drawing.Color.Transparent;
			this.compression.Name = "compression";
			this.compression.Rules = null;
			this.compression.Account = null;
			//
			//btnAdd
			//
			resources.ApplyResources(this.btnAdd, "btnAdd");
			this.btnAdd.Name = "btnAdd";
			this.btnAdd.UseVisualStyleBackColor = true;
			this.btnAdd.Click += new System.EventHandler(this.AddRule);
			//
			//btnEdit
			//
			resources.ApplyResources(this.btnEdit, "btnEdit");
			this.btnEdit.Name = "btnEdit";
			this.btnEdit.UseVisualStyleBackColor = true;
			this.btnEdit.Click += new System.EventHandler(this.EditRule);
			//
			//btnRemove
			//
			resources.ApplyResources(this.btnRemove, "btnRemove");
			this.btnRemove.Name = "btnRemove";
			this.btnRemove.UseVisualStyleBackColor = true;
			this.btnRemove.Click += new System.EventHandler(this.RemoveRule);
			//
			//lblAccount
			//
			resources.ApplyResources(this.lblAccount, "lblAccount");
			this.lblAccount.Name = "lblAccount";
			//
			//cbAccounts
			//
			resources.ApplyResources(this.cbAccounts, "cbAccounts");
			this.cbAccounts.Name = "cbAccounts";
			this.cbAccounts.SelectedIndexChanged += new System.EventHandler(this.cbAccounts_SelectedIndexChanged);
			//
			//lvRules
			//
			resources.ApplyResources(this.lvRules, "lvRules");
			this.lvRules.CheckBoxes = true;
			this.lvRules.Columns.AddRange(new ColumnHeader[] {this.colCheck,
				this.colRule,
				this.colAccount});
			this.lvRules.FullRowSelect = true;
			this.lvRules.HideSelection = false;
			this.lvRules.MultiSelect = false;
			this.lvRules.Name = "lvRules";
			this.lvRules.UseCompatibleStateImageBehavior = false;
			this.lvRules.View = View.Details;
			this.lvRules.ItemChecked += new ItemCheckedEventHandler(this.lvRules_ItemChecked);
			this.lvRules.SelectedIndexChanged += new System.EventHandler(this.lvRules_SelectedIndexChanged);
			this.lvRules.MouseMove += new System.Windows.Forms.MouseEventHandler(this.lvRules_MouseMove);
			this.lvRules.Resize += new System.EventHandler(this.lvRules_Resize);
			//
			//colCheck
			//
			resources.ApplyResources(this.colCheck, "colCheck");
			//
			//colRule
			//
			resources.ApplyResources(this.colRule, "colRule");
			//
			//colAccount
			//
			resources.ApplyResources(this.colAccount, "colAccount");
			//
			//lblRules
			//
			resources.ApplyResources(this.lblRules, "lblRules");
			this.lblRules.Name = "lblRules";
			//
			//UploadRulesDialog
			//
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.lblRules);
			this.Controls.Add(this.lvRules);
			this.Controls.Add(this.lblAccount);
			this.Controls.Add(this.cbAccounts);
			this.Controls.Add(this.btnRemove);
			this.Controls.Add(this.btnEdit);
			this.Controls.Add(this.pnlProperties);
			this.Controls.Add(this.btnAdd);
			this.FormBorderStyle = FormBorderStyle.Sizable;
			this.MaximizeBox = true;
			this.Name = "UploadRulesDialog";
			this.FormClosing += new FormClosingEventHandler(this.UploadRulesDialog_FormClosing);
			this.Load += new System.EventHandler(this.loadOnFirstShow);
			this.Controls.SetChildIndex(this.btnAdd, 0);
			this.Controls.SetChildIndex(this.pnlProperties, 0);
			this.Controls.SetChildIndex(this.btnEdit, 0);
			this.Controls.SetChildIndex(this.btnRemove, 0);
			this.Controls.SetChildIndex(this.cbAccounts, 0);
			this.Controls.SetChildIndex(this.lblAccount, 0);
			this.Controls.SetChildIndex(this.lvRules, 0);
			this.Controls.SetChildIndex(this.lblRules, 0);
			this.pnlProperties.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

	}
}

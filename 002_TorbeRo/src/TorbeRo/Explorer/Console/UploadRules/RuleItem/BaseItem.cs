/*
 * A WinForms user control shows one upload rule as a row: a header label, a file-type link, a
 * separator and a target link. Setting Rules fills both links from the rule's file and bucket
 * filters. Clicking a link opens a dialog, and on OK the chosen value is written back into the
 * same rule object and only that link is refreshed. The control follows the target link's height
 * and raises Changed when it gains focus.
 */
using System;
using TorbeRo.Base;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using TorbeRo.Client.Options.UploadRules;

namespace TorbeRo.Explorer.Console.UploadRules.RuleItem
{
	public class BaseItem : UserControl
	{
		/// <summary>
		/// The dialogs edit this object in place, so the caller's rule instance changes too.
		/// </summary>
		protected BaseRules Rules2;

		private IContainer components;

	    protected Label HeaderLabel;
        protected FlowLayoutPanel LinkPanel;
	    protected LinkLabel FileTypesLink;
	    protected Label SeparatorLabel;
        protected LinkLabel TargetLink;

        private CloudAccount _browser;

	    public BaseRules Rules
	    {
	        get { return Rules2; } 
            set
            {
                Rules2 = value; 
                UpdateLabels();
            }
	    }

        private EventHandler Selected;

        public CloudAccount Account
	    {
	        get { return _browser; }
	        set { _browser = value; }
	    }

	    /// <summary>
	    /// The add and remove accessors combine into the private Selected delegate, which OnChanged
	    /// invokes.
	    /// </summary>
	    public event EventHandler Changed
	    {
            add { Selected = (EventHandler)Delegate.Combine(Selected, value); }
            remove { Selected = (EventHandler)Delegate.Remove(Selected, value); }
	    }

        public BaseItem()
		{
			InitializeComponent();
		}

		public void Placeholder()
		{
		}

	    protected void OnChanged()
	    {
	        if (Selected == null)
	            return;

            Selected(this, EventArgs.Empty);
	    }

		protected virtual void UpdateLabels()
		{
            // With no rule, both links keep their earlier text.
            if (Rules2 == null)
                return;
            ApplyFileFilters();
            ApplyTargetFilter();
		}

        private void ApplyFileFilters()
        {
            FileTypesLink.Text = BrowserLauncher.DescribeFileFilter(Rules2.FileFilter);
        }

        private void ApplyTargetFilter()
        {
            // Account must be set before Rules or any target edit, since Account.GetSettings() is called
            // here with no null check.
            TargetLink.Text = BrowserLauncher.DescribeBucketFilter(Rules2.BucketFilter, Account.GetSettings().CloudType);
        }

	    protected void SyncHeight(object sender, EventArgs e)
	    {
	        if (!(sender is Control))
	            return;

	        // Height becomes the target link's bottom edge. For example, Top 20 and Height 15 give
	        // 35, so the control grows when the flow panel wraps the link onto a new line.
	        Rectangle bounds = ((Control) sender).Bounds;
            Height = bounds.Bottom;
	        Invalidate();
	    }

        private void LabelSelect(object sender, EventArgs e)
        {
            OnChanged();
        }

        private void ItemSelect(object sender, EventArgs e)
        {
            Select();
        }

        protected void OnLabelClick(object sender, EventArgs e)
        {
            Select();
        }

        protected void OnFileTypesClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            var form = new SelectFileTypesDialog { FilterValue = Rules2.FileFilter };

            // A cancelled dialog leaves the rule unchanged.
            if (form.ShowDialog(this) == DialogResult.OK)
            {
                Rules2.FileFilter = form.FilterValue;
                ApplyFileFilters();
            }
        }

        protected void OnTargetClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            var targetDialog = new TargetDialog();
            targetDialog.Filter = Rules2.BucketFilter;
            // ApplyTargetFilter later reads this account's cloud type to describe the new filter.
            targetDialog.Account = Account;

            if (targetDialog.ShowDialog(this) == DialogResult.OK)
            {
                Rules2.BucketFilter = targetDialog.Filter;
                ApplyTargetFilter();
            }
        }

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}

			base.Dispose(disposing);
		}

		/// <summary>
		/// Clicks on the header label or the panel call Select. Entering the control raises Changed
		/// through LabelSelect.
		/// </summary>
		private void InitializeComponent()
		{
            var resources = new ComponentResourceManager(typeof(BaseItem));
            HeaderLabel = new Label();
            LinkPanel = new FlowLayoutPanel();
            FileTypesLink = new LinkLabel();
            SeparatorLabel = new Label();
            TargetLink = new LinkLabel();
            LinkPanel.SuspendLayout();
            SuspendLayout();
            // 
            // HeaderLabel
            // 
            resources.ApplyResources(HeaderLabel, "PriorityLabel");
            HeaderLabel.Name = "PriorityLabel";
            HeaderLabel.Click += OnLabelClick;
            // 
            // LinkPanel
            // 
            LinkPanel.Controls.Add(HeaderLabel);
            LinkPanel.Controls.Add(FileTypesLink);
            LinkPanel.Controls.Add(SeparatorLabel);
            LinkPanel.Controls.Add(TargetLink);
            resources.ApplyResources(LinkPanel, "MainContainer");
            LinkPanel.Name = "MainContainer";
            LinkPanel.Click += ItemSelect;
            // 
            // FileTypesLink
            // 
            resources.ApplyResources(FileTypesLink, "FileFilterLink");
            FileTypesLink.Name = "FileFilterLink";
            FileTypesLink.TabStop = true;
            FileTypesLink.LinkClicked += OnFileTypesClicked;
            // 
            // SeparatorLabel
            // 
            resources.ApplyResources(SeparatorLabel, "TargetLabel");
            SeparatorLabel.Name = "TargetLabel";
            // 
            // TargetLink
            // 
            resources.ApplyResources(TargetLink, "TargetLink");
            TargetLink.Name = "TargetLink";
            TargetLink.TabStop = true;
            TargetLink.LinkClicked += OnTargetClicked;
            TargetLink.LocationChanged += SyncHeight;
            TargetLink.SizeChanged += SyncHeight;
            // 
            // BaseItem
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.Transparent;
            Controls.Add(LinkPanel);
            Name = "BaseItem";
            Enter += LabelSelect;
            LinkPanel.ResumeLayout(false);
            LinkPanel.PerformLayout();
            ResumeLayout(false);

		}
	}
}

/*
 * A user control that hosts a TabStrip and keeps its tabs in step with the parent
 * CommanderControl. Connection tabs (TabButton) carry a TabPair Tracker describing two endpoints
 * and paths. Report tabs and the home tab carry a ParentControl view that the parent shows
 * instead. Each add method inserts the tab near the end of the strip, selects it and calls
 * SelectTab with a [previous, new] list. SelectTab saves the parent's current pair into the tab
 * being left and shows the new tab's pair or view. Tabs are loaded from and saved to the options
 * serializer, and TabChanged fires after adds and closes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using TorbeRo.Base;
using TorbeRo.Explorer.Console.Controls.TabControl;
using TorbeRo.Explorer.Console.Options;
using TorbeRo.Explorer.Console.Capacity;
using TorbeRo.Explorer.Console.Dialogs;
using TorbeRo.Explorer.Console.Properties;

namespace TorbeRo.Explorer.Console.Controls.TabControl
{
	public partial class AdvancedTabControl : UserControl
	{
		/// <summary>
		/// Private event; subscribers use AddTabsChanged and RemoveTabsChanged, and TabStrip uses
		/// it to relayout after tabs change.
		/// </summary>
		private EventHandler TabChanged;

		/// <summary>
		/// The tab most recently left, recorded by SelectTab; CloseTab falls back to it when the
		/// selected tab is closed.
		/// </summary>
		private OwnerDrawBase m_activeTab;
		/// <summary>
		/// Created once by GetHomeTab and reused afterwards.
		/// </summary>
		private TabItem2 m_homeTab;
		private IContainer components;
		private TabStrip tabStrip;
		private TabButton tab_add;

        public void AddTabsChanged(EventHandler handler)
        {
            TabChanged += handler;
        }

        public void RemoveTabsChanged(EventHandler handler)
        {
            TabChanged -= handler;
        }

        public AdvancedTabControl()
        {
            InitializeComponent();

            // In the designer, no strip events are wired and no settings are touched.
            if (BrowserLauncher.IsDesignMode())
            {
                return;
            }

            InitializeEvents();
        }

        public void CloseCurrentTab()
        {
            // Goes through CloseTab like a strip close request, so the confirmation prompt still
            // applies.
            this.CloseTab(this, new StatusEventArgs(string.Empty, tabStrip.GetSelectedTab()));
        }

        public void AddNewTab()
        {
            this.AddTabItem_Clicked(null, null);
        }


        public void OpenTabFromPair(TabPair tabPair)
        {
            AddNewTabItem(tabPair);
        }

        public void AddAccessLogTab(DistributionSource distribution, object source)
        {
            var tabItem = new ReportTabButton();

            // The distribution type picks the streaming or CloudFront caption only when the strip
            // holds more than two items; otherwise the bucket-log caption and icon are used.
            if (this.tabStrip.Items.Count > 2 && distribution is IStreamingLogSource)
            {
                tabItem.LeftText = Resources.strStreamingAccessLog;
                tabItem.Path = Resources.strStreamingAccessLog;
                tabItem.Image = Resources.DistributionLogging;
            }
            else if (this.tabStrip.Items.Count > 2 && distribution is CloudFrontDistribution)
            {
                tabItem.LeftText = Resources.strCloudFrontAccessLog;
                tabItem.Path = Resources.strCloudFrontAccessLog;
                tabItem.Image = Resources.DistributionLogging;
            }
            else
            {
                tabItem.LeftText = Resources.strBucketLog;
                tabItem.Path = Resources.strBucketLog;
                tabItem.Image = Resources.logging;
            }

			// [previous, new] is the list layout SelectTab reads by index.
			var changes = new List<object>(2);
			changes.Add(tabStrip.GetSelectedTab());
			changes.Add(tabItem);

			// Inserting at Count - 2 places the tab before the last two items, which after loading
			// are the home tab and the add button.
			this.tabStrip.Items.Insert(this.tabStrip.Items.Count - 2, tabItem); 
			this.tabStrip.SetSelectedTab(tabItem);

            var accessLogView = new CloudFrontAccessLog(distribution);
            tabItem.ParentControl = accessLogView;
			
			this.SelectTab(this, new StatusEventArgs(string.Empty, changes));

            // The view is attached to the tab and shown before reloading, so the tab owns a live
            // view that RemoveTabItem can stop later, and the view takes the records it is sent.
            accessLogView.OnReloadRequested(source);

			if (TabChanged != null)
			{
				TabChanged(this, new EventArgs());
			}
		}


        public void AddCompareTab(CompareArea compareArea)
        {
            var tabItem = new ReportTabButton();

            tabItem.LeftText = Resources.strCompareFolders;
            tabItem.Path = Resources.strCompareFolders;

            tabItem.Image = Resources.compare;

            // Compared tabs are skipped by SaveTabsToSettings.
            tabItem.Compared = true;

            var changes = new List<object>(2);
            changes.Add(tabStrip.GetSelectedTab());
            changes.Add(tabItem);

            this.tabStrip.Items.Insert(this.tabStrip.Items.Count - 2, tabItem);
            this.tabStrip.SetSelectedTab(tabItem);

            tabItem.ParentControl = compareArea;

            this.SelectTab(this, new StatusEventArgs(string.Empty, changes));

            if (TabChanged != null)
            {
                TabChanged(this, new EventArgs());
            }
        }


        public void AddCapacityReportTab(CapacityReport report)
        {
            var tabItem = new ReportTabButton();

            tabItem.LeftText = Resources.strCapacityReport;
            tabItem.Path = Resources.strCapacityReport;

            tabItem.Image = Resources.cap_report;
            tabItem.Compared = true;
            var changes = new List<object>(2);
            changes.Add(tabStrip.GetSelectedTab());
            changes.Add(tabItem);

            this.tabStrip.Items.Insert(this.tabStrip.Items.Count - 2, tabItem);
            this.tabStrip.SetSelectedTab(tabItem);

            tabItem.ParentControl = report;

            this.SelectTab(this, new StatusEventArgs(string.Empty, changes));

            if (TabChanged != null)
            {
                TabChanged(this, new EventArgs());
            }
        }

        public void AddSecurityAssessmentTab(SecurityAccessment report)
        {
            var tabItem = new ReportTabButton();

            tabItem.LeftText = Resources.strSecurityAccessment;
            tabItem.Path = Resources.strSecurityAccessment;

            tabItem.Image = Resources.acess;
            tabItem.Compared = true;

            var changes = new List<object>(2);
            changes.Add(tabStrip.GetSelectedTab());
            changes.Add(tabItem);

            this.tabStrip.Items.Insert(this.tabStrip.Items.Count - 2, tabItem);
            this.tabStrip.SetSelectedTab(tabItem);

            tabItem.ParentControl = report;

            this.SelectTab(this, new StatusEventArgs(string.Empty, changes));

            if (TabChanged != null)
            {
                TabChanged(this, new EventArgs());
            }
        }


		public void LoadTabsFromSettings()
		{
            if (BrowserLauncher.IsDesignMode())
            {
                return;
            }
            
            // With nothing saved, one default tab entry is added to the serializer's list so at
            // least one tab is created.
            if (OptionsFactory.Factory.Serializer.TabItems.Count == 0)
                 OptionsFactory.Factory.Serializer.TabItems.Add(new TabItem(Resources.strMyComputer, string.Empty, Resources.strMyComputer, string.Empty));      

			foreach (TabItem tab in OptionsFactory.Factory.Serializer.TabItems)
			{
				var newTab = new TabButton();
				newTab.AutoSize = false;
				newTab.BackColor = Color.Transparent;
				newTab.CheckOnClick = true;
				newTab.ForeColor = Color.FromArgb(44, 90, 154);
				// Same margin as tab_add, so loaded tabs line up with the add button.
				newTab.Margin = new Padding(6, 1, 0, 2);
				newTab.Size = new Size(99, 23);
				newTab.Tracker = new TabPair();

				var leftAccount = FindTabEndpoint(tab.LeftTab);
				newTab.Tracker.FirstCallback = leftAccount;
                // The image list is keyed by the CloudType name; the right endpoint's icon uses
                // the same lookup.
                newTab.Image = CloudImageCatalog.GetSmallImageList().Images[leftAccount.GetSettings().CloudType.ToString()];

                var rightAccount = FindTabEndpoint(tab.RightTab);
                newTab.Tracker.SecondCallback = rightAccount;
                newTab.Icon = CloudImageCatalog.GetSmallImageList().Images[rightAccount.GetSettings().CloudType.ToString()];

				newTab.Tracker.FirstText = new PathWrapper(tab.LeftPath);
                newTab.Tracker.SecondText = new PathWrapper(tab.RightPath);

				string leftText = newTab.Tracker.FirstCallback.ToString();
				newTab.LeftText = leftText;
				newTab.Path = leftText;
				string rightText = newTab.Tracker.SecondCallback.ToString();
				newTab.RightText = rightText;
				newTab.Caption = rightText;

				// Count - 1 keeps the add button last, so saved tabs keep their order ahead of it.
				this.tabStrip.Items.Insert(this.tabStrip.Items.Count - 1, newTab);
			}

			// The home tab follows the saved tabs, just before the add button.
			this.tabStrip.Items.Insert(this.tabStrip.Items.Count - 1, GetHomeTab());

			// Items[0] is the first saved tab, which exists because of the default entry above.
			TabButton activeTab = (TabButton)this.tabStrip.Items[0];

			this.tabStrip.SetSelectedTab(activeTab);
			activeTab.IsSelectedTab = true;

            (this.Parent as CommanderControl).ShowTabPair(activeTab.Tracker);
            // Now that the strip is filled, fit the labels and check crowding.
            this.tabStrip.RelayoutTabs();
		}

		protected TabItem2 GetHomeTab()
		{
			if (m_homeTab == null)
			{
				// The home view is built with the configured home page when the tab is first
				// requested.
				m_homeTab = new TabItem2();
				m_homeTab.LeftText = Resources.strHome;
				m_homeTab.Path = Resources.strHome;
				m_homeTab.Image = Resources.home_icon;

				var homeView = new WebBrowserWrapper();
				homeView.A(OptionsFactory.HomePage);

				m_homeTab.ParentControl = homeView; 
			}

			return m_homeTab;
		}

		public void SaveTabsToSettings()
		{
			// The saved list is rebuilt from scratch each time.
			OptionsFactory.Factory.Serializer.TabItems.Clear();

            // Stops before the last item, the add button.
            for (int i = 0; i < this.tabStrip.Items.Count - 1; i++)
            {
                var tabItem = this.tabStrip.Items[i] as TabButton;

                // Report tabs and tabs marked Compared are not saved. This covers the
                // home tab, which is a report tab.
                if (tabItem == null || tabItem is ReportTabButton || tabItem.Compared)
                {
                    continue;
                }

                TabPair tabPair;

                // A tab's Tracker is refreshed only when the tab is left (in SelectTab), so the
                // selected tab's live pair comes from the parent.
                if (tabItem.Tracker == null || tabItem.IsSelectedTab)
                {
                    tabPair = (this.Parent as CommanderControl).GetTabPair();
                }
                else
                {
                    tabPair = tabItem.Tracker;
                }

                // When a target item is set, its path is saved; otherwise the pair's
                // displayed text is saved.
                OptionsFactory.Factory.Serializer.TabItems.Add(new TabItem(tabPair.FirstCallback.GetSettings().Name,
                                                                       tabPair.FirstTarget == null ? tabPair.GetFirstText() : ((StorageItem)tabPair.FirstTarget).Path,
                                                                       tabPair.SecondCallback.GetSettings().Name,
                                                                       tabPair.SecondTarget == null ? tabPair.GetSecondText() : ((StorageItem)tabPair.SecondTarget).Path));
            }
			
			// Writes the rebuilt list to disk.
			OptionsFactory.Factory.SaveSettings(false);
		}

		void InitializeEvents()
		{
			tabStrip.CloseRequested += new TabEventHandler(CloseTab);
			tabStrip.CloseOthersRequested += new TabEventHandler(CloseAllButThisTab);
			tabStrip.SelectionChanged += new TabEventHandler(SelectTab);
            // Crowded disables the add button and Spacious re-enables it.
            tabStrip.Crowded += new EventHandler(tabStrip_Crowded);
            tabStrip.Spacious += new EventHandler(tabStrip_Spacious);

			// Runs right after InitializeComponent, when only tab_add is in the strip.
			for (int i = 0; i < this.tabStrip.Items.Count; i++)
			{
				var otherTab = (TabButton)this.tabStrip.Items[i];

				otherTab.ForeColor = Color.FromArgb(119, 136, 156);
			}

			tabStrip.BackColor = Color.FromArgb(191, 219, 254);
		}

		private void tabStrip_Spacious(object sender, EventArgs e)
		{
			tab_add.Enabled = true;
		}

		private void tabStrip_Crowded(object sender, EventArgs e)
		{
			tab_add.Enabled = false;
		}

        private void TabItems_TabChangedAfter(object sender, StatusEventArgs i_Args)
		{
			// Report tabs keep their fixed captions when the left location changes.
			if (tabStrip.GetSelectedTab() is ReportTabButton)
			{
				return;
			}

            var activeItem = (TabButton)tabStrip.GetSelectedTab();

			// The message is the new left caption, and the data is a CloudType whose name keys the
			// image list.
			string text = i_Args.GetMessage();
			activeItem.LeftText = text;
			activeItem.Path = text;
			tabStrip.GetSelectedTab().Image = CloudImageCatalog.GetSmallImageList().Images[((CloudType)i_Args.GetData()).ToString()];
			tabStrip.Invalidate(true);
		}

        private void TabItems_TabChanged(object sender, StatusEventArgs i_Args)
		{
			if (tabStrip.GetSelectedTab() is ReportTabButton)
			{
				return;
			}

            var activeItem = (TabButton)tabStrip.GetSelectedTab();

			string text = i_Args.GetMessage();
			// Right-side counterpart of TabItems_TabChangedAfter: updates RightText, Caption and
			// Icon.
			activeItem.RightText = text;
			activeItem.Caption = text;
			activeItem.Icon = CloudImageCatalog.GetSmallImageList().Images[((CloudType)i_Args.GetData()).ToString()];
			tabStrip.Invalidate(true);
		}

		protected void CloseAllButThisTab(object sender, StatusEventArgs e)
		{
            if (DialogResult.Yes == MessageBox.Show(Resources.strCloseAllButThisConfirmation, OptionsFactory.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question))
			{
				// Example: with [A, B, C] and A removed at i = 0, B moves to index 0; i-- then the
				// loop's i++ returns to 0, so B is still checked.
				for (int i = 0; i < tabStrip.Items.Count; i++)
				{
					var tabItem = (TabButton)tabStrip.Items[i];
					if (!tabItem.Equals(e.GetData()) && tabItem.IsFixedWidth())
					{
                        RemoveTabItem(tabItem);
                        i--;
					}
				}

				// The remembered tab may have been removed, so it is forgotten.
				m_activeTab = null;
                tab_add.Enabled = true;

				if (TabChanged != null)
				{
				    // Passes on the original request arguments to subscribers.
				    TabChanged(sender, e);
				}
			}
		}

		protected void CloseTab(object sender, StatusEventArgs e)
		{
            var selectedItem = e.GetData();
			var dialogResult = DialogResult.Yes;

            if (OptionsFactory.Factory.Serializer.GeneralOptions.AskBeforeClosingTab)
            {
                bool doNotAskAgain;
                dialogResult = MessageBoxDontAskAgain.A(this, Resources.strDelTabMsg, out doNotAskAgain);

                // "Don't ask again" takes effect only when the answer is Yes, and is persisted at
                // once.
                if (doNotAskAgain && dialogResult == DialogResult.Yes)
                {
                    OptionsFactory.Factory.Serializer.GeneralOptions.AskBeforeClosingTab = false;
                    OptionsFactory.Factory.SaveSettings(false);
                }
            }

            if (dialogResult.Equals(DialogResult.Yes))
			{
			    // A closed tab must not remain the fallback target.
			    if ((object)m_activeTab == selectedItem)
			    {
                    m_activeTab = null;
			    }
                
				if (selectedItem.Equals(tabStrip.GetSelectedTab()))
				{
					var changes = new List<object>(2);
					changes.Add(tabStrip.GetSelectedTab());
                    // The closed tab is recorded as the previous entry before removal, then a new
                    // selection is chosen.
                    RemoveTabItem((TabButton)selectedItem);

                    // Falls back to the last tab the user left, or else to the first item in the
                    // strip.
                    OwnerDrawBase prevTab = m_activeTab ?? (TabButton)tabStrip.Items[0];

					changes.Add(prevTab);

					tabStrip.SetSelectedTab(prevTab);
                    
					SelectTab(this, new StatusEventArgs(string.Empty, changes));
					// SelectTab remembers the closed tab as the previous one; it is forgotten.
					m_activeTab = null;
				}
				else
				{
                    RemoveTabItem((TabButton)selectedItem);
				}

				tab_add.Enabled = true;
			}

		    // Raised whether or not the user confirmed the close.
		    if (TabChanged != null)
			{
			    TabChanged(sender, e);
			}
		}

	    private void RemoveTabItem(TabButton removeTabItem)
	    {
            // Report views may still be loading, so their work is stopped or cancelled before the
            // tab is removed.
            if (removeTabItem is ReportTabButton)
	        {
                var accessLogView = removeTabItem.ParentControl as CloudFrontAccessLog;

                if (accessLogView != null)
                {
                    accessLogView.StopLoading();
                }

                var capacityReport = removeTabItem.ParentControl as CapacityReport;

                if (capacityReport != null)
                {
                    capacityReport.Cancel();
                }
	        }

            tabStrip.Items.Remove(removeTabItem);            
	    }

		protected void SelectTab(object sender, StatusEventArgs e)
		{
			// Expects the [previous, new] list built by the add and close paths; entries that are
			// not TabButtons become null.
			var previousTab = ((List<object>)e.GetData())[0] as TabButton;
			var selectedTab = ((List<object>)e.GetData())[1] as TabButton;

			if (previousTab != null)
			{
				// The parent's live pair is stored in the tab being left, so returning to it later
				// restores its locations.
				previousTab.Tracker = (this.Parent as CommanderControl).GetTabPair();
				previousTab.IsSelectedTab = false;
				m_activeTab = previousTab;

				if (selectedTab != null)
				{
					// A view tab keeps the previous pair in the panes and shows its view on top. A
					// connection tab shows its own pair, or the previous one when it has none yet.
					if (selectedTab.ParentControl != null)
					{
                        (this.Parent as CommanderControl).ShowTabPair(previousTab.Tracker);
                        (this.Parent as CommanderControl).ShowView(selectedTab.ParentControl);
					}
					else
					{
                        (this.Parent as CommanderControl).ShowTabPair(selectedTab.Tracker ?? previousTab.Tracker);
					}

					// Nothing is marked selected when the previous entry is not a TabButton.
					selectedTab.IsSelectedTab = true;
				}	
			} 
		}

        private void tab_add_CheckedChanged(object sender, EventArgs e)
        {
        }

        private void AddTabItem_Clicked(object sender, EventArgs e)
        {
            AddNewTabItem(null);
        }

        private void AddNewTabItem(TabPair tabPair)
        {
            var tabItem = new TabButton();
            // A null pair means "copy the parent's current pair".
            var pair = tabPair;

            // With only the add button in the strip, the new tab is created without captions or
            // icons.
            if (this.tabStrip.Items.Count > 1)
            {
                pair = pair ?? (this.Parent as CommanderControl).GetTabPair();

                string leftText = pair.FirstCallback.ToString();
                tabItem.LeftText = leftText;
                tabItem.Path = leftText;
                string rightText = pair.SecondCallback.ToString();
                tabItem.RightText = rightText;
                tabItem.Caption = rightText;
                tabItem.Image = CloudImageCatalog.GetSmallImageList().Images[pair.FirstCallback.GetSettings().CloudType.ToString()];
                tabItem.Icon = CloudImageCatalog.GetSmallImageList().Images[pair.SecondCallback.GetSettings().CloudType.ToString()];
            }

            var changes = new List<object>(2);
            changes.Add(tabStrip.GetSelectedTab());
            changes.Add(tabItem);

            this.tabStrip.Items.Insert(this.tabStrip.Items.Count - 2, tabItem);
            this.tabStrip.SetSelectedTab(tabItem);

            this.SelectTab(this, new StatusEventArgs(string.Empty, changes));

            if (TabChanged != null)
            {
                TabChanged(this, new EventArgs());
            }
        }

        private void AdvancedTabControl_Load(object sender, EventArgs e)
        {
            // Location-change events are wired only when hosted in a CommanderControl.
            if (!(Parent is CommanderControl))
            {
                return;
            }

            (Parent as CommanderControl).AddRightLocationChanged(new TabEventHandler(TabItems_TabChanged));
            (Parent as CommanderControl).AddLeftLocationChanged(new TabEventHandler(TabItems_TabChangedAfter));
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();

            base.Dispose(disposing);
        }

		#region Component Designer generated code

		private void InitializeComponent()
		{
		    var resources = new System.ComponentModel.ComponentResourceManager(typeof (AdvancedTabControl));
            tabStrip = new TabStrip();
            this.tab_add = new TabButton();
            this.tabStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabStrip
            // 
            this.tabStrip.AutoSize = false;
            this.tabStrip.BackColor = System.Drawing.Color.Transparent;
            this.tabStrip.CanOverflow = false;
            this.tabStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.tabStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tab_add});
            this.tabStrip.Location = new System.Drawing.Point(0, 0);
            this.tabStrip.Name = "tabStrip";
            this.tabStrip.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.tabStrip.Size = new System.Drawing.Size(384, 38);
            this.tabStrip.TabIndex = 0;
            this.tabStrip.TabSpacing = 0;
            // 
            // tab_add
            // 
            this.tab_add.AutoSize = false;
            this.tab_add.BackColor = System.Drawing.Color.Transparent;
            this.tab_add.CheckOnClick = true;
            this.tab_add.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tab_add.Font = new System.Drawing.Font(Properties.Resources.FontName, 9F);
            this.tab_add.ForeColor = System.Drawing.Color.FromArgb(44, 90, 154);
            this.tab_add.LeftText = TextData.AppStrings.StringTable.CachedString45();
            this.tab_add.RightText = TextData.AppStrings.StringTable.CachedString45();
            this.tab_add.Image = ((System.Drawing.Image)(resources.GetObject("tab_add.Image")));
            this.tab_add.Icon = null;
            this.tab_add.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tab_add.Margin = new System.Windows.Forms.Padding(6, 1, 0, 2);
            this.tab_add.Name = "tab_add";
            this.tab_add.Size = new System.Drawing.Size(37, 20);
            this.tab_add.Path = "+";
            this.tab_add.Caption = TextData.AppStrings.StringTable.CachedString45();
            this.tab_add.ToolTipText = "Add Cloud Connector";
            this.tab_add.IsAddButton = true;
            this.tab_add.CheckedChanged += new System.EventHandler(this.tab_add_CheckedChanged);
            this.tab_add.Click += new System.EventHandler(this.AddTabItem_Clicked);
            // 
            // AdvancedTabControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);          
            this.Controls.Add(tabStrip);
            this.Name = "AdvancedTabControl";
            this.Size = new System.Drawing.Size(384, 365);
            this.Load += new EventHandler(this.AdvancedTabControl_Load);
            this.tabStrip.ResumeLayout(false);
            this.tabStrip.PerformLayout();
            this.ResumeLayout(false);

        }
		#endregion


    }
}

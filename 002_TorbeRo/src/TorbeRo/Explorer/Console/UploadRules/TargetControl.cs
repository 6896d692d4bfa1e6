/*
 * Lets the user choose which buckets an upload rule targets, using five radio buttons, two of
 * which unlock a bucket list selector. The checked radio button drives everything else.
 * SelectionType reads the mode back from it, and SelectedBuckets and Filter pull their buckets
 * from the selector that matches it. Setting Filter or SelectionType checks a button while the
 * _isInitializing flag is raised, so the bucket picker does not pop up during programmatic loads.
 * Radio changes and edits inside either selector both notify the handlers registered through
 * AddSelectionChanged.
 */
using System;
using TorbeRo.Base;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using TorbeRo.Client.Options.UploadRules;
using TorbeRo.Explorer.Console.Controls;
using TextData;

namespace TorbeRo.Explorer.Console.UploadRules
{
	public class TargetControl : UserControl
	{
		/// <summary>
		/// True only while the SelectionType setter assigns Checked. That lets
		/// radioButton_CheckedChanged tell code-driven changes apart from user clicks.
		/// </summary>
		private bool _isInitializing;
		private EventHandler _selectionChanged;
		private IContainer components;
		private RadioButton rbnThisOnly;
		private RadioButton rbnSelect;
		private RadioButton rbnIncludeBuckets;
		private RadioButton rbnMask;
		private RadioButton rbnExcludeBuckets;
		private SelectBuckets selectIncludeBuckets;
		private SelectBuckets selectExcludeBuckets;

		public TargetControl()
		{
			InitializeComponent();
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Localizable(false)]
		[Browsable(false)]
		public CloudAccount Account
		{
			set
			{
				selectIncludeBuckets.Account = value;
				selectExcludeBuckets.Account = value;
				// The provider catalog is indexed by the account's cloud type. A null account
				// throws here, after both selectors have already received it.
				UiResources2 clientProviderInfo = CloudImageCatalog.GetProviderEntries()[value.GetSettings().CloudType];
				rbnThisOnly.Text = clientProviderInfo.AnyBucketText;
				rbnIncludeBuckets.Text = clientProviderInfo.SpecificBucketText;
				rbnExcludeBuckets.Text = clientProviderInfo.ExceptBucketText;
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DefaultValue(null)]
		[Localizable(false)]
		public BucketFilter Filter
		{
			get
			{
				var result = new BucketFilter
				{
					FilterType = this.SelectionType,
					Buckets = this.SelectedBuckets
				};
				return result;
			}
			set
			{
				// A null filter becomes None, which the SelectionType setter maps to the this-only
				// button.
				if (value == null)
				{
					this.SelectionType = BucketSelection.None;
				}
				else
				{
					// The mode is applied first so the right radio is checked. Only the selector
					// matching the mode receives Buckets, and the other selector keeps its
					// previous list.
					this.SelectionType = value.FilterType;
					if (value.FilterType == BucketSelection.IncludeSelectedBuckets)
					{
						this.selectIncludeBuckets.SelectedBuckets = value.Buckets;
					}
					else if (value.FilterType == BucketSelection.ExcludeSelectedBuckets)
					{
						this.selectExcludeBuckets.SelectedBuckets = value.Buckets;
					}
				}
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Localizable(false)]
		public List<string> SelectedBuckets
		{
			get
			{
				// Buckets come only from the selector tied to the checked radio. For All,
				// BucketMask or None, a fresh empty list is returned.
				if (this.rbnIncludeBuckets.Checked)
				{
					return this.selectIncludeBuckets.SelectedBuckets;
				}
				if (this.rbnExcludeBuckets.Checked)
				{
					return this.selectExcludeBuckets.SelectedBuckets;
				}
				return new List<string>();
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		[Localizable(false)]
		public bool HasValidSelection
		{
			get
			{
				// The include and exclude modes need at least one bucket. Every other mode counts
				// as valid with no buckets.
				if (this.rbnIncludeBuckets.Checked && this.selectIncludeBuckets.SelectedBuckets.Count < 1)
				{
					return false;
				}
				if (this.rbnExcludeBuckets.Checked && this.selectExcludeBuckets.SelectedBuckets.Count < 1)
				{
					return false;
				}
				return true;
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Localizable(false)]
		public BucketSelection SelectionType
		{
			get
			{
				// The this-only button has no branch of its own, so it falls through to None. The
				// same happens when nothing is checked.
				if (this.rbnSelect.Checked)
				{
					return BucketSelection.All;
				}
				if (this.rbnMask.Checked)
				{
					return BucketSelection.BucketMask;
				}
				if (this.rbnIncludeBuckets.Checked)
				{
					return BucketSelection.IncludeSelectedBuckets;
				}
				if (this.rbnExcludeBuckets.Checked)
				{
					return BucketSelection.ExcludeSelectedBuckets;
				}
				return BucketSelection.None;
			}
			set
			{
				// WinForms raises CheckedChanged inside the Checked assignment, so the flag must
				// be up before the switch. If the target button is already checked, no event fires
				// at all.
				this._isInitializing = true;
                switch (value)
                {
                    case BucketSelection.All:
                        this.rbnSelect.Checked = true;
                        break;
                    case BucketSelection.BucketMask:
                        this.rbnMask.Checked = true;
                        break;
                    case BucketSelection.IncludeSelectedBuckets:
                        this.rbnIncludeBuckets.Checked = true;
                        break;
                    case BucketSelection.ExcludeSelectedBuckets:
                        this.rbnExcludeBuckets.Checked = true;
                        break;
                    // None and any value not listed select the this-only button.
                    default:
                        this.rbnThisOnly.Checked = true;
                        break;
                }
				this._isInitializing = false;
			}
		}

        /// <summary>
        /// When true, checking include or exclude with an empty list opens that selector's bucket
        /// picker.
        /// </summary>
        public bool GetLoadBucketsOnCheck()
        {
            return bShowBuckets;
        }

        public void SetLoadBucketsOnCheck(bool Value)
        {
            bShowBuckets = Value;
        }

        public void AddSelectionChanged(EventHandler handler)
        {
            this._selectionChanged += handler;
        }

        public void RemoveSelectionChanged(EventHandler handler)
        {
            this._selectionChanged -= handler;
        }

        /// <summary>
        /// Calls the registered handlers with this control as sender. Does nothing when no handler
        /// is registered.
        /// </summary>
        private void raiseModifyEvent()
        {
            if (this._selectionChanged == null)
            {
                return;
            }
            this._selectionChanged(this, EventArgs.Empty);
        }

        private void radioButton_CheckedChanged(object sender, EventArgs e)
        {
            // A switch fires CheckedChanged on both the cleared and the newly checked button.
            // Handling only the checked one means each switch raises a single modify event.
            if (!((RadioButton)sender).Checked)
            {
                return;
            }
            // Both selectors are disabled first, then only the one belonging to the checked radio
            // is re-enabled.
            this.selectIncludeBuckets.Enabled = false;
            this.selectExcludeBuckets.Enabled = false;
            if (sender == this.rbnIncludeBuckets)
            {
                this.selectIncludeBuckets.Enabled = true;
                // The picker opens only for a user change, with auto-load on and the list still
                // empty.
                if (!this._isInitializing && this.GetLoadBucketsOnCheck() && this.selectIncludeBuckets.SelectedBuckets.Count == 0)
                {
                    this.selectIncludeBuckets.ShowBucketPicker();
                }
            }
            else if (sender == this.rbnExcludeBuckets)
            {
                this.selectExcludeBuckets.Enabled = true;
                if (!this._isInitializing && this.GetLoadBucketsOnCheck() && this.selectExcludeBuckets.SelectedBuckets.Count == 0)
                {
                    this.selectExcludeBuckets.ShowBucketPicker();
                }
            }
            // Also raised for programmatic changes made through the SelectionType setter.
            this.raiseModifyEvent();
        }

        /// <summary>
        /// Edits in either selector are forwarded, whether or not its radio is checked.
        /// </summary>
        private void selectBuckets_BucketsChanged(object sender, EventArgs e)
        {
            this.raiseModifyEvent();
        }

		/// <summary>
		/// Hides the All and mask buttons and returns the gap between the select and include tops,
		/// so the caller can shrink itself. Example: tops of 30 and 78 give a delta of 48, and
		/// controls below rbnSelect's bottom move up by 48.
		/// </summary>
		public int CollapseTopRadios()
		{
			this.rbnSelect.Visible = false;
			this.rbnMask.Visible = false;
			int delta = this.rbnIncludeBuckets.Top - this.rbnSelect.Top;
			this.ShiftControlsUp(this.rbnSelect.Bottom, delta);
			return delta;
		}

        private void ShiftControlsUp(int fromHeight, int delta)
        {
            foreach (Control control in this.Controls)
            {
                // Only controls that start below fromHeight move. Bottom-anchored ones are left in
                // place so anchoring repositions them when the height drops.
                if (control.Top > fromHeight && (control.Anchor & AnchorStyles.Bottom) != AnchorStyles.Bottom)
                {
                    control.Top -= delta;
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// rbnThisOnly starts checked. All five radios share one CheckedChanged handler, and both
        /// selectors forward their bucket changes.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(TargetControl));
            this.rbnThisOnly = new RadioButton();
            this.rbnSelect = new RadioButton();
            this.rbnIncludeBuckets = new RadioButton();
            this.rbnMask = new RadioButton();
            this.rbnExcludeBuckets = new RadioButton();
            this.selectExcludeBuckets = new SelectBuckets();
            this.selectIncludeBuckets = new SelectBuckets();
            this.SuspendLayout();
            resources.ApplyResources(this.rbnThisOnly, StringTable.ThisOnlyButtonName());
            this.rbnThisOnly.Checked = true;
            this.rbnThisOnly.Name = StringTable.ThisOnlyButtonName();
            this.rbnThisOnly.TabStop = true;
            this.rbnThisOnly.UseVisualStyleBackColor = true;
            this.rbnThisOnly.CheckedChanged += new EventHandler(this.radioButton_CheckedChanged);
            resources.ApplyResources(this.rbnSelect, StringTable.SelectAllButtonName());
            this.rbnSelect.Name = StringTable.SelectAllButtonName();
            this.rbnSelect.UseVisualStyleBackColor = true;
            this.rbnSelect.CheckedChanged += new EventHandler(this.radioButton_CheckedChanged);
            resources.ApplyResources(this.rbnIncludeBuckets, StringTable.IncludeBucketsButtonName());
            this.rbnIncludeBuckets.Name = StringTable.IncludeBucketsButtonName();
            this.rbnIncludeBuckets.UseVisualStyleBackColor = true;
            this.rbnIncludeBuckets.CheckedChanged += new EventHandler(this.radioButton_CheckedChanged);
            resources.ApplyResources(this.rbnMask, StringTable.MaskButtonName());
            this.rbnMask.Name = StringTable.MaskButtonName();
            this.rbnMask.UseVisualStyleBackColor = true;
            this.rbnMask.CheckedChanged += new EventHandler(this.radioButton_CheckedChanged);
            resources.ApplyResources(this.rbnExcludeBuckets, StringTable.ExcludeBucketsButtonName());
            this.rbnExcludeBuckets.Name = StringTable.ExcludeBucketsButtonName();
            this.rbnExcludeBuckets.UseVisualStyleBackColor = true;
            this.rbnExcludeBuckets.CheckedChanged += new EventHandler(this.radioButton_CheckedChanged);
            resources.ApplyResources(this.selectExcludeBuckets, StringTable.ExcludeBucketsSelectorName());
            this.selectExcludeBuckets.Name = StringTable.ExcludeBucketsSelectorName();
            this.selectExcludeBuckets.AddBucketsChanged(new EventHandler(this.selectBuckets_BucketsChanged));
            resources.ApplyResources(this.selectIncludeBuckets, StringTable.IncludeBucketsSelectorName());
            this.selectIncludeBuckets.Name = StringTable.IncludeBucketsSelectorName();
            this.selectIncludeBuckets.AddBucketsChanged(new EventHandler(this.selectBuckets_BucketsChanged));
            this.AutoScaleMode = AutoScaleMode.Inherit;
            this.Controls.Add(this.selectExcludeBuckets);
            this.Controls.Add(this.selectIncludeBuckets);
            this.Controls.Add(this.rbnExcludeBuckets);
            this.Controls.Add(this.rbnMask);
            this.Controls.Add(this.rbnIncludeBuckets);
            this.Controls.Add(this.rbnSelect);
            this.Controls.Add(this.rbnThisOnly);
            this.Name = StringTable.TargetControlTypeName();
            resources.ApplyResources(this, StringTable.CachedString34());
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private bool bShowBuckets;
    }
}

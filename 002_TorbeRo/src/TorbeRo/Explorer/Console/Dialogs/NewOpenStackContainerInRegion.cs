/*
 * Extends the new-container dialog with a region drop-down. Each region code from the provider is
 * paired with the value Hr returns for it, which is the text the list shows; SelectedRegion
 * returns the code behind the chosen entry. With fewer than two regions, the drop-down and its
 * label are hidden, and a lone region stays selected.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using TorbeRo.Shared.Dialogs;

namespace TorbeRo.Explorer.Console.Dialogs
{
    public class NewOpenStackContainerInRegion : NewOpenStackContainer
    {
        private ContainerRegionProvider _settings = null;
        private IContainer components;
        private Label lblRegion;
        private ComboBox _regions;

        /// <summary>
        /// Null when nothing is selected, as with an empty region list or the parameterless
        /// constructor.
        /// </summary>
        public string SelectedRegion
        {
            get
            {
                if (_regions.SelectedItem == null)
                {
                    return null;
                }
                else
                {
                    return ((RegionItem)_regions.SelectedItem).RegionCode;
                }
            }
        }

        private List<RegionItem> _regionPairs = new List<RegionItem>();

        public NewOpenStackContainerInRegion()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Rejects a null provider; this() has already run InitializeComponent, so _regions exists
        /// when Initialize fills it.
        /// </summary>
        public NewOpenStackContainerInRegion(ContainerRegionProvider Settings)
            : this()
        {
            if (Settings == null)
            {
                throw new ArgumentNullException(TextData.StringTable.Ed());
            }
            _settings = Settings;
            Initialize();
        }

        private void Initialize()
        {
            foreach (string r in _settings.GetRegions())
            {
                _regionPairs.Add(new RegionItem(r, _settings.Hr(r)));
            }

            PopulateRegions();
        }

        /// <summary>
        /// Nothing here shows the hidden controls again. With one region, SelectedRegion still
        /// returns its code without the user choosing it.
        /// </summary>
        private void PopulateRegions()
        {
            _regions.Items.Clear();
            _regions.Items.AddRange(_regionPairs.ToArray());
            if (_regions.Items.Count > 0)
            {
                _regions.SelectedIndex = 0;
            }
            if (_regions.Items.Count < 2)
            {
                _regions.Visible = false;
                lblRegion.Visible = false;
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

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(NewOpenStackContainerInRegion));
            this.lblRegion = new Label();
            this._regions = new ComboBox();
            this.SuspendLayout();
            resources.ApplyResources(this.okButton, TextData.StringTable.CachedString163());
            resources.ApplyResources(this.cancelButton, TextData.StringTable.CachedString162());
            resources.ApplyResources(this.lblRegion, TextData.StringTable.Ea());
            this.lblRegion.Name = TextData.StringTable.Ea();
            this._regions.DropDownStyle = ComboBoxStyle.DropDownList;
            resources.ApplyResources(this._regions, TextData.StringTable.EE());
            this._regions.Name = TextData.StringTable.EE();
            resources.ApplyResources(this, TextData.StringTable.CachedString34());
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this._regions);
            this.Controls.Add(this.lblRegion);
            this.Name = TextData.StringTable.Ee();
            this.Controls.SetChildIndex(this.lblRegion, 0);
            this.Controls.SetChildIndex(this._regions, 0);
            this.Controls.SetChildIndex(this.okButton, 0);
            this.Controls.SetChildIndex(this.cancelButton, 0);
            this.Controls.SetChildIndex(this.nameLabel, 0);
            this.Controls.SetChildIndex(this.nameTextBox, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Entry in _regions: the list displays ToString, which is DisplayName, while
        /// SelectedRegion returns RegionCode.
        /// </summary>
        private class RegionItem
        {

            public RegionItem(string value, string name)
            {
                RegionCode = value;
                DisplayName = name;
            }

            public string RegionCode;
            public string DisplayName;

            override public string ToString()
            {
                return DisplayName;
            }
        }
    }
}

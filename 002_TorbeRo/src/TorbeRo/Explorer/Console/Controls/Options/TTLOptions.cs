/*
 * Edits a time-to-live as a count plus a unit chosen from a drop-down, and converts between that
 * pair and a total number of seconds. The drop-down index is cast straight to TimeUnit, so its
 * four items must stay in Seconds, Minutes, Hours, Days order. Changing the unit rescales the
 * count's upper bound so that count times unit stays within MaxTtlAgeInSeconds. Handlers added
 * through AddValueChanged hear of every count or unit change.
 */
namespace TorbeRo.Explorer.Console.Controls.Options
{
    using TorbeRo.Explorer.Console.Properties;
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;

    public class TTLOptions : UserControl
    {
        private const long MaxTtlAgeInSeconds = 3153600000L;
        private EventHandler changed;
        private IContainer components;
        private NumericUpDown nWeeks;
        protected Label titleLabel;
        private ComboBox boxTTL;

        public TTLOptions()
        {
            this.InitializeComponent();
            // Selecting the first unit fires boxTTP_SelectedIndexChanged, which sets the count's
            // maximum for seconds; no handlers are registered yet, so nobody is notified.
            this.boxTTL.SelectedIndex = 0;
        }

        /// <summary>
        /// Seconds per unit, where 0xe10 is 3600 and 0x15180 is 86400; any other value, such as a
        /// cast from SelectedIndex -1, throws.
        /// </summary>
        private static long GetMultiplierToSeconds(TimeUnit options)
        {
            switch (options)
            {
                case TimeUnit.Seconds:
                    return 1L;

                case TimeUnit.Minutes:
                    return 60L;

                case TimeUnit.Hours:
                    return 0xe10L;

                case TimeUnit.Days:
                    return 0x15180L;
            }
            throw new Exception(Resources.msgInvalidBoxTTL);
        }

        private void UpdateWeeksMaximumFunct()
        {
            // Integer division gives the largest whole count: Hours allows 3153600000 / 3600 =
            // 876000, and Days allows 3153600000 / 86400 = 36500.
            this.nWeeks.Maximum = (decimal)(MaxTtlAgeInSeconds / GetMultiplierToSeconds((TimeUnit)this.boxTTL.SelectedIndex));
        }

        public void AddValueChanged(EventHandler handler)
        {
            this.changed += handler;
        }

        public void RemoveValueChanged(EventHandler handler)
        {
            this.changed -= handler;
        }

        protected void OnValueChanged()
        {
            if (this.changed != null)
            {
                this.changed(this, new EventArgs());
            }
        }

        public long GetTotalSeconds()
        {
            // The count is truncated to a whole number and then scaled, so 3 with Minutes selected
            // gives 180.
            return ((long)this.nWeeks.Value * GetMultiplierToSeconds((TimeUnit)this.boxTTL.SelectedIndex));
        }

        /// <summary>
        /// Picks the largest unit that divides the input exactly, trying days, then hours, then
        /// minutes: 7200 gives 2 hours, 90 gives 90 seconds, and 0 gives 0 days. The unit is set
        /// before the count so the count is checked against that unit's maximum, and NumericUpDown
        /// throws for a value outside its range.
        /// </summary>
        public void SetTotalSeconds(long seconds)
        {
            if ((seconds % GetMultiplierToSeconds(TimeUnit.Days)) == 0L)
            {
                this.boxTTL.SelectedIndex = 3;
                this.nWeeks.Value = seconds / GetMultiplierToSeconds(TimeUnit.Days);
            }
            else if ((seconds % GetMultiplierToSeconds(TimeUnit.Hours)) == 0L)
            {
                this.boxTTL.SelectedIndex = 2;
                this.nWeeks.Value = seconds / GetMultiplierToSeconds(TimeUnit.Hours);
            }
            else if ((seconds % GetMultiplierToSeconds(TimeUnit.Minutes)) == 0L)
            {
                this.boxTTL.SelectedIndex = 1;
                this.nWeeks.Value = seconds / GetMultiplierToSeconds(TimeUnit.Minutes);
            }
            else
            {
                this.boxTTL.SelectedIndex = 0;
                this.nWeeks.Value = seconds;
            }
        }

        public string GetDisplayText()
        {
            return this.GeTText(true);
        }

        /// <summary>
        /// With bTTP true, the title label text is prepended without its '&amp;' access-key
        /// markers; the count, Resources.PreffixTTL and the lower-cased unit text follow.
        /// </summary>
        private string GeTText(bool bTTP)
        {
            string str = string.Empty;
            if (bTTP)
            {
                string str2 = string.Empty;
                string text = this.titleLabel.Text;
                foreach (char ch in text)
                {
                    if (ch != '&')
                    {
                        str2 = str2 + ch;
                    }
                }
                str = str + str2 + Resources.PreffixTTL;
            }
            str = str + this.nWeeks.Value + Resources.PreffixTTL + this.boxTTL.SelectedItem.ToString().ToLower();
            return str;
        }

        public static string FormatSeconds(long seconds)
        {
            // A throwaway control reuses the unit choice of SetTotalSeconds, and the title is left
            // out.
            TTLOptions options = new TTLOptions();
            options.SetTotalSeconds(seconds);
            return options.GeTText(false);
        }

        private void nWeeks_ValueChanged(object sender, EventArgs e)
        {
            this.OnValueChanged();
        }

        private void boxTTP_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The maximum is rescaled before handlers run, so a handler reading GetTotalSeconds
            // sees the new unit and its bound.
            this.UpdateWeeksMaximumFunct();
            this.OnValueChanged();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(TTLOptions));
            this.nWeeks = new System.Windows.Forms.NumericUpDown();
            this.titleLabel = new System.Windows.Forms.Label();
            this.boxTTL = new System.Windows.Forms.ComboBox();
            ((System.ComponentModel.ISupportInitialize)this.nWeeks).BeginInit();
            this.SuspendLayout();
            // 
            // nWeeks
            // 
            resources.ApplyResources(this.nWeeks, "nWeeks");
            this.nWeeks.Maximum = new decimal(new int[] {
            -1141367296,
            0,
            0,
            0});
            this.nWeeks.Name = "nWeeks";
            this.nWeeks.ValueChanged += new System.EventHandler(this.nWeeks_ValueChanged);
            // 
            // titleLabel
            // 
            resources.ApplyResources(this.titleLabel, "lbUnits");
            this.titleLabel.Name = "lbUnits";
            // 
            // boxTTL
            // 
            resources.ApplyResources(this.boxTTL, "boxTTL");
            this.boxTTL.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.boxTTL.FormattingEnabled = true;
            this.boxTTL.Items.AddRange(new object[] {
            resources.GetString("boxTTL.Items"),
            resources.GetString("boxTTL.Items1"),
            resources.GetString("boxTTL.Items2"),
            resources.GetString("boxTTL.Items3")});
            this.boxTTL.Name = "boxTTL";
            this.boxTTL.SelectedIndexChanged += new System.EventHandler(this.boxTTP_SelectedIndexChanged);
            // 
            // TTLOptions
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.boxTTL);
            this.Controls.Add(this.nWeeks);
            this.Controls.Add(this.titleLabel);
            this.MinimumSize = new System.Drawing.Size(261, 21);
            this.Name = "TTLOptions";
            ((System.ComponentModel.ISupportInitialize)this.nWeeks).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private enum TimeUnit
        {
            Seconds,
            Minutes,
            Hours,
            Days
        }
    }
}

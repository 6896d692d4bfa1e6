/*
 * A WinForms user control that lets the user pick either a day count or a date through two radio
 * buttons, enabling only the input paired with the checked button. Callers subscribe through
 * AddValueChanged and get one notification for each radio switch, day-count change or date change;
 * the properties read and write the inner controls directly.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace TorbeRo.Explorer.Console.Controls
{
  public class DayDateControl : UserControl
  {
    private EventHandler m_valueChanged;
    private System.ComponentModel.IContainer components;
    private FlowLayoutPanel m_flowPanel;
    private RadioButton m_rbCreationDays;
    private NumericUpDown m_numDaysPast;
    private Label m_lblDays;
    private RadioButton m_rbDaysPast;
    private DateTimePicker m_dtpDateTime;

    public void AddValueChanged(EventHandler handler)
    {
      m_valueChanged += handler;
    }

    public void RemoveValueChanged(EventHandler handler)
    {
      m_valueChanged -= handler;
    }

    private void OnSelectionChanged()
    {
      if (m_valueChanged == null) return;
      m_valueChanged(this, EventArgs.Empty);
    }

    [Localizable(false)]
    public bool DaysSelected
    {
      // True when the first radio button, the one paired with the day counter, is checked; setting
      // false checks the other button, which unchecks this one.
      get { return m_rbCreationDays.Checked; }
      set
      {
        if (value)
        {
          m_rbCreationDays.Checked = true;
          return;
        }
        m_rbDaysPast.Checked = true;
      }
    }

    [Localizable(false)]
    public int DayCount
    {
      // NumericUpDown rejects values outside its Minimum and Maximum, which SetMinDays and
      // SetMaxDays change; the designer sets the maximum to 10000000 and the start value to 20.
      get { return (int)m_numDaysPast.Value; }
      set { m_numDaysPast.Value = value; }
    }

    [Localizable(false)]
    public DateTime SelectedDate
    {
      // SpecifyKind only relabels the Kind, so the picker's clock value comes back unchanged
      // rather than converted to UTC.
      get { return DateTime.SpecifyKind(m_dtpDateTime.Value, DateTimeKind.Utc); }
      set { m_dtpDateTime.Value = DateTime.SpecifyKind(value, DateTimeKind.Local); }
    }

    public DayDateControl ()
		{
      InitializeComponent();
      // The picker fires ValueChanged here, but nothing is subscribed yet, so no notification goes
      // out.
      m_dtpDateTime.Value = DateTime.UtcNow.Date;
    }

    private void rbCheckedChanged( object sender, EventArgs e )
    {
      var rb = ((RadioButton)sender);
			// Switching radio buttons raises CheckedChanged on both; this skips the one being
			// unchecked so listeners hear one change per switch.
			if (!rb.Checked)
        return;

      m_numDaysPast.Enabled = m_rbCreationDays.Checked;
      m_dtpDateTime.Enabled = m_rbDaysPast.Checked;
      OnSelectionChanged();
    }

    public decimal GetMinDays()
    {
      return m_numDaysPast.Minimum;
    }

    public void SetMinDays ( decimal val )
    {
      m_numDaysPast.Minimum = val;
    }

    public decimal GetMaxDays ()
    {
      return m_numDaysPast.Maximum;
    }

    public void SetMaxDays ( decimal val )
    {
      m_numDaysPast.Maximum = val;
    }


    private void m_numDaysPast_ValueChanged ( object sender, EventArgs e )
    {
      OnSelectionChanged();
    }

    private void m_dtpDateTime_ValueChanged ( object sender, EventArgs e )
    {
      OnSelectionChanged();
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      var resources = new System.ComponentModel.ComponentResourceManager(typeof(DayDateControl));
      this.m_flowPanel = new System.Windows.Forms.FlowLayoutPanel();
      this.m_rbCreationDays = new System.Windows.Forms.RadioButton();
      this.m_numDaysPast = new System.Windows.Forms.NumericUpDown();
      this.m_lblDays = new System.Windows.Forms.Label();
      this.m_rbDaysPast = new System.Windows.Forms.RadioButton();
      this.m_dtpDateTime = new System.Windows.Forms.DateTimePicker();
      this.m_flowPanel.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.m_numDaysPast)).BeginInit();
      this.SuspendLayout();
      //
      // m_flowPanel
      //
      this.m_flowPanel.Controls.Add(this.m_rbCreationDays);
      this.m_flowPanel.Controls.Add(this.m_numDaysPast);
      this.m_flowPanel.Controls.Add(this.m_lblDays);
      this.m_flowPanel.Controls.Add(this.m_rbDaysPast);
      this.m_flowPanel.Controls.Add(this.m_dtpDateTime);
      resources.ApplyResources(this.m_flowPanel, "m_flowPanel");
      this.m_flowPanel.Name = "m_flowPanel";
      //
      // m_rbCreationDays
      //
      resources.ApplyResources(this.m_rbCreationDays, "m_rbCreationDays");
      this.m_rbCreationDays.Checked = true;
      this.m_rbCreationDays.Name = "m_rbCreationDays";
      this.m_rbCreationDays.TabStop = true;
      this.m_rbCreationDays.UseVisualStyleBackColor = true;
      this.m_rbCreationDays.CheckedChanged += new System.EventHandler(this.rbCheckedChanged);
      //
      // m_numDaysPast
      //
      resources.ApplyResources(this.m_numDaysPast, "m_numDaysPast");
      this.m_numDaysPast.Maximum = new decimal(new int[] { 10000000, 0, 0, 0 });
      this.m_numDaysPast.Name = "m_numDaysPast";
      this.m_numDaysPast.Value = new decimal(new int[] { 20, 0, 0, 0 });
      this.m_numDaysPast.ValueChanged += new System.EventHandler(this.m_numDaysPast_ValueChanged);
      //
      // m_lblDays
      //
      resources.ApplyResources(this.m_lblDays, "m_lblDays");
      this.m_flowPanel.SetFlowBreak(this.m_lblDays, true);
      this.m_lblDays.Name = "m_lblDays";
      //
      // m_rbDaysPast
      //
      resources.ApplyResources(this.m_rbDaysPast, "m_rbDaysPast");
      this.m_rbDaysPast.Name = "m_rbDaysPast";
      this.m_rbDaysPast.UseVisualStyleBackColor = true;
      this.m_rbDaysPast.CheckedChanged += new System.EventHandler(this.rbCheckedChanged);
      //
      // m_dtpDateTime
      //
      resources.ApplyResources(this.m_dtpDateTime, "m_dtpDateTime");
      this.m_dtpDateTime.Name = "m_dtpDateTime";
      this.m_dtpDateTime.ValueChanged += new System.EventHandler(this.m_dtpDateTime_ValueChanged);
      //
      // DayDateControl
      //
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.m_flowPanel);
      this.Name = "DayDateControl";
      this.m_flowPanel.ResumeLayout(false);
      this.m_flowPanel.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.m_numDaysPast)).EndInit();
      this.ResumeLayout(false);
    }
  }
}

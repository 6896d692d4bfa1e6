/*
 * A tool strip button that can be pinned hidden, and whose click handlers callers can run again
 * through Refresh. While AlwaysHidden is set, SetVisibleCore turns every request to show the
 * button into a hide. Threshold, Persistent and Selectable only store their values in the fields
 * declared at the bottom.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;

[ToolStripItemDesignerAvailability(ToolStripItemDesignerAvailability.ToolStrip)]
public class ConditionalToolStripButton : ToolStripButton, IRefreshable
{
    public ConditionalToolStripButton()
    {
        InitializeComponent();
    }

    public void Refresh()
    {
        // Raises Click with fresh empty arguments, so every subscribed handler runs as if the
        // button had been clicked.
        this.OnClick(new EventArgs());
    }

    [DefaultValue(false)]
    public bool AlwaysHidden
    {
        get { return _bHidden;}
        set { 
            _bHidden = value;
            // Setting true hides the button at once. Setting false does not show it again; it
            // stays hidden until Visible is next set to true.
            if (value)
            {
                this.Visible = false;
            }
        }
    }

    [DefaultValue(false)]
    public bool Selectable
    {
        get { return _bChecked; }
        set { _bChecked = value; }
    }

    [DefaultValue(100)]
    public int Threshold
    {
        get { return _iConfirmMinItems; }
        set { _iConfirmMinItems = value; }
    }

    [DefaultValue(false)]
    public bool Persistent
    {
        get { return _bConfirmIfNoSelection; }
        set { _bConfirmIfNoSelection = value; }
    }

    protected override void SetVisibleCore(bool value)
    {
        // Only the hide half of AlwaysHidden is enforced here, which also blocks the designer or a
        // parent strip from showing the button.
        base.SetVisibleCore(AlwaysHidden ? false : value);
    }

    protected override void Dispose( bool disposing )
    {
        if( disposing )
        {
            if (components != null) 
            {
                components.Dispose();
            }
        }
        base.Dispose( disposing );
    }

    

    #region Component Designer generated code
    private bool _bHidden=false;
    private System.ComponentModel.IContainer components;
    private bool _bConfirmIfNoSelection = false;
    private int _iConfirmMinItems = 100;
    private bool _bChecked=false;

    private void InitializeComponent()
    {
        this.BackColor = System.Drawing.Color.Transparent;
    }
    #endregion
}

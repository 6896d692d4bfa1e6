using System;
using System.Windows.Forms;
using System.Windows.Forms.Design;

[ToolStripItemDesignerAvailability(ToolStripItemDesignerAvailability.ContextMenuStrip)]
public class ContextMenuToggleItem : ToolStripMenuItem, IRefreshable 
{
    private bool _hidden;
    private bool _showBorder = false;
    private bool _keepOpen = false;
    private int _priority = 100;
    private System.ComponentModel.IContainer components;

    public ContextMenuToggleItem()
    {
        InitializeComponent();
    }

    public void Refresh()
    {
        OnClick(new System.EventArgs());
    }

    [System.ComponentModel.DefaultValue(false)]
    public bool Hidden
    {
        get { return _hidden; }
        set
        {
            _hidden = value;
            if (value == true)
            {
                this.Visible = false;
            }
        }
    }

    [System.ComponentModel.DefaultValue(false)]
    public bool ShowBorder
    {
        get
        {
            return _showBorder;
        }
        set
        {
            _showBorder = value;
        }
    }

    [System.ComponentModel.DefaultValue(100)]
    public int Priority
    {
        get
        {
            return _priority;
        }
        set
        {
            _priority = value;
        }
    }

    [System.ComponentModel.DefaultValue(false)]
    public bool KeepOpen
    {
        get
        {
            return _keepOpen;
        }
        set
        {
            _keepOpen = value;
        }
    }

    protected override void SetVisibleCore(bool visible)
    {
        base.SetVisibleCore(this.Hidden ? false : visible);
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    #region Component Designer generated code

    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
    }

    #endregion
}

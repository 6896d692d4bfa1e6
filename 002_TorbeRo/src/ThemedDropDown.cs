/*
 * Provides a themed control with a small toggle arrow button in its top-right corner that opens
 * and closes a drop-down menu below the control. The constructor builds the menu, places the
 * button and wires its Click to show or hide the menu. The menu's Closed event releases the button
 * again. Mouse and focus overrides keep the button's look in step with the control, and the first
 * paint fills the optional BackgroundBitmap with the theme gradient.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using TorbeRo.Explorer.Console.Properties;

public class ThemedDropDown : ThemedControl
{
    public Bitmap   BackgroundBitmap;
    public Bitmap   IconBitmap;
    public Bitmap   AltIconBitmap;
    
    private IContainer         components;
    private DropDownMenu       dropDownMenu;

    public DropDownMenu GetDropDownMenu()
    {
        return dropDownMenu;
    }

    private ToggleButton       dropDownButton = new ToggleButton();
    private bool               m_needInitBackground = true;
    
    public ThemedDropDown()
    {
        // Must run first because it creates dropDownMenu, which the Closed subscription at the end
        // of the constructor would otherwise find null.
        InitializeComponent();
        dropDownButton.Image = Resources.arrowDown;
        dropDownButton.Held = true;
        dropDownButton.Width = 18;
        dropDownButton.Height = 36;
        dropDownButton.BringToFront();
        Controls.Add(dropDownButton);
        dropDownButton.Left = Width - dropDownButton.Width - 4;
        dropDownButton.Top = 4;
        dropDownButton.Anchor = AnchorStyles.Top|AnchorStyles.Right;
        dropDownButton.Enabled = true;
        dropDownButton.Click += dropDownButton_Click;
        dropDownMenu.Closed += dropDownMenu_Closed;
    }

    private void dropDownMenu_Closed(object sender, ToolStripDropDownClosedEventArgs e)
    {
        // Releases the toggle however the menu closes, such as by a click elsewhere, so the button
        // stops showing as pressed.
        dropDownButton.IsPressed = false;
    }

    private void dropDownButton_Click(object sender, EventArgs e)
    {
    
        // Finds the screen point under the control's bottom-left corner. PointToScreen adds Left
        // and Bottom to the client origin, and subtracting Location leaves the origin plus (0,
        // Height). With client origin (500,300), Left 20, Top 40 and Height 44, pt is (520,384)
        // and p is (503,344), 3 pixels to the right.
        Point p = new Point();
        Point pt = PointToScreen(new Point(Left, Bottom));
        p.X = pt.X - Location.X + 3;

        Point pnt = PointToScreen(new Point(Left, Bottom));
        p.Y = pnt.Y - Location.Y;

        if (dropDownButton.IsPressed)
            dropDownMenu.Show(p);
        else
            dropDownMenu.Hide();
        
        dropDownButton.BringToFront();
        
    }

    protected override void OnMouseDown(MouseEventArgs e)
    {
        base.OnMouseDown(e);
        dropDownButton.ButtonState = ButtonStates.Focused;
        dropDownButton.Invalidate();
    }

    protected override void OnMouseUp(MouseEventArgs e)
    {
        base.OnMouseUp(e);
        // Hands the button the control's own ButtonState from ThemedControl instead of a fixed
        // state.
        dropDownButton.ButtonState = ButtonState;
    }

    protected override void OnMouseEnter(EventArgs e)
    {
        base.OnMouseEnter(e);
        dropDownButton.ButtonState = ButtonStates.Focused;
    }

    protected override void OnMouseLeave(EventArgs e)
    {
        base.OnMouseLeave(e);
        dropDownButton.ButtonState = ButtonStates.Normal;
    }

    protected override void OnGotFocus(EventArgs e)
    {   
        dropDownButton.ButtonState = ButtonStates.Focused; 
        Invalidate();
        base.OnGotFocus(e);
    }

    protected override void OnLostFocus(EventArgs e)
    {
        dropDownButton.ButtonState = ButtonStates.Normal;
        dropDownButton.Invalidate();
        base.OnLostFocus(e);
    }

    protected override void OnPaint(PaintEventArgs e)
    {
        base.OnPaint(e);

        // The bitmap is filled only on the first paint after it is set, so later size changes do
        // not refill it.
        if (m_needInitBackground && BackgroundBitmap != null)
        {
            var gr = Graphics.FromImage(this.BackgroundBitmap);
            Brush brush = new LinearGradientBrush(ClientRectangle, ThemedControl.BlockColorStart, ThemedControl.BlockColorEnd, LinearGradientMode.Vertical);
            gr.FillRectangle(brush, new Rectangle(0, 0, Width, Height));
            m_needInitBackground = false;
        }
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
        ComponentResourceManager resources = new ComponentResourceManager(typeof (ThemedDropDown));
        this.dropDownMenu = new DropDownMenu();
        this.SuspendLayout();
        resources.ApplyResources(this.dropDownMenu, "dropDownMenu");
        this.dropDownMenu.DropShadowEnabled = false;
        this.dropDownMenu.LayoutStyle = ToolStripLayoutStyle.VerticalStackWithOverflow;
        this.dropDownMenu.Name = "dropDownMenu";
        resources.ApplyResources(this, "$this");
        this.ResumeLayout(false);

    }
}

/// <summary>
/// The menu a ThemedDropDown drops down.
/// </summary>
public class DropDownMenu : ToolStripDropDownMenu
{
}

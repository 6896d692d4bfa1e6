/*
 * Turns the themed button into a toggle: each mouse-down flips between Push and Normal and raises
 * Pushed. The mouse handlers replace the inherited ones without calling them. When Held is set and
 * the press left the button pushed, mouse-up keeps it pushed; otherwise mouse-up resets it to
 * Normal. Released fires whenever the state after mouse-up differs from the state before the
 * press.
 */
using System;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.ComponentModel;

public class ToggleButton : ThemedControl
{

    #region IsPressed
    public bool IsPressed
    {
        get 
        { 
            return (ButtonState == ButtonStates.Push);
        }
        
        // Setting pressed clears ReleaseOnMouseUp and setting unpressed sets it again, so the flag
        // always mirrors the last toggle.
        set 
        { 
            ButtonState = (value ? ButtonStates.Push : ButtonStates.Normal);

            ReleaseOnMouseUp = !value;
        }
    }
    #endregion

    protected override void OnMouseDown(MouseEventArgs e)
    {
        _lastState = ButtonState;
        IsPressed = !IsPressed;
        if (Pushed != null)
            Pushed(this, e);
    }

    /// <summary>
    /// With Held set, the first click goes from Normal to Push and stays there, raising Released.
    /// The second click returns the button to Normal and raises Released again. Without Held, a
    /// click goes Push and then back to Normal, which matches the earlier state, so Released is not
    /// raised.
    /// </summary>
    protected override void OnMouseUp(MouseEventArgs e)
    {
        if (!_canStayPressed || ReleaseOnMouseUp)
            ButtonState = ButtonStates.Normal;

        if (_lastState != ButtonState)
        {
            if (Released != null)
                Released(this, e);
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

    private System.ComponentModel.IContainer components = null;

    public bool ReleaseOnMouseUp = true;
    public event EventHandler Pushed;
    public event EventHandler Released;
    private bool _canStayPressed;
    private ThemedControl.ButtonStates _lastState;

    public bool Held
    {
        get
        {
            return _canStayPressed;
        }
        set
        {
            _canStayPressed = value;
        }
    }

    public ToggleButton()
        : base()
    {
        InitializeComponent();
    }

    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
    }
}

/*
 * A combo box whose mouse wheel is swallowed while the list is closed, so scrolling over it cannot
 * change the selection.
 */
using System.Windows.Forms;

public class NoWheelImageComboBox : ImageComboBox
{
    protected override void OnMouseWheel(MouseEventArgs e)
    {
        if (!base.DroppedDown && (e is HandledMouseEventArgs))
        {
            ((HandledMouseEventArgs) e).Handled = true;
        }
        else
        {
            base.OnMouseWheel(e);
        }
    }
}

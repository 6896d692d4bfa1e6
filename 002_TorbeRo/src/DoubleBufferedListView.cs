/*
 * A list view that paints through an off-screen buffer to cut flicker on redraw.
 */
using System.Windows.Forms;

public class DoubleBufferedListView : ListView
{
    public DoubleBufferedListView()
    {
        this.DoubleBuffered = true;
    }
}

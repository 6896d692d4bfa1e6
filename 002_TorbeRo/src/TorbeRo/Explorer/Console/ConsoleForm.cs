using System.Drawing;
using System.Windows.Forms;

namespace TorbeRo.Explorer.Console
{
    /// <summary>
    /// The explorer's main window. Only its frame is built here: the panes, menus and queues that
    /// would fill it are not part of this build.
    /// </summary>
    public class ConsoleForm : Form
    {
        public ConsoleForm()
        {
            Text = AccountFilterSettings.ProductName;
            Icon = AccountFilterSettings.GetDefaultIcon();
            ClientSize = new Size(1000, 700);
            StartPosition = FormStartPosition.CenterScreen;
        }
    }
}

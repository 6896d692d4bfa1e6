using System;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace TorbeRo.Explorer.Console.Controls.Buttons {
    /// <summary>
    /// Items of the Travel Button
    /// </summary>
    public enum TravelButtonItem {
        /// <summary>
        /// BackGround is pinned to zero so each following item takes the next consecutive integer
        /// value.
        /// </summary>
        BackGround = 0,
        BackButton,
        ForwardButton,
        DropDownArrow
    }
}

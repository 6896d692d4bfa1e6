using System;

namespace TorbeRo.Explorer.Console.Controls.LogViewer {
    /// <summary>
    /// Log Viewer chart mode.
    /// </summary>
    public enum LogViewerChartMode {
        /// <summary>
        /// Traffic is zero, so a default-initialized chart mode starts on traffic.
        /// </summary>
        Traffic = 0,
        Request,
        Location,
    }
}

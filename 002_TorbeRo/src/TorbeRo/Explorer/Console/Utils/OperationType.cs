/*
 * Marks the phase of an operation report, with implicit values Start 0, Progress 1 and Finish 2.
 */
using System;
using System.Windows.Forms;

namespace TorbeRo.Explorer.Console.Utils {
    /// <summary>
    /// Operation type.
    /// </summary>
    public enum OperationType {
        Start = 0,
        Progress,
        Finish,
    }
}

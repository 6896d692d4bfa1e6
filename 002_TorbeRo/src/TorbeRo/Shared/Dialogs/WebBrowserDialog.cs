/*
 * Declares the handler signature for web browser navigation error events, taking the sender and
 * error arguments.
 */
using System.Windows.Threading;
using System.Windows.Controls;

namespace TorbeRo.Shared.Dialogs
{
    public delegate void WebBrowserNavigateErrorEventHandler(object sender, WebBrowserNavigateErrorEventArgs e);
}

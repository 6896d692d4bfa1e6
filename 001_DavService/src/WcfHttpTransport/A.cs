/*
 * Declares a parameterless delegate type that returns nothing.
 */
using System; using System.Collections.Generic; using System.Linq; using System.Text;

namespace WcfHttpTransport
{
	internal delegate void ItemDequeuedCallback();
}

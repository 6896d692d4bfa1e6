using System.Collections.Generic;
using System.Threading;

/// <summary>
/// Handlers for exceptions that escape work running off the UI thread.
/// </summary>
public static class ThreadExceptionHandlers
{
    private static readonly List<ThreadExceptionEventHandler> s_handlers = new List<ThreadExceptionEventHandler>();

    public static void Add(ThreadExceptionEventHandler handler)
    {
        lock (s_handlers)
        {
            s_handlers.Add(handler);
        }
    }
}

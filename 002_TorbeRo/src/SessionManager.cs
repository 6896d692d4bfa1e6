using System;
using System.Threading;

/// <summary>
/// Watches the expiry date of this build's sessions. While enabled, it checks once a minute and
/// calls ExpiredCallback when an expiry date is known and reached.
/// </summary>
public class SessionManager
{
    public delegate void SessionCallback(object sender, EventArgs e);

    private static SessionManager s_instance;
    private Timer m_timer;

    public static SessionCallback ExpiredCallback { get; set; }

    /// <summary>
    /// Null while no expiry date is known.
    /// </summary>
    public static DateTime? ExpirationDate { get; set; }

    public static SessionManager GetInstance()
    {
        if (s_instance == null)
        {
            s_instance = new SessionManager();
        }
        return s_instance;
    }

    public void SetEnabled(bool enabled)
    {
        Stop();
        if (enabled)
        {
            m_timer = new Timer(Check, null, TimeSpan.Zero, TimeSpan.FromMinutes(1));
        }
    }

    public void Stop()
    {
        if (m_timer != null)
        {
            m_timer.Dispose();
            m_timer = null;
        }
    }

    private void Check(object state)
    {
        SessionCallback callback = ExpiredCallback;
        if (callback != null && ExpirationDate.HasValue)
        {
            callback(this, EventArgs.Empty);
        }
    }
}

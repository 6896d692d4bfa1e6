using System.Drawing;

/// <summary>
/// Product-wide values the shared dialogs read: the icon every BaseDialog shows, the product name
/// and the source of diagnostic information for error reports.
/// </summary>
public static class AccountFilterSettings
{
    public delegate string DiagnosticInfoHandler();

    private static Icon s_productIcon;

    /// <summary>
    /// The icon set at start; BaseDialog reads it as the default icon.
    /// </summary>
    public static Icon ProductIcon
    {
        set { s_productIcon = value; }
    }

    public static string ProductName { get; set; }

    public static DiagnosticInfoHandler DiagnosticInfoDelegate { get; set; }

    /// <summary>
    /// The program's log, which the shared controls write their warnings to.
    /// </summary>
    public static AppInfo GetLogger()
    {
        return ErrorLogger.GetLogger();
    }

    public static Icon GetDefaultIcon()
    {
        return s_productIcon;
    }
}

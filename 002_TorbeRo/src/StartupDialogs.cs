/*
 * Static entry points over the ActivationProduct held by LicenseChecker. They release the license,
 * read the status text, and turn an integer code into a message by casting it to ActivationResult,
 * without checking that the value is defined.
 */
using System.Windows.Forms;

/// <summary>
/// Provides instance for ActivationProduct component
/// </summary>
public class StartupDialogs : LicenseChecker<ActivationProduct>
{
    public static void ReleaseLicense(System.Windows.Forms.IWin32Window window)
    {
        StartupDialogs.GetInstance().ReleaseLicense(window);
    }

    public static string GetLicenseStatus()
    {
        return StartupDialogs.GetCurrent().GetStatusText();
    }

    public static string GetStatusMessage(int error)
    {
        return StartupDialogs.GetInstance().GetErrorMessage((ActivationResult)error);
    }
}

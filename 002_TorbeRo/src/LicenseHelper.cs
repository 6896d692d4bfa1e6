using System;
using System.Configuration;
using System.Net;
using System.Text.RegularExpressions;
using TorbeRo.Explorer.Console.WebService.Activation;

/// <summary>
/// The trial side of the licence. The trial state is asked of the trial service each time; nothing
/// on this machine (file, setting, clock) holds it.
/// </summary>
public abstract class LicenseHelper
{
    private static readonly Regex s_email = new Regex(@"^[^@\s]+@[^@\s]+\.[^@\s]+$");

    /// <summary>
    /// Addresses of the activation and trial services: the ActivationServiceUrl and
    /// TrialServiceUrl settings of the program's .config, read before any service client exists
    /// (Mono's web service client may swap the configuration system once it is first used).
    /// </summary>
    protected static readonly string ActivationServiceUrl;
    protected static readonly string TrialServiceUrl;

    static LicenseHelper()
    {
        ActivationServiceUrl = ConfigurationManager.AppSettings["ActivationServiceUrl"];
        TrialServiceUrl = ConfigurationManager.AppSettings["TrialServiceUrl"];
    }

    public abstract LicenseBase GetLicenseData();

    public abstract string GetProductId();

    public abstract string GetVersion();

    /// <summary>
    /// An address has one '@', a domain with a dot after it and no white space.
    /// </summary>
    public static bool IsEmailValid(string email)
    {
        return email != null && s_email.IsMatch(email);
    }

    internal string GetMachineId()
    {
        return Environment.MachineName;
    }

    public LicenseStatus GetStatus()
    {
        int daysLeft;
        return QueryTrial(out daysLeft);
    }

    public int GetDaysLeft()
    {
        int daysLeft;
        return QueryTrial(out daysLeft) == LicenseStatus.Trial ? daysLeft : 0;
    }

    public bool IsTrialPeriod()
    {
        return GetStatus() == LicenseStatus.Trial;
    }

    /// <summary>
    /// Asks the trial service for a trial of this machine; message is the service's answer, or
    /// why it could not be reached.
    /// </summary>
    public bool RequestTrial(string email, string name, bool subscribe, out string message, out DateTime? expirationDate)
    {
        expirationDate = null;
        DateTime expires;
        try
        {
            if (!new ActivationService { Url = TrialServiceUrl }.GetTrialKey2(email, name, subscribe, GetMachineId(), GetProductId(), GetVersion(), out message, out expires))
            {
                return false;
            }
        }
        catch (WebException ex)
        {
            message = ex.Message;
            return false;
        }
        expirationDate = expires;
        return true;
    }

    /// <summary>
    /// The edition the licence gives without an activation: the trial while the trial service
    /// reports one, else the free edition.
    /// </summary>
    public LicenseStatus ValidateLicense()
    {
        return IsTrialPeriod() ? LicenseStatus.TrialVersion : LicenseStatus.FreeVersion;
    }

    private LicenseStatus QueryTrial(out int daysLeft)
    {
        daysLeft = 0;
        if (string.IsNullOrEmpty(TrialServiceUrl))
        {
            return LicenseStatus.Unavailable;
        }
        try
        {
            string message;
            switch (new ActivationService { Url = TrialServiceUrl }.GetTrialKey(GetLicenseData().UserEmail ?? string.Empty, GetMachineId(), GetProductId(), out daysLeft, out message))
            {
                case 0:
                    return LicenseStatus.Trial;
                case 1:
                    return LicenseStatus.Expired;
                default:
                    return LicenseStatus.NotRequested;
            }
        }
        catch (WebException)
        {
            return LicenseStatus.Unavailable;
        }
        catch (Exception)
        {
            return LicenseStatus.Error;
        }
    }
}

using System;
using System.Net;
using System.Text;
using TorbeRo.Explorer.Console.WebService.Activation;

/// <summary>
/// The activation side of the licence: the product's details come from the derived class; online
/// and offline activation, the activated state and release are all decided by the activation
/// service. The stored e-mail and key alone activate nothing.
/// </summary>
public abstract class LicenseManager : LicenseHelper
{
    public abstract string GetSupportEmail();

    public abstract string GetProductAlias();

    public abstract string GetHelpUrl();

    public abstract string GetHomeUrl();

    public abstract string GetBuyPageUrl();

    protected abstract string GetDataFolder();

    public abstract bool CanActivate { get; }

    /// <summary>
    /// Stores e-mail and key once the activation service has activated them.
    /// </summary>
    public abstract void SaveLicense(string email, string key);

    internal string DataFolder
    {
        get { return GetDataFolder(); }
    }

    /// <summary>
    /// Asks the activation service whether the stored e-mail and key are activated on this machine.
    /// </summary>
    public virtual bool IsActivated
    {
        get
        {
            LicenseBase license = GetLicenseData();
            if (string.IsNullOrEmpty(license.UserEmail) || string.IsNullOrEmpty(license.ActivateKey))
            {
                return false;
            }
            try
            {
                return CheckCode(GetActivationRequest(license.UserEmail, license.ActivateKey)) == ActivationResult.Success;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }

    /// <summary>
    /// The name Main gives the shared parts of the program.
    /// </summary>
    public string GetProductName()
    {
        return AccountFilterSettings.ProductName;
    }

    public string GetLicenseEmail()
    {
        return GetLicenseData().UserEmail;
    }

    /// <summary>
    /// The code that names this activation to the service: e-mail, key, machine, product and
    /// version, one a line, in base64.
    /// </summary>
    public string GetActivationRequest(string email, string key)
    {
        string request = string.Join("\n", email, key, GetMachineId(), GetProductId(), GetVersion());
        return Convert.ToBase64String(Encoding.UTF8.GetBytes(request));
    }

    public bool Activate(string email, string key, out string message)
    {
        if (!IsEmailValid(email))
        {
            message = string.Format("'{0}' is not a valid e-mail address.", email);
            return false;
        }
        if (!CanActivate)
        {
            message = string.Format("{0} cannot be activated.", GetProductName());
            return false;
        }
        int errorCode, currentlyActivated, allowedActivation;
        string lastVersionAvailable;
        DateTime maintenanceTill;
        try
        {
            string activationKey = new Activation2 { Url = ActivationServiceUrl }.GetActivationKey(GetActivationRequest(email, key), Environment.OSVersion.ToString(),
                out errorCode, out lastVersionAvailable, out maintenanceTill, out currentlyActivated, out allowedActivation);
            if (errorCode != 0 || string.IsNullOrEmpty(activationKey))
            {
                message = GetErrorMessage(errorCode != 0 ? (ActivationResult)errorCode : ActivationResult.LicenseNotFound);
                return false;
            }
        }
        catch (WebException ex)
        {
            message = ex.Message;
            return false;
        }
        SaveLicense(email, key);
        message = GetErrorMessage(ActivationResult.Success);
        return true;
    }

    /// <summary>
    /// Activates with the response code the vendor sent back for the request code; the
    /// activation service checks the response.
    /// </summary>
    public bool ActivateOffline(string email, string key, string response)
    {
        try
        {
            if (string.IsNullOrEmpty(response) || CheckCode(response.Trim()) != ActivationResult.Success)
            {
                return false;
            }
        }
        catch (WebException)
        {
            return false;
        }
        SaveLicense(email, key);
        return true;
    }

    /// <summary>
    /// True when the activation service knows the key as activated for the e-mail.
    /// </summary>
    public bool VerifyRegistrationKey(string name, string email, string key)
    {
        try
        {
            return CheckCode(GetActivationRequest(email, key)) == ActivationResult.Success;
        }
        catch (WebException)
        {
            return false;
        }
    }

    /// <summary>
    /// Asks the trial service to mail a key for the name and e-mail; error is its answer when it
    /// does not.
    /// </summary>
    public bool GetRegistrationKey(string name, string email, out string error)
    {
        DateTime? expirationDate;
        return RequestTrial(email, name, false, out error, out expirationDate);
    }

    public ActivationResult ReleaseActivation()
    {
        LicenseBase license = GetLicenseData();
        return (ActivationResult)new Activation2 { Url = ActivationServiceUrl }.ReleaseActivationKey(GetActivationRequest(license.UserEmail, license.ActivateKey), GetMachineId());
    }

    private static ActivationResult CheckCode(string code)
    {
        int errorCode, currentlyActivated, allowedActivation;
        string lastVersionAvailable;
        DateTime maintenanceTill;
        bool activated = new Activation2 { Url = ActivationServiceUrl }.CanActivateWithThisVersion(code, out errorCode, out lastVersionAvailable, out maintenanceTill,
            out currentlyActivated, out allowedActivation);
        return activated || errorCode != 0 ? (ActivationResult)errorCode : ActivationResult.LicenseNotFound;
    }

    public string GetErrorMessage(ActivationResult result)
    {
        switch (result)
        {
            case ActivationResult.Success:
                return string.Format("{0} is activated.", GetProductName());
            case ActivationResult.LicenseNotFound:
                return "The activation service does not know this licence key, or it is not activated on this computer.";
            case ActivationResult.InvalidCode:
                return "The activation service could not read the activation code.";
            default:
                return string.Format("The activation service refused the request (error {0}). Please write to {1}.", (int)result, GetSupportEmail());
        }
    }

    public string GetStatusText()
    {
        if (IsActivated)
        {
            return string.Format("Activated for {0}", GetLicenseEmail());
        }
        switch (GetStatus())
        {
            case LicenseStatus.Trial:
                return string.Format("Trial, {0} days left", GetDaysLeft());
            case LicenseStatus.Expired:
                return "The trial period has expired";
            case LicenseStatus.Unavailable:
                return "The licence service cannot be reached";
            case LicenseStatus.Error:
                return "The licence service answered with an error";
            default:
                return "Not activated";
        }
    }
}

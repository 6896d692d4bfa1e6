/// <summary>
/// Trial state of the machine as the trial service reports it, and the edition the licence gives.
/// </summary>
public enum LicenseStatus
{
    /// <summary>No trial was issued for this machine.</summary>
    NotRequested,
    Trial,
    Expired,
    /// <summary>The trial service could not be reached.</summary>
    Unavailable,
    /// <summary>The trial service answered with an error.</summary>
    Error,
    /// <summary>Editions a licence gives (LicenseHelper.ValidateLicense).</summary>
    FreeVersion,
    OnlineVersion,
    AbsoluteVersion,
    MultipleCustomersVersion,
    TrialVersion,
}

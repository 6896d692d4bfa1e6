/// <summary>
/// Trial state of the machine as the trial service reports it.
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
}
